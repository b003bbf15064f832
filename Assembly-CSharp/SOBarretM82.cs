/*
 * A one-shot super order, completed by a single win whose score at least matches the first entry
 * of the all-time leaderboard. Wins count only while the device has network access. Completion
 * raises OnOrderDone and sets the BarretM82Bought flag in PlayerPrefs rather than adding money.
 * Progress is one count under the key "Barret", and the state text is kept under the event name
 * plus "Barret". LoadData restores both on enable and after each event, and SaveData writes them
 * after each change.
 */
using System;
using UnityEngine;

public class SOBarretM82 : MonoBehaviour, ISuperOrder {

    [SerializeField]
    private String Title_EN;
    [SerializeField]
    private String Title_RUS;
    [SerializeField]
    private bool isRepeatable;
    [SerializeField]
    private Sprite Icon;
    [SerializeField]
    private Sprite reward_icon;
    [SerializeField]
    private String rewardDescription;

    /// <summary>
    /// Fixed here, not set in the inspector. With needed at 1, one qualifying win is enough.
    /// </summary>
    private String OrderEventName = "OnPlayerWin";
    private int now;
    private int needed = 1;
    [SerializeField]
    private String Description_EN;
    [SerializeField]
    private String Description_RUS;
    private int Reward;
    private SuperOrderState currentState;

    private void OnEnable() {
        LoadData();
        EventManager.AddListener(OrderEventName, OnEventDone);
    }
    private void OnDisable() {
        EventManager.RemoveListener(OrderEventName, OnEventDone);
    }

    private void OnDone() {
        currentState = SuperOrderState.Done;
        EventManager.Invoke("OnOrderDone", GetDescription());
        // This flag stays 1 after a reset, because SetInactive clears only the count key.
        PlayerPrefs.SetInt("BarretM82Bought", 1);
        PlayerPrefs.Save();
    }

    public void SetActive() {
        currentState = SuperOrderState.Active;
        SaveData();
    }
    public void SetInactive() {
        if (currentState == SuperOrderState.Active) {
            EventManager.RemoveListener(OrderEventName, OnEventDone);
        }
        // Non-repeatable orders move only from Active to Inactive, so a Done or Inactive one keeps
        // its state. Repeatable ones always become Inactive.
        if (!isRepeatable) {
            if (currentState == SuperOrderState.Active) {
                currentState = SuperOrderState.Inactive;
            }
        } else {
            currentState = SuperOrderState.Inactive;
        }
        // Clears the count, so a reactivated order starts from zero.
        now = 0;
        PlayerPrefs.SetInt("Barret", 0);
        PlayerPrefs.Save();
        SaveData();
    }

    /// <summary>
    /// The payload is unboxed as an int score, so the win event must pass one.
    /// </summary>
    private void OnEventDone(object score) {
        if (currentState != SuperOrderState.Active) {
            return;
        }
        // Offline wins return before any check, leaving count and state untouched.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return;
        }
        CheckIsDone((int)score);
        SaveData();
        LoadData();
    }

    private void CheckIsDone(int score) {
        // Reads the first entry of the all-time list, which must not be empty. If that entry is
        // 1200, a score of 1200 completes the order and 1199 does nothing.
        if (LeaderBoardController.instance.GetScoresAllTime()[0].GetScore() <= score) {
            now += 1;
            OnDone();
        }
    }

    private void SaveData() {
        PlayerPrefs.SetInt("Barret", now);
        PlayerPrefs.Save();
        switch (currentState) {
            case SuperOrderState.Done:
                PlayerPrefs.SetString(OrderEventName + "Barret", "Done");
                PlayerPrefs.Save();
                break;
            case SuperOrderState.Active:
                PlayerPrefs.SetString(OrderEventName + "Barret", "Active");
                PlayerPrefs.Save();
                break;
            case SuperOrderState.Inactive:
                PlayerPrefs.SetString(OrderEventName + "Barret", "Inactive");
                PlayerPrefs.Save();
                break;
        }
    }
    private void LoadData() {
        now = PlayerPrefs.GetInt("Barret", 0);
        switch (PlayerPrefs.GetString(OrderEventName + "Barret", "Inactive")) {
            case "Inactive":
                currentState = SuperOrderState.Inactive;
                break;
            case "Done":
                currentState = SuperOrderState.Done;
                break;
            case "Active":
                currentState = SuperOrderState.Active;
                break;
        }
        // A saved count of 1 or more forces Done, whatever the stored text says.
        if (now >= needed) {
            currentState = SuperOrderState.Done;
        }
    }
    #region Getters
    public String GetDescription() {
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian) {
            return Description_RUS;
        } else {
            return Description_EN;
        }
    }
    public int GetCurrentNum() {
        return now;
    }
    public int GetNeededNum() {
        return needed;
    }
    public bool isReceived() {
        if (now >= needed) {
            return true;
        }
        return false;
    }
    public int GetReward() {
        return Reward;
    }
    public SuperOrderState GetState() {
        return currentState;
    }
    public Sprite GetIcon() {
        return Icon;
    }
    public String GetTitle() {
        // The title follows the same language rule as the description.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian) {
            return Title_RUS;
        } else {
            return Title_EN;
        }
    }

    public Sprite GetRewardIcon() {
        return reward_icon;
    }

    public String GetRewardDescription() {
        return rewardDescription;
    }
    public bool IsRepeatable() {
        return isRepeatable;
    }
    #endregion
}
