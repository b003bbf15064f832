/*
 * A configurable super order. While Active it counts each firing of its inspector-set event, and
 * at the target it becomes Done, pays its reward through MoneyManager and raises OnOrderDone with
 * the localized description. Count and state are kept in PlayerPrefs under keys built from the
 * event name and the id repeated four and five times. LoadData restores them on enable and after
 * each event, and SaveData writes them after each change. SetInactive resets the count, and for
 * repeatable orders the state as well.
 */
using System;
using UnityEngine;

public class SOData : MonoBehaviour, ISuperOrder {
    [SerializeField]
    private int id;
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
    [SerializeField]
    private String OrderEventName;
    private int now;
    [SerializeField]
    private int needed;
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
        // MoneyManager.instance must exist by the time the target is reached.
        MoneyManager.instance.AddMoney(Reward);
        EventManager.Invoke("OnOrderDone", GetDescription());
    }

    public void SetActive() {
        currentState = SuperOrderState.Active;
        SaveData();
    }
    public void SetInactive() {
        if (currentState == SuperOrderState.Active) {
            EventManager.RemoveListener(OrderEventName, OnEventDone);
        }
        // A non-repeatable order that is Done stays Done through a reset; the count starts again.
        if (isRepeatable || currentState != SuperOrderState.Done) {
            currentState = SuperOrderState.Inactive;
        }
        now = 0;
        // The count key repeats the id four times: event "Jump" with id 2 gives "Jump2222".
        PlayerPrefs.SetInt(OrderEventName + id + id + id + id, 0);
        PlayerPrefs.Save();
        SaveData();
    }

    /// <summary>
    /// Only Active orders count, so OnDone and its payment run once per activation. With needed 4,
    /// the fourth event completes the order and later ones return early.
    /// </summary>
    private void OnEventDone() {
        if (currentState != SuperOrderState.Active) {
            return;
        }
        now += 1;
        CheckIsDone();
        SaveData();
        LoadData();
    }

    private void CheckIsDone() {
        if (now >= needed) {
            OnDone();
        }
    }

    private void SaveData() {
        PlayerPrefs.SetInt(OrderEventName + id + id + id + id, now);
        PlayerPrefs.Save();
        switch (currentState) {
            case SuperOrderState.Done:
                // The state key adds a fifth id, e.g. "Jump22222", which keeps it apart from the
                // count key.
                PlayerPrefs.SetString(OrderEventName + id + id + id + id + id, "Done");
                PlayerPrefs.Save();
                break;
            case SuperOrderState.Active:
                PlayerPrefs.SetString(OrderEventName + id + id + id + id + id, "Active");
                PlayerPrefs.Save();
                break;
            case SuperOrderState.Inactive:
                PlayerPrefs.SetString(OrderEventName + id + id + id + id + id, "Inactive");
                PlayerPrefs.Save();
                break;
        }
    }
    private void LoadData() {
        now = PlayerPrefs.GetInt(OrderEventName + id + id + id + id, 0);
        // An unknown stored string leaves currentState unchanged.
        switch (PlayerPrefs.GetString(OrderEventName + id + id + id + id + id, "Inactive")) {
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
        // Reaching the target overrides the stored text, so a needed of 0 loads as Done.
        if (now >= needed) {
            currentState = SuperOrderState.Done;
        }
    }
    #region Getters
    public String GetDescription() {
        // Russian, Ukrainian and Belarusian system languages get the Russian text; every other
        // language gets the English one.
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
    /// <summary>
    /// Checks the count only. A non-repeatable Done order that SetInactive has reset reports false
    /// while its state stays Done.
    /// </summary>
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
