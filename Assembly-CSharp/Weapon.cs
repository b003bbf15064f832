/*
 * Marks a shop entry as owned each time it is enabled. If the PlayerPrefs flag for its weapon is
 * 1, the price label shows a bought notice, in Russian for Russian, Ukrainian or Belarusian system
 * languages and in English otherwise, and the Buy label is switched off. Because the check runs in
 * OnEnable, reopening the shop picks up purchases made since the last time.
 */
using UnityEngine;
using UnityEngine.UI;
public class Weapon : MonoBehaviour
{
    [SerializeField]
    WeaponName currentWeapon;
    [SerializeField]
    Text Price;
    [SerializeField]
    Text Buy;

    void Start()
    {

    }
    private void OnEnable()
    {
        if (isBought(currentWeapon))
        {
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
            {
                Price.text = "КУПЛЕНО";
            }
            else
            {
                Price.text = "BOUGHT";
            }
            // Only the Text component is disabled, and nothing here turns it back on, so a marked
            // entry stays marked for the life of the object.
            Buy.enabled = false;
        }
    }
    

    /// <summary>
    /// Maps each weapon to its "&lt;name&gt;Bought" PlayerPrefs key, the same keys that
    /// WeaponData.IsBought builds from the enum name. A weapon with no case here counts as not
    /// bought, and a missing key reads as 0, which also means not bought.
    /// </summary>
    bool isBought(WeaponName weapon)
    {
        bool bought = false;
        switch (weapon)
        {
            case WeaponName.AK:
                if (PlayerPrefs.GetInt("AKBought", 0) == 1)
                {
                    bought = true;
                }
                break;
            case WeaponName.G37:
                if (PlayerPrefs.GetInt("G37Bought", 0) == 1)
                {
                    bought = true;
                }
                break;
            case WeaponName.Shotgun:
                if (PlayerPrefs.GetInt("ShotgunBought", 0) == 1)
                {
                    bought = true;
                }
                break;
            case WeaponName.DesertEagle:
                if (PlayerPrefs.GetInt("DesertEagleBought", 0) == 1)
                {
                    bought = true;
                }
                break;
            case WeaponName.Saiga12K:
                if (PlayerPrefs.GetInt("Saiga12KBought", 0) == 1)
                {
                    bought = true;
                }
                break;
            case WeaponName.SVD:
                if (PlayerPrefs.GetInt("SVDBought", 0) == 1)
                {
                    bought = true;
                }
                break;
            case WeaponName.MP5:
                if (PlayerPrefs.GetInt("MP5Bought", 0) == 1)
                {
                    bought = true;
                }
                break;
            case WeaponName.AssaultShotgun:
                if (PlayerPrefs.GetInt("AssaultShotgunBought", 0) == 1)
                {
                    bought = true;
                }
                break;
            case WeaponName.BarretM82:
                if (PlayerPrefs.GetInt("BarretM82Bought", 0) == 1)
                {
                    bought = true;
                }
                break;
        }
        return bought;
    }
}
