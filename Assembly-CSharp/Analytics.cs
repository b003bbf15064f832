/*
 * On each "OnPlayerWin" event, advances a saved level counter and a saved running money total, and
 * at levels 1, 5, 10, 20, 30, 40 and 50 reports that total with the saved kill and headshot counts
 * as analytics events whose names include the values. Both counters are written back after every
 * win, reported or not, and the same "LevelPlayed" counter decides which ads AdsManager loads.
 */
using UnityEngine;

public class Analytics : MonoBehaviour
{
    private void OnEnable()
    {
        EventManager.AddListener("OnPlayerWin", OnWin);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("OnPlayerWin", OnWin);
    }

    private void OnWin()
    {
        // The counter holds the last finished level, so a stored 4 gives level 5 here, triggers
        // the level 5 reports and is saved back as 5.
        int level = GetLevel();
        int money = GetMoney();
        // Money is the stored total plus this win's earnings from the win screen, e.g. 300 saved
        // and 50 earnt reports and saves 350.
        money += WinCanvasController.instance.GetSumEarntMoney();
        // The values are concatenated into the event names, so each distinct amount produces a
        // different event name.
        switch (level)
        {
            case 1:
                AppMetrica.Instance.ReportEvent("Money On Level 1: " + money);
                AppMetrica.Instance.ReportEvent("Stickmen killed On Level 1: " + GetStickmanKilled());
                AppMetrica.Instance.ReportEvent("Stickmen Headshot On Level 1: " + GetStickmanHeadshot());
                break;
            case 5:
                AppMetrica.Instance.ReportEvent("Money On Level 5: " + money);
                AppMetrica.Instance.ReportEvent("Stickmen killed On Level 5: " + GetStickmanKilled());
                AppMetrica.Instance.ReportEvent("Stickmen Headshot On Level 5: " + GetStickmanHeadshot());
                break;
            case 10:
                AppMetrica.Instance.ReportEvent("Money On Level 10: " + money);
                AppMetrica.Instance.ReportEvent("Stickmen killed On Level 10: " + GetStickmanKilled());
                AppMetrica.Instance.ReportEvent("Stickmen Headshot On Level 10: " + GetStickmanHeadshot());
                break;
            case 20:
                AppMetrica.Instance.ReportEvent("Money On Level 20: " + money);
                AppMetrica.Instance.ReportEvent("Stickmen killed On Level 20: " + GetStickmanKilled());
                AppMetrica.Instance.ReportEvent("Stickmen Headshot On Level 20: " + GetStickmanHeadshot());
                break;
            case 30:
                AppMetrica.Instance.ReportEvent("Money On Level 30: " + money);
                AppMetrica.Instance.ReportEvent("Stickmen killed On Level 30: " + GetStickmanKilled());
                AppMetrica.Instance.ReportEvent("Stickmen Headshot On Level 30: " + GetStickmanHeadshot());
                break;
            case 40:
                AppMetrica.Instance.ReportEvent("Money On Level 40: " + money);
                AppMetrica.Instance.ReportEvent("Stickmen killed On Level 40: " + GetStickmanKilled());
                AppMetrica.Instance.ReportEvent("Stickmen Headshot On Level 40: " + GetStickmanHeadshot());
                break;
            case 50:
                AppMetrica.Instance.ReportEvent("Money On Level 50: " + money);
                AppMetrica.Instance.ReportEvent("Stickmen killed On Level 50: " + GetStickmanKilled());
                AppMetrica.Instance.ReportEvent("Stickmen Headshot On Level 50: " + GetStickmanHeadshot());
                break;
        }
        SetLevel(level);
        SetMoney(money);
    }

    private int GetLevel()
    {
        return PlayerPrefs.GetInt("LevelPlayed", 0) + 1;
    }

    private void SetLevel(int level)
    {
        PlayerPrefs.SetInt("LevelPlayed", level);
        PlayerPrefs.Save();
    }

    private int GetMoney()
    {
        return PlayerPrefs.GetInt("MoneyEarnt", 0);
    }

    private void SetMoney(int money)
    {
        PlayerPrefs.SetInt("MoneyEarnt", money);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Kill and headshot totals are only read here, never changed; a missing key reads as 0.
    /// </summary>
    private int GetStickmanKilled()
    {
        return PlayerPrefs.GetInt("OnStickmanKilled6", 0);
    }

    private int GetStickmanHeadshot()
    {
        return PlayerPrefs.GetInt("OnStickmanHeadshot6", 0);
    }
}
