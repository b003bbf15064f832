/*
 * Shows the end-of-round panel two seconds after "OnFailure" or "OnWin" is raised, with title,
 * description and money text in Russian or English. Opening the panel pauses the game by setting
 * the time scale to 0, and disabling the component sets it back to 1. A rounds-played counter
 * stored in PlayerPrefs under "LevelPlayedSniper" drives the ads. The interstitial is loaded on
 * enable and shown when the panel opens, both for the same counter value, and the counter is then
 * incremented and saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndGameController : MonoBehaviour
{
    [SerializeField]
    private Text title;

    [SerializeField]
    private Text description;

    [SerializeField]
    private Text money;

    [SerializeField]
    private GameObject GUI;

    [SerializeField]
    private Color32 success;

    [SerializeField]
    private Color32 failure;

    private void OnEnable()
    {
        EventManager.AddListener("OnFailure", LoseGame);
        EventManager.AddListener("OnWin", SuccessGame);
        LoadAds();
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("OnFailure", LoseGame);
        EventManager.RemoveListener("OnWin", SuccessGame);
        Time.timeScale = 1;
    }

    public void OpenGUI()
    {
        GUI.SetActive(true);
        Time.timeScale = 0;
        ShowAds();
    }

    private void LoadAds()
    {
        // Loads an ad only when the counter is above 3 and divisible by 3, such as 6, 9 or 12.
        // This matches the check in ShowAds because the counter changes only after an ad is shown.
        int level = PlayerPrefs.GetInt("LevelPlayedSniper", 0);
        if (level > 3)
        {
            if (level % 3 == 0)
            {
                AdsManager.current.LoadInterstitialAds();
            }
        }
    }
    private void ShowAds()
    {
        int level = PlayerPrefs.GetInt("LevelPlayedSniper", 0);
        if (level > 3)
        {
            if (level % 3 == 0)
            {
                AdsManager.current.ShowInterstitialAds();               
            }
        }
        // Incremented whether or not an ad was shown, so a stored 6 shows an ad and then becomes
        // 7.
        level++;
        PlayerPrefs.SetInt("LevelPlayedSniper", level);
        PlayerPrefs.Save();
    }

    public void LoseGame(object failureReason)
    {
        // The event payload must be a string, or the cast throws.
        StartCoroutine(GameOver((string)failureReason));
    }

    private IEnumerator GameOver(string failureReason)
    {
        yield return new WaitForSeconds(2);

        OpenGUI();
        money.text = "+0$";
        if (Application.systemLanguage.Equals(SystemLanguage.Russian) ||
            Application.systemLanguage.Equals(SystemLanguage.Ukrainian) ||
            Application.systemLanguage.Equals(SystemLanguage.Belarusian))
        {
            title.text = "ЗАДАНИЕ ПРОВАЛЕНО!";
            description.text = "ОПИСАНИЕ: " + failureReason;
        }
        else
        {
            title.text = "MISSION FAILED!";
            description.text = "DESCRIPTION: " + failureReason;
        }
        title.color = failure;
    }

    public void SuccessGame()
    {
        StartCoroutine(GameWin());
    }

    private IEnumerator GameWin()
    {
        yield return new WaitForSeconds(2);
        OpenGUI();
        // Integer Random.Range excludes the upper bound, so the reward is 5 to 14.
        int reward = Random.Range(5, 15);
        MoneyManager.instance.AddMoney(reward);
        if (Application.systemLanguage.Equals(SystemLanguage.Russian) ||
            Application.systemLanguage.Equals(SystemLanguage.Ukrainian) ||
            Application.systemLanguage.Equals(SystemLanguage.Belarusian))
        {
            title.text = "ЗАДАНИЕ ВЫПОЛНЕНО!";
            description.text = "ОПИСАНИЕ: Цель успешно устранена.";
        }
        else
        {
            title.text = "OBJECTIVE COMPLETE!";
            description.text = "DESCRIPTION: Target is eliмinated.";
        }
        title.color = success;
        money.text = "+" + reward + "$";
    }
}
