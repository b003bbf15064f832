/*
 * Confirmation panel for buying one of four sights, built like the weapon panel.
 * SetCurrentBuyWeapon takes an index from 0 to 3 and opens the panel, closing it again if the
 * sight's "Bought" flag is 1. It fills in the price, balance, picture, tint and bonus, and records
 * currentSight. Buy then charges the price if the balance covers it, saves the flag and closes the
 * shop.
 */
using UnityEngine;
using UnityEngine.UI;
public class ConfirmBuySight : MonoBehaviour
{
    [SerializeField] private Image Sight;
    /// <summary>
    /// Both sprites and colors are indexed by sight index 0–3, so each needs at least four entries.
    /// </summary>
    [SerializeField] Sprite[] sprites;
    [SerializeField] private Color[] colors;
    [SerializeField] private Text price;
    [SerializeField] private Text money;
    /// <summary>
    /// Bonus text rises by ten points per tier, from "+10%" at index 0 to "+40%" at index 3.
    /// </summary>
    [SerializeField] private Text bonus;
    /// <summary>
    /// Written by SetCurrentBuyWeapon and read by Buy. Indices outside 0–3 leave it unchanged.
    /// </summary>
    private Sights currentSight;

    /// <summary>
    /// Clears the panel's own active flag, so it stays hidden if a parent is turned back on.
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
    /// Returns true only when the sight's PlayerPrefs flag is 1. A missing key reads as 0, and
    /// indices outside 0–3 give false.
    /// </summary>
    private bool isBought(int index)
    {
        bool answer = false;
        switch (index)
        {
            case 0:
                if (PlayerPrefs.GetInt("SimpleSightBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 1:
                if (PlayerPrefs.GetInt("AdvancedSightBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("ProfessionalSightBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt("MaximumSightBought", 0) == 1)
                {
                    answer = true;
                }
                break;
            default:
                break;
        }
        return answer;
    }
    public void SetCurrentBuyWeapon(int sightIndex)
    {
        OpenGUI();
        // An owned sight closes the panel again, but the switch below still fills in the labels
        // and sets currentSight.
        if (isBought(sightIndex))
        {
            CloseGUI();
        }
        switch (sightIndex)
        {



            // The price doubles each tier (50, 100, 200, 400). These strings must stay in step
            // with the amounts Buy checks.
            case 0:
                price.text = "50$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Sight.sprite = sprites[0];
                this.Sight.color = colors[0];
                bonus.text = "+10%";
                currentSight = Sights.SimpleSight;

                break;
            case 1:
                price.text = "100$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Sight.sprite = sprites[1];
                this.Sight.color = colors[1];
                bonus.text = "+20%";
                currentSight = Sights.AdvancedSight;
                break;
            case 2:
                price.text = "200$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Sight.sprite = sprites[2];
                this.Sight.color = colors[2];
                bonus.text = "+30%";
                currentSight = Sights.ProfessionalSight;
                break;
            case 3:
                price.text = "400$";
                money.text = MoneyManager.instance.LoadMoney() + "$";
                this.Sight.sprite = sprites[3];
                this.Sight.color = colors[3];
                bonus.text = "+40%";
                currentSight = Sights.MaximumSight;
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// Charges for currentSight only when the balance is at least its price: 100 buys the advanced
    /// sight, 99 does not. On success the flag is saved, AddMoney receives the negative price, the
    /// balance display is refreshed, and a ShopController found in the scene closes the shop.
    /// </summary>
    public void Buy()
    {
        switch (currentSight)
        {
            case Sights.SimpleSight:
                if (MoneyManager.instance.LoadMoney() >= 50)
                {
                    PlayerPrefs.SetInt("SimpleSightBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-50);
                    MoneyManager.instance.DisplayMoney();
                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case Sights.AdvancedSight:
                if (MoneyManager.instance.LoadMoney() >= 100)
                {
                    PlayerPrefs.SetInt("AdvancedSightBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-100);
                    MoneyManager.instance.DisplayMoney();
                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case Sights.ProfessionalSight:
                if (MoneyManager.instance.LoadMoney() >= 200)
                {
                    PlayerPrefs.SetInt("ProfessionalSightBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-200);
                    MoneyManager.instance.DisplayMoney();
                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            case Sights.MaximumSight:
                if (MoneyManager.instance.LoadMoney() >= 400)
                {
                    PlayerPrefs.SetInt("MaximumSightBought", 1);
                    PlayerPrefs.Save();
                    MoneyManager.instance.AddMoney(-400);
                    MoneyManager.instance.DisplayMoney();

                    FindObjectOfType<ShopController>().CloseShop();
                }
                break;
            default:
                break;
        }
    }



}
