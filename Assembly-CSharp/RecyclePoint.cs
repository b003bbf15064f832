/*
 * Trigger zone: any 2D collider that enters it and carries an IRecyclable component has
 * RecycleObject called on it, and other colliders are ignored.
 */
using UnityEngine;

public class RecyclePoint : MonoBehaviour
{
    void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        IRecyclable recyclableObject = other.GetComponent(typeof(IRecyclable)) as IRecyclable;

        if (recyclableObject != null)
        {
            recyclableObject.RecycleObject();
        }
    }
}
