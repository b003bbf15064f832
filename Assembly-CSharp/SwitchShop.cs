/*
 * Switches the shop between its weapon and sight panels, showing one and hiding the other. The
 * matching tab is tinted with chosenColor and the other with defaultColor. The weapon panel opens
 * at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchShop : MonoBehaviour
{
    [SerializeField]
    private Image WeaponShopButton;
    [SerializeField]
    private Image SightShopButton;
    [SerializeField]
    private Color defaultColor;
    [SerializeField]
    private Color chosenColor;
    [SerializeField]
    private GameObject Weapons;
    [SerializeField]
    private GameObject Sights;

    private void Start()
    {
        OpenWeaponShop();
    }

    public void OpenWeaponShop()
    {
        Weapons.SetActive(true);
        Sights.SetActive(false);
        WeaponShopButton.color = chosenColor;
        SightShopButton.color = defaultColor;
    }

    public void OpenSightShop()
    {
        Weapons.SetActive(false);
        Sights.SetActive(true);
        WeaponShopButton.color = defaultColor;
        SightShopButton.color = chosenColor;
    }
}
