/*
 * Turns drags on this UI element into aiming motion by passing the pointer delta, divided by the
 * stored sensitivity, to the scene's WeaponMove.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPadWeapon : MonoBehaviour, IDragHandler
{
    [SerializeField]
    bool eventOnDrag = false;

    WeaponMove weapon;

        int Sensitivity;

    public void OnDrag(PointerEventData eventData)
    {
        weapon.SetSpeed(eventData.delta / Sensitivity);
        if (eventOnDrag)
        {
            // Optional broadcast with no payload, sent on every drag frame.
            EventManager.Invoke("OnDrag");

        }
     }
    // Start is called before the first frame update
    void Start()
    {
        weapon = FindObjectOfType<WeaponMove>();
        // The sensitivity is read only once, so a change made later does not reach this instance.
        Sensitivity = SensitivityController.GetSensivity();
    }
}
