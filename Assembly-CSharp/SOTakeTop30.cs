/*
 * A daily super order, completed by winning with a score at least equal to the first entry of the
 * 30-day leaderboard scores. SuperOrderController calls SetInactive and SetActive. While the order
 * is Active, each "OnPlayerWin" event is checked; on success the order pays Reward through
 * MoneyManager and raises "OnOrderDone" with its description. PlayerPrefs holds the count under
 * "Top30" and the state under "OnPlayerWinTop30", and both are reread after every counted win.
 */
using UnityEngine;

public class SOTakeTop30 : MonoBehaviour, ISuperOrder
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
    /// Completion count; with needed fixed at 1, one successful win is enough.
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
    /// Name of the listened event, and also the prefix of the state key.
    /// </summary>
    private string OrderEventName = "OnPlayerWin";
    private int needed = 1;
    void OnEnable()
    {
        LoadData();
        // Subscribes in any state; OnEventDone ignores wins unless the order is Active.
        EventManager.AddListener(OrderEventName, OnEventDone);
    }

    void OnDisable()
    {
        EventManager.RemoveListener(OrderEventName, OnEventDone);
    }

    private void OnDone()
    {
        // Set only in memory here; OnEventDone's SaveData then writes "Done".
        currentState = SuperOrderState.Done;

        MoneyManager.instance.AddMoney(Reward);


        EventManager.Invoke("OnOrderDone",GetDescription());
    }

    public void SetActive()
    {
        currentState = SuperOrderState.Active;

        SaveData();
    }

    /// <summary>
    /// A non-repeatable Done order stays Done, so chooseNextSuperTask can skip it; a repeatable one
    /// goes back to Inactive from any state. The count is cleared in both cases.
    /// </summary>
    public void SetInactive()
    {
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
        PlayerPrefs.SetInt("Top30",0);
        PlayerPrefs.Save();
        SaveData();
    }

    private void OnEventDone(object score)
    {
        // The payload is the win score as an int; wins are ignored unless the order is Active and
        // the device is online.
        if (currentState != SuperOrderState.Active) return;

        if (Application.internetReachability == NetworkReachability.NotReachable) return;

        CheckIsDone((int)score);
        SaveData();
        // LoadData turns a count of 1 or more into Done.
        LoadData();
    }

    private void CheckIsDone(int score)
    {
        // Compares against the first entry of the 30-day scores, and ties count: with 500 there, a
        // score of 500 completes the order and 499 does not.
        if (LeaderBoardController.instance.GetScoresFor30Days()[0].GetScore() <= score)
        {
            now++;
            OnDone();
        }
    }

    private void SaveData()
    {
        PlayerPrefs.SetInt("Top30", now);
        PlayerPrefs.Save();

        // State is saved as one of the strings LoadData recognizes.
        switch  (currentState)
        {
            case SuperOrderState.Done:
                PlayerPrefs.SetString(OrderEventName + "Top30", "Done");
                PlayerPrefs.Save();
                break;
            case SuperOrderState.Active:
                {
                    PlayerPrefs.SetString(OrderEventName + "Top30", "Active");
                    PlayerPrefs.Save();
                    break;
                }
            case SuperOrderState.Inactive:
                {
                    PlayerPrefs.SetString(OrderEventName + "Top30", "Inactive");
                    PlayerPrefs.Save();
                    break;
                }
        }
    }
    private void LoadData()
    {
        now = PlayerPrefs.GetInt("Top30", 0);
        // A missing key reads as Inactive; an unrecognized string leaves currentState as it was.
        switch (PlayerPrefs.GetString(OrderEventName + "Top30", "Inactive"))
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

        // The saved count overrides the string, e.g. count 1 with "Active" loads as Done.
        if (now >= needed)
            currentState = SuperOrderState.Done;
    }

    public string GetDescription()
    {
        // Russian, Ukrainian and Belarusian system languages get the Russian text; all others get
        // English.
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
