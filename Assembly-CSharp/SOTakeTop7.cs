/*
 * A daily super order, completed when a win's score reaches the first entry of the 7-day
 * leaderboard scores. SuperOrderController switches it on with SetActive and off with SetInactive.
 * Only while the order is Active does an "OnPlayerWin" event count, paying Reward through
 * MoneyManager and raising "OnOrderDone" with the localized description. PlayerPrefs holds the
 * count under "Top7" and the state under "OnPlayerWinTop7", and both are reread after each counted
 * win.
 */
using UnityEngine;

public class SOTakeTop7 : MonoBehaviour, ISuperOrder
{

    [SerializeField]
    private string Title_EN;
    [SerializeField]
    private string Title_RUS;

    [SerializeField]
    private bool isRepeatable;

    [SerializeField]
    private Sprite Icon;

    [SerializeField]
    private Sprite reward_icon;
    [SerializeField]
    private string rewardDescription;

    /// <summary>
    /// Times completed; one is enough since needed is 1.
    /// </summary>
    private int now;

    [SerializeField]
    private string Description_EN;
    [SerializeField]
    private string Description_RUS;

    [SerializeField]
    private int Reward;

    private SuperOrderState currentState;

    /// <summary>
    /// Event that counts as a win; it is also the prefix of the saved state key.
    /// </summary>
    private string OrderEventName = "OnPlayerWin";
    private int needed = 1;
    void OnEnable()
    {
        LoadData();
        // Subscribed in every state; the handler itself filters out orders that are not Active.
        EventManager.AddListener(OrderEventName, OnEventDone);
    }

    void OnDisable()
    {
        EventManager.RemoveListener(OrderEventName, OnEventDone);
    }

    private void OnDone()
    {
        // Kept in memory until the caller's SaveData writes "Done".
        currentState = SuperOrderState.Done;

        MoneyManager.instance.AddMoney(Reward);


        EventManager.Invoke("OnOrderDone",GetDescription());
    }

    public void SetActive()
    {
        currentState = SuperOrderState.Active;

        SaveData();
    }

    public void SetInactive()
    {
        // Non-repeatable orders keep Done, which makes chooseNextSuperTask reroll past them;
        // repeatable ones return to Inactive whatever their state. Both lose their count.
        if (currentState == SuperOrderState.Active)
            EventManager.RemoveListener(OrderEventName, OnEventDone);

        if (!isRepeatable)
        {
            if (currentState == SuperOrderState.Active)
                currentState = SuperOrderState.Inactive;
        }
        else
            currentState = SuperOrderState.Inactive;

        now = 0;
        PlayerPrefs.SetInt("Top7",0);
        PlayerPrefs.Save();
        SaveData();
    }

    private void OnEventDone(object score)
    {
        // The payload is the winning score, cast to int; inactive orders and offline play skip the
        // check.
        if (currentState != SuperOrderState.Active) return;

        if (Application.internetReachability == NetworkReachability.NotReachable) return;

        CheckIsDone((int)score);
        SaveData();
        // Reloading derives Done from a count of at least 1.
        LoadData();
    }

    private void CheckIsDone(int score)
    {
        // Equal scores succeed: with 300 as the first entry, a score of 300 completes the order
        // and 299 leaves it Active.
        if (LeaderBoardController.instance.GetScoresFor7Days()[0].GetScore() <= score)
        {
            now++;
            OnDone();
        }
    }

    private void SaveData()
    {
        PlayerPrefs.SetInt("Top7", now);
        PlayerPrefs.Save();

        // Each state maps to the string that LoadData switches on.
        switch  (currentState)
        {
            case SuperOrderState.Done:
                PlayerPrefs.SetString(OrderEventName + "Top7", "Done");
                PlayerPrefs.Save();
                break;
            case SuperOrderState.Active:
                {
                    PlayerPrefs.SetString(OrderEventName + "Top7", "Active");
                    PlayerPrefs.Save();
                    break;
                }
            case SuperOrderState.Inactive:
                {
                    PlayerPrefs.SetString(OrderEventName + "Top7", "Inactive");
                    PlayerPrefs.Save();
                    break;
                }
        }
    }
    private void LoadData()
    {
        now = PlayerPrefs.GetInt("Top7", 0);
        // No saved state reads as Inactive; unknown strings keep the current state.
        switch (PlayerPrefs.GetString(OrderEventName + "Top7", "Inactive"))
        {
            case "Inactive":
                {
                    currentState = SuperOrderState.Inactive;
                    break;
                }
            case "Done":
                {
                    currentState = SuperOrderState.Done;
                    break;
                }
            case "Active":
                {
                    currentState = SuperOrderState.Active;
                    break;
                }
        }

        // A count of 1 or more wins over the saved string, so "Active" with count 1 loads as Done.
        if (now >= needed)
            currentState = SuperOrderState.Done;
    }

    public string GetDescription()
    {
        // Russian text for Russian, Ukrainian or Belarusian systems, English for the rest.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
            return Description_RUS;
        else
            return Description_EN;
    }


    public int GetCurrentNum()
    {
        return now;
    }

    public int GetNeededNum()
    {
        return needed;
    }

    public bool isReceived()
    {
        return now >= needed;
    }

    public int GetReward()
    {
        return Reward;
    }

    public SuperOrderState GetState()
    {
        return currentState;
    }

    public Sprite GetIcon()
    {
        return Icon;
    }

    public string GetTitle()
    {
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
            return Title_RUS;
        return Title_EN;
    }

    public Sprite GetRewardIcon()
    {
        return reward_icon;

    }

    public string GetRewardDescription()
    {
        return rewardDescription;
    }

    public bool IsRepeatable()
    {
        return isRepeatable;
    }

}
