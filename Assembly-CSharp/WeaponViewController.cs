using UnityEngine;
using UnityEngine.UI;

public class WeaponViewController : MonoBehaviour
{

    SpriteRenderer weapon_s;
    [SerializeField]
    GameObject Cross;
    [SerializeField]
    Image weapon_icon;

    private void Awake()
    {
        weapon_s = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// The payload must be a WeaponData, or the cast throws.
    /// </summary>
    void OnWeaponChanged(object data)
    {
        WeaponData data1 = (WeaponData)data;
        weapon_s.sprite = data1.GetWeaponModel();
        Cross.transform.localPosition = data1.GetCrossPosition();
        weapon_icon.sprite = data1.GetBlackIcon();
    }

    /// <summary>
    /// Changes made while this object is disabled are missed. The view keeps the old weapon until
    /// the next change.
    /// </summary>
    private void OnEnable()
    {
        EventManager.AddListener("OnWeaponChanged", OnWeaponChanged);
    }
    private void OnDisable()
    {
        EventManager.RemoveListener("OnWeaponChanged", OnWeaponChanged);
    }
}
