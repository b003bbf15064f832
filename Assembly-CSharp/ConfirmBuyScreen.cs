/*
 * Shows a purchase confirmation for one of nine weapons and completes the purchase.
 * SetCurrentBuyWeapon takes an index from 0 to 8, activates the panel, and fills in the price,
 * balance and picture. It also records the choice in currentWeapon. Buy later reads currentWeapon.
 * If the balance from MoneyManager covers the price, Buy stores a per-weapon PlayerPrefs flag,
 * deducts the price, refreshes the money display and closes the shop. isBought reads those same
 * flags, so the panel for a weapon that is already owned is closed at once.
 */
using UnityEngine;
using UnityEngine.UI;
public class ConfirmBuyScreen : MonoBehaviour
{
    /// <summary>
    /// Displays the chosen weapon, using the sprite at the same index that was passed to
    /// SetCurrentBuyWeapon.
    /// </summary>
    [SerializeField] private Image Weapon;
    /// <summary>
    /// Indexed by weapon index, so it needs at least nine entries (0–8).
    /// </summary>
    [SerializeField] Sprite[] sprites;
    /// <summary>
    /// Set to the weapon's price followed by a dollar sign, e.g. "150$" for index 0.
    /// </summary>
    [SerializeField] private Text price;
    /// <summary>
    /// Shows the balance, read from MoneyManager.LoadMoney only when SetCurrentBuyWeapon runs.
    /// </summary>
    [SerializeField] private Text money;
    /// <summary>
    /// Written by SetCurrentBuyWeapon and read by Buy. An index outside 0–8 leaves the previous
    /// value in place.
    /// </summary>
    private WeaponName currentWeapon;

