/*
 * Shows the win screen for a score-based round. OpenController may show an interstitial, opens the
 * panel, and pays the score reward plus a percentage bonus through MoneyManager. It then raises
 * "OnPlayerWin" twice, once without and once with the score. Send later submits the stored score
 * under the entered name.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinCanvasController : MonoBehaviour
{
    [SerializeField]
    private GameObject GUI;

    [SerializeField]
    private GameObject MidMenu;

    [SerializeField]
    private Text Score_Text;

    [SerializeField]
    private Text Money_Text;

    [SerializeField]
    private Text Bonus_Text;

    [SerializeField]
    private InputField text;

    public static WinCanvasController instance;
    private int ScoreNum;
    private int SumEarntMoney;
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    public int GetSumEarntMoney()
    {
        return SumEarntMoney;
    }

    public void OpenGUI()
    {
        GUI.SetActive(true);
    }

    public void CloseGUI()
    {
        GUI.SetActive(false);
    }

    public void OpenController(int Score)
    {
        int levelPlayed = PlayerPrefs.GetInt("LevelPlayed", 0);       
        if (levelPlayed > 2 && AdsManager.current.isAdsLoaded())
        {
            AdsManager.current.ShowInterstitialAds();           
        }

        OpenGUI();
        // MidMenu is hidden when there is no network, and also after a submission in Send.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            MidMenu.SetActive(false);
        }

        Score_Text.text = string.Empty + Score;
        Money_Text.text = "+" + Score / 10 + "$";
        ScoreNum = Score;

        // Base and bonus are both truncated to integers: a score of 257 gives 25, and a 20 percent
        // bonus gives (int)(25 * 0.2) = 5, for a total of 30.
        int bonusMoney = (int)((Score / 10) * ComputeBonusPercent());
        Bonus_Text.text = "+" + bonusMoney + "$";

        SumEarntMoney = Score / 10;
        SumEarntMoney += bonusMoney;

        MoneyManager.instance.AddMoney(Score / 10);
        MoneyManager.instance.AddMoney(bonusMoney);

        EventManager.Invoke("OnPlayerWin");
        EventManager.Invoke("OnPlayerWin", Score);
    }

    private float ComputeBonusPercent()
    {
        // Needs a Bonus component on this object, and its value is treated as a whole percentage.
        return GetComponent<Bonus>().GetBonus() / 100.0f;
    }

    public void Send()
    {
        if(!text.text.Equals(string.Empty))
        {
            LeaderBoardController.instance.SubmitResult(text.text, ScoreNum);
            MidMenu.SetActive(false);
            SmallLeaderboard.instance.OpenResults(text.text, ScoreNum);           
        }
    }

}
