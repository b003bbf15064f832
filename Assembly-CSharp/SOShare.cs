/*
 * A one-shot super order, completed by the first OnSocialShare event received while Active.
 * Completion pays the reward through MoneyManager, raises OnOrderDone with the localized
 * description, and sets the OnSocialShare integer key to 1. That same key also serves as the
 * count, and the state text is kept under "OnSocialShareOnSocialShare". LoadData restores both on
 * enable and after each event, and SaveData writes them after each change. SetInactive clears the
 * count, and whether it also clears the state depends on isRepeatable.
 */
using System;
using UnityEngine;

public class SOShare : MonoBehaviour, ISuperOrder {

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
    /// The event name is fixed here. With needed at 1, one share is enough.
    /// </summary>
    private String OrderEventName = "OnSocialShare";
    private int now;
    private int needed = 1;
    [SerializeField]
    private String Description_EN;
    [SerializeField]
    private String Description_RUS;
    [SerializeField]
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
        MoneyManager.instance.AddMoney(Reward);
        EventManager.Invoke("OnOrderDone", GetDescription());
        // This is the same key SaveData uses for the count, so this write and the count of 1
        // agree.
        PlayerPrefs.SetInt("OnSocialShare", 1);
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
        // Non-repeatable orders move only from Active to Inactive, so a Done one stays Done.
        // Repeatable ones always become Inactive.
        if (!isRepeatable) {
            if (currentState == SuperOrderState.Active) {
                currentState = SuperOrderState.Inactive;
            }
        } else {
            currentState = SuperOrderState.Inactive;
        }
        // Clears the shared flag/count key, so a reactivated order starts from zero.
        now = 0;
        PlayerPrefs.SetInt("OnSocialShare", 0);
        PlayerPrefs.Save();
        SaveData();
    }

    private void OnEventDone() {
        // Shares made while the order is not Active are ignored, which limits the reward to one
        // payment per activation.
        if (currentState != SuperOrderState.Active) {
            return;
        }
        CheckIsDone();
        SaveData();
        LoadData();
    }

    private void CheckIsDone() {
        // There is no threshold check: the call itself completes the order, since needed is 1.
        now += 1;
        OnDone();
    }

    private void SaveData() {
        PlayerPrefs.SetInt("OnSocialShare", now);
        PlayerPrefs.Save();
        switch (currentState) {
            case SuperOrderState.Done:
                PlayerPrefs.SetString(OrderEventName + "OnSocialShare", "Done");
                PlayerPrefs.Save();
                break;
            case SuperOrderState.Active:
                PlayerPrefs.SetString(OrderEventName + "OnSocialShare", "Active");
                PlayerPrefs.Save();
                break;
            case SuperOrderState.Inactive:
                PlayerPrefs.SetString(OrderEventName + "OnSocialShare", "Inactive");
                PlayerPrefs.Save();
                break;
        }
    }
    private void LoadData() {
        now = PlayerPrefs.GetInt("OnSocialShare", 0);
        // An unknown stored string leaves currentState unchanged.
        switch (PlayerPrefs.GetString(OrderEventName + "OnSocialShare", "Inactive")) {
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
        // A saved count of 1 or more forces Done, so a share recorded before a restart still loads
        // as Done.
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
        // Compares the count only, whatever the state.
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
        // Titles follow the same language rule as descriptions.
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
