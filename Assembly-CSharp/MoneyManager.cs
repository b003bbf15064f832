/*
 * Stores money in PlayerPrefs under "money" and shows it with a "$" suffix, for example 150 as
 * "150$".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoneyManager : MonoBehaviour {
    [SerializeField] Text money_text;
    public static MoneyManager instance;

    private void Awake() {
        instance = this;
    }
    // Use this for initialization
    void Start () {
		if (money_text != null) {
            DisplayMoney();
        }
	}

    public void DisplayMoney() {
        money_text.text = string.Empty + LoadMoney() + "$";
    }

    /// <summary>
    /// Reads, adds and saves in one step, so a negative amount subtracts; the label is not
    /// refreshed, so call DisplayMoney afterwards.
    /// </summary>
    public void AddMoney(int money) {
        int currentMoney = PlayerPrefs.GetInt("money", 0);
        currentMoney += money;
        PlayerPrefs.SetInt("money", currentMoney);
        PlayerPrefs.Save();
    }

    public int LoadMoney() {
        return PlayerPrefs.GetInt("money", 0);
    }
}
