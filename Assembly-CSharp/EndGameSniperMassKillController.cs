/*
 * Ends a score-based round: two seconds after "OnFailure" or "OnWin" it opens the panel, pauses
 * time, and fills the title, description, score and money text in Russian or English. It uses the
 * same "LevelPlayedSniper" counter as the single-target end screen. The interstitial is loaded on
 * enable and shown on open when the counter is above 3 and a multiple of 3, and the counter is
 * then incremented and saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndGameSniperMassKillController : MonoBehaviour
{
    [SerializeField]
    private Text title;

    [SerializeField]
    private Text description;

    [SerializeField]
    private Text money;

    [SerializeField]
    private Text scoreT;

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
        level++;
        PlayerPrefs.SetInt("LevelPlayedSniper", level);
        PlayerPrefs.Save();
    }

    public void LoseGame(object failureReason)
    {
        StartCoroutine(GameOver((string)failureReason));
    }
    private IEnumerator GameOver(string failureReason)
    {
        // WaitForSeconds uses scaled time, so this delay relies on the time scale still being 1
        // when the round ends. OpenGUI then sets it to 0.
        yield return new WaitForSeconds(2);

        OpenGUI();
        money.text = "+0$";
        // A failed round always shows a score of 0 and no reward, whatever was scored before the
        // failure.
        scoreT.text = "0";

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

    /// <summary>
    /// Bound to "OnWin", so that event must carry a boxed int here. A missing or non-int payload
    /// makes the unboxing cast throw.
    /// </summary>
    public void SuccessGame(object score)
    {
        StartCoroutine(GameWin((int)score));
    }

    private IEnumerator GameWin(int score)
    {
        yield return new WaitForSeconds(2);
        OpenGUI();
        // Integer division rounds down: a score of 7 pays 3, and a score of 1 pays 0.
        int reward = score / 2;
        MoneyManager.instance.AddMoney(reward);
        if (Application.systemLanguage.Equals(SystemLanguage.Russian) ||
            Application.systemLanguage.Equals(SystemLanguage.Ukrainian) ||
            Application.systemLanguage.Equals(SystemLanguage.Belarusian))
        {
            title.text = "ЗАДАНИЕ ВЫПОЛНЕНО!";
            description.text = "Хорошая работа!";
        }
        else
        {
            title.text = "OBJECTIVE COMPLETE!";
            description.text = "Good Job!";
        }
        title.color = success;
        scoreT.text = string.Empty + score;
        money.text = "+" + reward + "$";
    }
}