    /// <summary>
    /// Clearing the object's own active flag here means that if the panel is hidden because a
    /// parent was turned off, it stays hidden when that parent is turned back on.
    /// </summary>
    private void OnDisable()
    {
        CloseGUI();
    }
    private void OpenGUI()
    {
        gameObject.SetActive(true);
    }
    public void CloseGUI()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Maps an index to its "&lt;Weapon&gt;Bought" PlayerPrefs key and returns true only when the
    /// stored value is exactly 1. A missing key reads as 0, and indices outside 0–8 return false.
    /// The key order must match the index order in SetCurrentBuyWeapon and the keys written in Buy.
    /// </summary>
    private bool isBought(int index)
    {
        bool answer = false;
        switch (index)
        {
            case 0:
                if (PlayerPrefs.GetInt("AKBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 1:
                if (PlayerPrefs.GetInt("G37Bought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("ShotgunBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt("DesertEagleBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 4:
                if (PlayerPrefs.GetInt("Saiga12KBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 5:
                if (PlayerPrefs.GetInt("SVDBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 6:
                if (PlayerPrefs.GetInt("MP5Bought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 7:
                if (PlayerPrefs.GetInt("AssaultShotgunBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 8:
                if (PlayerPrefs.GetInt("BarretM82Bought", 0) == 1)
                {
                    answer = true;
                }
                break;
            default:
                break;
        }
        return answer;
    }
    public void SetCurrentBuyWeapon(int weaponIndex)
    {
        // The panel is activated first and, when the weapon is already owned, deactivated again.
        // The switch below still runs in that case, so the labels, sprite and currentWeapon are
        // updated even though the panel is hidden.
        OpenGUI();

        if (isBought(weaponIndex))
        {
            CloseGUI();
        }
        // The prices here are only display strings. Buy checks its own amounts, so a price change
        // must be made in both places; for example, index 2 shows "1300$" and Buy requires 1300.
        switch (weaponIndex)
        {



            case 0:
                price.text = "150$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Weapon.sprite = sprites[0];

                currentWeapon = WeaponName.AK;

                break;
            case 1:
                price.text = "500$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Weapon.sprite = sprites[1];

                currentWeapon = WeaponName.G37;
                break;
            case 2:
                price.text = "1300$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Weapon.sprite = sprites[2];
                currentWeapon = WeaponName.Shotgun;
                break;
            case 3:
                price.text = "75$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Weapon.sprite = sprites[3];

                currentWeapon = WeaponName.DesertEagle;
                break;
            case 4:
                price.text = "2000$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Weapon.sprite = sprites[4];

                currentWeapon = WeaponName.Saiga12K;
                break;
            case 5:
                price.text = "3000$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Weapon.sprite = sprites[5];
                currentWeapon = WeaponName.SVD;
                break;
            case 6:
                price.text = "5000$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Weapon.sprite = sprites[6];

                currentWeapon = WeaponName.MP5;
                break;
            case 7:
                price.text = "7500$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Weapon.sprite = sprites[7];

                currentWeapon = WeaponName.AssaultShotgun;
                break;
            case 8:
                price.text = "20000$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Weapon.sprite = sprites[8];

                currentWeapon = WeaponName.BarretM82;
                break;
            // Any other index keeps the texts, sprite and currentWeapon from the previous call,
            // while the panel stays open.
            default:
                break;
        }
    }
    /// <summary>
    /// Each case compares the balance with the price using &gt;=, so a balance equal to the price
    /// is enough: 150 buys the AK, 149 does not. When the balance is too low, nothing happens and
    /// the panel stays open.
    /// </summary>
    public void Buy()
    {
        switch (currentWeapon)
        {
            case WeaponName.AK:
                if (MoneyManager.instance.LoadMoney() >= 150)
                {
                    // The owned flag is written and saved before the money changes. AddMoney then
                    // receives the negative price, and DisplayMoney refreshes the shown balance.
                    PlayerPrefs.SetInt("AKBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-150);
                    MoneyManager.instance.DisplayMoney();

                    // Requires a ShopController in the scene. It is searched for on each
                    // successful purchase rather than held in a field.
                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case WeaponName.G37:
                if (MoneyManager.instance.LoadMoney() >= 500)
                {
                    PlayerPrefs.SetInt("G37Bought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-500);
                    MoneyManager.instance.DisplayMoney();
                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case WeaponName.Shotgun:
                if (MoneyManager.instance.LoadMoney() >= 1300)
                {
                    PlayerPrefs.SetInt("ShotgunBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-1300);
                    MoneyManager.instance.DisplayMoney();

                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case WeaponName.DesertEagle:
                if (MoneyManager.instance.LoadMoney() >= 75)
                {
                    PlayerPrefs.SetInt("DesertEagleBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-75);
                    MoneyManager.instance.DisplayMoney();

                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case WeaponName.Saiga12K:
                if (MoneyManager.instance.LoadMoney() >= 2000)
                {
                    PlayerPrefs.SetInt("Saiga12KBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-2000);
                    MoneyManager.instance.DisplayMoney();

                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case WeaponName.SVD:
                if (MoneyManager.instance.LoadMoney() >= 3000)
                {
                    PlayerPrefs.SetInt("SVDBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-3000);
                    MoneyManager.instance.DisplayMoney();

                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case WeaponName.MP5:
                if (MoneyManager.instance.LoadMoney() >= 5000)
                {
                    PlayerPrefs.SetInt("MP5Bought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-5000);
                    MoneyManager.instance.DisplayMoney();

                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case WeaponName.AssaultShotgun:
                if (MoneyManager.instance.LoadMoney() >= 7500)
                {
                    PlayerPrefs.SetInt("AssaultShotgunBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-7500);
                    MoneyManager.instance.DisplayMoney();

                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case WeaponName.BarretM82:
                if (MoneyManager.instance.LoadMoney() >= 20000)
                {
                    PlayerPrefs.SetInt("BarretM82Bought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-20000);
                    MoneyManager.instance.DisplayMoney();

                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            default:
                break;
        }


    }
}
