/*
 * Tracks one daily order. While Active it counts each firing of its configured event, and once the
 * count reaches the target it becomes Done. It then pays its reward through MoneyManager and
 * raises OnOrderDone with the localized description. Count and state are kept in PlayerPrefs so
 * progress survives restarts. LoadData restores them on enable and after each event, and SaveData
 * writes them after each change, while OrderController calls SetInactive and SetActive when it
 * picks a new daily set.
 */
using System;
using UnityEngine;

public class OrderData : MonoBehaviour, IOrder {
    [SerializeField]
    private int id;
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
    private OrderState currentState;

    private void OnEnable() {
        LoadData();
        EventManager.AddListener(OrderEventName, OnEventDone);
    }
    private void OnDisable() {
        EventManager.RemoveListener(OrderEventName, OnEventDone);
    }

    private void OnDone() {
        currentState = OrderState.Done;
        MoneyManager.instance.AddMoney(Reward);
        EventManager.Invoke("OnOrderDone", GetDescription());
    }

    public void SetActive() {
        currentState = OrderState.Active;
        SaveData();
    }
    public void SetInactive() {
        if (currentState == OrderState.Active) {
            EventManager.RemoveListener(OrderEventName, OnEventDone);
        }
        // The count is cleared too, so an order picked again on a later day starts from zero.
        now = 0;
        currentState = OrderState.Inactive;
        // The key is the event name followed by the id twice, e.g. "Kill" and 7 give "Kill77".
        PlayerPrefs.SetInt(OrderEventName + id + id, 0);
        PlayerPrefs.Save();
        SaveData();
    }

    /// <summary>
    /// Events are ignored unless the order is Active, so the reward is paid once. With needed 3,
    /// the third event makes now 3, OnDone runs, and later events return here early.
    /// </summary>
    private void OnEventDone() {
        if(currentState != OrderState.Active) {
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
        // The state is stored as text under the event name plus the id, e.g. "Kill7", next to the
        // count.
        PlayerPrefs.SetInt(OrderEventName + id + id, now);
        PlayerPrefs.Save();
        switch (currentState) {
            case OrderState.Done:
                PlayerPrefs.SetString(OrderEventName + id, "Done");
                PlayerPrefs.Save();
                break;
            case OrderState.Active:
                PlayerPrefs.SetString(OrderEventName + id, "Active");
                PlayerPrefs.Save();
                break;
            case OrderState.Inactive:
                PlayerPrefs.SetString(OrderEventName + id, "Inactive");
                PlayerPrefs.Save();
                break;
        }
    }
    private void LoadData() {
        now = PlayerPrefs.GetInt(OrderEventName + id + id, 0);
        // An unknown stored string leaves currentState as it was.
        switch (PlayerPrefs.GetString(OrderEventName + id, "Inactive")) {
            case "Inactive":
                currentState = OrderState.Inactive;
                break;
            case "Done":
                currentState = OrderState.Done;
                break;
            case "Active":
                currentState = OrderState.Active;
                break;
        }
        // Reaching the target overrides whatever state was stored, so a needed of 0 loads as Done.
        if (now >= needed) {
            currentState = OrderState.Done;
        }   
    }
    #region Getters
    public String GetDescription() {
        // Russian, Ukrainian and Belarusian system languages get the Russian text; all others get
        // the English one.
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
        // Compares the count only, whatever the current state.
        if (now >= needed) {
            return true;
        }
        return false;
    }
    public int GetReward() {
        return Reward;
    }
    public OrderState GetState() {
        return currentState;
    }
    #endregion
}
