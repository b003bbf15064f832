/*
 * Sets a uniform local scale from the inspector value whenever the object is enabled.
 */
using UnityEngine;

public class StickmanScaler : MonoBehaviour
{
    [SerializeField]
    private float scale;

    private void OnEnable()
    {
        transform.localScale = new Vector3(scale, scale, scale);
    }

}
