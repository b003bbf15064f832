/*
 * Static instance, set in Awake, that shows a results panel. OpenResults opens it and fills in one
 * player's name and score, turning the score into text by string concatenation.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmallLeaderboard : MonoBehaviour
{
    [SerializeField] Text nameT;

    [SerializeField] Text scoreT;

    [SerializeField] GameObject GUI;

    public static SmallLeaderboard instance;

    void Awake()
    {
        instance = this;
    }

    public void OpenGUI()
    {
        GUI.SetActive(true);
    }
    public void CloseGUI()
    {
        GUI.SetActive(false);
    }

    public void OpenResults(string playerName, int score)
    {
        OpenGUI();

        nameT.text = playerName;

        scoreT.text = "" + score;
    }
}
