/*
 * Keeps a saved base bonus percentage that grows through AddBaseBonus and, on Start, adds it to
 * the Bonus component on the same object.
 */
using UnityEngine;

public class BaseBonus : MonoBehaviour
{
    private Bonus bonus;
    // Start is called before the first frame update
    void Start()
    {
        bonus = GetComponent<Bonus>();
        bonus.AddBonus(LoadBonus());
    }

    public static float LoadBonus()
    {
        return PlayerPrefs.GetFloat("BaseBonus", 0);
    }

    public static void AddBaseBonus(float bonus)
    {
        // Adds to the stored value, e.g. 5 saved plus 3 gives 8.
        float currentBonus = PlayerPrefs.GetFloat("BaseBonus", 0);
        PlayerPrefs.SetFloat("BaseBonus", currentBonus + bonus);
        PlayerPrefs.Save();
    }
}
