/*
 * Runs a single-target round. On load it picks one Task in the scene at random, marks one randomly
 * chosen stickman as the target for that task, and shows the task description. The game stays
 * paused until Play is called, and then a 10-second countdown runs. The first "OnStickmanKilled"
 * event ends the round: "OnWin" if the killed stickman is the marked one, "OnFailure" otherwise.
 * If the countdown reaches zero first, "OnFailure" is raised instead.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameSniperController : MonoBehaviour
{
    [SerializeField]
    private Text time;

    [SerializeField]
    private GameObject StartGUI;

    [SerializeField]
    private Text Description;

    [SerializeField]
    private Text DescriptionInGame;

    private Task[] tasks;
    private Task currentTask;
    private bool timerStop;

    private int Seconds = 10;
    private float period = 1f;
    private StickmanActiveItemController[] stickmans;

    public static GameSniperController current;
    void Awake()
    {
        current = this;
        tasks = FindObjectsOfType<Task>();
        // Integer Random.Range excludes the upper bound, so any index it returns is valid. The
        // scene needs at least one Task and one stickman controller, or the indexing throws.
        currentTask = tasks[Random.Range(0, tasks.Length)];
        stickmans = FindObjectsOfType<StickmanActiveItemController>();
        stickmans[Random.Range(0, stickmans.Length)].SetActive(currentTask);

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

        StickmanActiveItemController stickmanActive = stickman.GetComponent<StickmanActiveItemController>();
        // Stopping the timer keeps a later countdown from raising a second "OnFailure" after the
        // round is already decided.
        timerStop = true;

        if (stickmanActive.IsActive())
        {
            EventManager.Invoke("OnWin");
        }
        else
        {
            string reason = string.Empty;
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

        if(Seconds == 0 ) return;
        // Each tick waits until the summed frame time passes one second, then resets period to
        // exactly 1 and drops any overshoot. While the time scale is 0 before Play, deltaTime is 0
        // and nothing counts down.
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
        string reason = string.Empty;
        if (Application.systemLanguage.Equals(SystemLanguage.Russian) ||
            Application.systemLanguage.Equals(SystemLanguage.Ukrainian) ||
            Application.systemLanguage.Equals(SystemLanguage.Belarusian))
        {
            reason = "Время вышло.";
        }
        else
        {
            reason = "Tiмe is up.";
        }
        EventManager.Invoke("OnFailure", reason);
    }

}
