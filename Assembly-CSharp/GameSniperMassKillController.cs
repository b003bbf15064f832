/*
 * Runs a timed mass-kill round. One MassKillTask in the scene is picked at random and its
 * description shown, and the game stays paused until Play. Each kill whose hat matches the task's
 * needed item adds a point and two seconds. A wrong kill stops the timer and raises "OnFailure".
 * When the 30-second countdown reaches zero the round counts as won, and "OnWin" carries the
 * score.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameSniperMassKillController : MonoBehaviour
{
    [SerializeField]
    private Text time;

    [SerializeField]
    private Text score;

    [SerializeField]
    private GameObject StartGUI;

    [SerializeField]
    private Text Description;

    [SerializeField]
    private Text DescriptionInGame;

    private int scoreNum = 0;
    private MassKillTask[] tasks;
    private MassKillTask currentTask;
    private bool timerStop;

    private int Seconds = 30;
    private float period = 1f;

    public static GameSniperMassKillController current;
    void Awake()
    {
        current = this;
        tasks = FindObjectsOfType<MassKillTask>();
        // Needs at least one MassKillTask in the scene, or this index throws.
        currentTask = tasks[Random.Range(0, tasks.Length)];

        Description.text = currentTask.GetDescription();
        DescriptionInGame.text = currentTask.GetDescription();
    }

    private void OnEnable()
    {
        EventManager.AddListener("OnStickmanKilled", OnKilled);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("OnStickmanKilled", OnKilled);
    }

    void OnKilled(object obj)
    {
        GameObject stickman = (GameObject)obj;
        StickmanHealth stickmanHealth = stickman.GetComponent<StickmanHealth>();
        
        // Example: with 5 seconds left, a correct kill makes it 7, but the time text shows the new
        // value only at the next one-second tick.
        if(stickmanHealth.GetHat().GetCurrentHat() == currentTask.GetNeededItem())
        {
            scoreNum++;
            Seconds += 2;
            score.text = string.Empty + scoreNum;
        }
        else
        {
            string reason = string.Empty;
            timerStop = true;

            if (Application.systemLanguage.Equals(SystemLanguage.Russian) ||
                Application.systemLanguage.Equals(SystemLanguage.Ukrainian) ||
                Application.systemLanguage.Equals(SystemLanguage.Belarusian))
            {
                reason = "Вы убили невиновного.";
            }
            else
            {
                reason = "You have killed an innocent.";
            }
            EventManager.Invoke("OnFailure", reason);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Setup();
    }

    private void Setup()
    {
        time.text = string.Empty + Seconds;
        Time.timeScale = 0;
    }

    public void Play()
    {
        Time.timeScale = 1;
        StartGUI.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (timerStop) return;

        if (Seconds == 0) return;
        // period drops by the frame time and resets to 1 once it passes zero, so each decrement
        // takes at least one second of scaled time.
        if (period > 0f)
        {
            period -= Time.deltaTime;
        }
        else
        {
            period = 1f;
            Seconds--;
            time.text = Seconds + string.Empty;

            if (Seconds == 0)
            {
                GameOver();
            }
        }
    }
    void GameOver()
    {
        // The score is boxed into the event payload, so the listener must unbox it as an int.
        EventManager.Invoke("OnWin", scoreNum);
    }

}
