using UnityEngine;

public class Background : MonoBehaviour
{
    [SerializeField]
    private Sprite[] backgrounds;

    private SpriteRenderer sr;

    private int currentIndex;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        // One random sprite per load; the array must hold at least one sprite.
        currentIndex = Random.Range(0, backgrounds.Length);
        sr.sprite = backgrounds[currentIndex];
    }
}
