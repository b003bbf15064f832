using UnityEngine;

/// <summary>
/// Adding this to an object has no effect, since both callbacks are empty.
/// </summary>
public class Test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
