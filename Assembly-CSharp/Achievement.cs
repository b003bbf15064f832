/*
 * Counts occurrences of a named EventManager event toward a target, storing the count in
 * PlayerPrefs. Once the target is met it passes Bonus to BaseBonus.AddBaseBonus, raises
 * "OnAchievementReached" with an AchievementData payload and stops listening. State is rebuilt
 * from PlayerPrefs on enable and after each counted event, so the stored count decides progress.
 */
using UnityEngine;
public class Achievement : MonoBehaviour, IAchievement {
    [SerializeField]
    private int id;

    [SerializeField]
    private Sprite AchievementIcon;

    [SerializeField]
    private string AchievementEventName;

    private int now;

    [SerializeField]
    private int needed;

    [SerializeField]
    private string Description_EN;
    [SerializeField]
    private string Description_RUS;

    [SerializeField]
    private float Bonus;

    private AchievementState currentState;

    private enum AchievementState
    {
        Done,
        InProgress
    }

    void OnEnable()
    {
        LoadData();
        // Loading first means a finished achievement never subscribes, so its bonus is not granted
        // a second time.
        if (currentState == AchievementState.Done) return;
        EventManager.AddListener(AchievementEventName, OnEventDone);
    }

    private void OnEventDone()
    {
        now++;
        CheckIsDone();
        SaveData();
        // Reloading re-derives currentState from the saved count, keeping memory and PlayerPrefs
        // in step.
        LoadData();
    }

    private void CheckIsDone()
    {
       
        // Removing the listener below stops further counting, so this branch runs once; e.g. with
        // needed 5 it fires on the fifth event.
        if (now >= needed)
        {
            currentState = AchievementState.Done;
            BaseBonus.AddBaseBonus(Bonus);
            EventManager.Invoke("OnAchievementReached", new AchievementData(GetDescriptionOfAchievement(), GetIcon(),GetBonus()));
            EventManager.RemoveListener(AchievementEventName, OnEventDone);

        }

    }

    private void SaveData()
    {
        // The key joins the event name and id, e.g. name "Kill" with id 3 gives "Kill3".
        PlayerPrefs.SetInt(AchievementEventName + id, now);
        PlayerPrefs.Save();
    }
    private void LoadData()
    {
        now = PlayerPrefs.GetInt(AchievementEventName + id, 0);
        currentState = now >= needed ? AchievementState.Done : AchievementState.InProgress;

    }

    void OnDisable()
    {
        EventManager.RemoveListener(AchievementEventName, OnEventDone);
    }

    public string GetDescriptionOfAchievement()
    {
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

    public Sprite GetIcon()
    {
        return AchievementIcon;
    }

    public float GetBonus()
    {
        return Bonus;
    }
}
