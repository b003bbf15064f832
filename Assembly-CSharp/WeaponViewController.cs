/*
 * Updates the weapon sprite, the crosshair's local position and the weapon icon Image from the
 * WeaponData sent with "OnWeaponChanged".
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponViewController : MonoBehaviour
{

    SpriteRenderer weaponRenderer;
    [SerializeField]
    GameObject Cross;
    [SerializeField]
    Image weapon_icon;

    private void Awake()
    {
        // Cached in Awake, so it is ready before OnEnable subscribes and any event arrives.
        weaponRenderer = GetComponent<SpriteRenderer>();
    }

    void OnWeaponChanged(object data)
    {
        WeaponData weaponData = (WeaponData)data;
        weaponRenderer.sprite = weaponData.GetWeaponModel();
        // WeaponMove also handles this event and measures the gap between the weapon and the
        // crosshair from their current positions.
        Cross.transform.localPosition = weaponData.GetCrossPosition();
        weapon_icon.sprite = weaponData.GetBlackIcon();
    }

    private void OnEnable()
    {
        EventManager.AddListener("OnWeaponChanged", OnWeaponChanged);
    }
    private void OnDisable()
    {
        EventManager.RemoveListener("OnWeaponChanged", OnWeaponChanged);
    }
}
