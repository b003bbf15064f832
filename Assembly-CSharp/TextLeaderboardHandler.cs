/*
 * Fills a set of UI Text rows with leaderboard names and scores taken from
 * LeaderBoardController.instance. Start picks one of four coroutines by the serialized period.
 * Each coroutine waits until its list has an entry, then writes the name of entry i to names[i]
 * and its score to scores[i]. The first three ranks get an indented name without a number, and
 * later ranks get a numbered prefix. The rows are filled once and not refreshed afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TextLeaderboardHandler : MonoBehaviour
{
    [SerializeField]
    Text[] names = null;
    [SerializeField]
    Text[] scores = null;
    /// <summary>
    /// The serialized value chooses the coroutine Start runs: ThreeHundredDays reads the 30-day
    /// list, and Top5 reads the seven-day list.
    /// </summary>
    enum Period { SevenDays=0, ThreeHundredDays=1, ForAllTime=2, Top5=3 }
    [SerializeField]
    Period currentTime = 0;
    // Start is called before the first frame update
    void Start()
    {
        switch (currentTime)
        {
            case Period.ForAllTime:
                StartCoroutine(StartForAllTime());
                break;
            case Period.SevenDays:
                StartCoroutine(StartFor7());
                break;
            case Period.ThreeHundredDays:
                StartCoroutine(StartFor30());
                break;
            case Period.Top5:
                StartCoroutine(StartForTop5());
                break;
        }
    }
    IEnumerator StartForAllTime()
    {
        // WaitUntil checks the condition once per frame, so if the list never gets an entry the
        // rows keep whatever text they already had.
        yield return new WaitUntil(() => { return LeaderBoardController.instance.GetScoresAllTime().Count > 0; });
        List<Score> sc = LeaderBoardController.instance.GetScoresAllTime();
        // Entries are written by index, so names and scores need at least as many slots as the
        // list has entries.
        for (int i = 0; i < sc.Count; i++) 
        {
            // For i = 3 the text becomes "4. " plus the name; for i = 0, 1 and 2 four spaces are
            // put before the name instead.
            if (i+1 > 3) { names[i].text = (i + 1) + ". " + sc[i].GetName(); } else { names[i].text = "    " + sc[i].GetName(); }
            scores[i].text = sc[i].GetScore() + string.Empty;
        }
    }
    IEnumerator StartFor30()
    {
        yield return new WaitUntil(() => { return LeaderBoardController.instance.GetScoresFor30Days().Count > 0; });
        List<Score> sc = LeaderBoardController.instance.GetScoresFor30Days();
        for (int i = 0; i < sc.Count; i++)
        {
            if (i + 1 > 3) { names[i].text = (i + 1) + ". " + sc[i].GetName(); } else { names[i].text = "    " + sc[i].GetName(); }
            scores[i].text = sc[i].GetScore() + string.Empty;
        }
    }
    IEnumerator StartFor7()
    {
        yield return new WaitUntil(() => { return LeaderBoardController.instance.GetScoresFor7Days().Count > 0; });
        List<Score> sc = LeaderBoardController.instance.GetScoresFor7Days();
        for (int i = 0; i < sc.Count; i++)
        {
            if (i + 1 > 3) { names[i].text = (i + 1) + ". " + sc[i].GetName(); } else { names[i].text = "    " + sc[i].GetName(); }
            scores[i].text = sc[i].GetScore() + string.Empty;
        }
    }

    IEnumerator StartForTop5()
    {
        yield return new WaitUntil(() => { return LeaderBoardController.instance.GetScoresFor7Days().Count > 0; });
        List<Score> sc = LeaderBoardController.instance.GetScoresFor7Days();
        for (int i = 0; i < sc.Count; i++)
        {
            // Only the first five entries are written here, so five slots in each array are
            // enough.
            if (i < 5) 
            {
                if (i + 1 > 3) { names[i].text = (i + 1) + ". " + sc[i].GetName(); } else { names[i].text = "    " + sc[i].GetName(); }
                scores[i].text = sc[i].GetScore() + string.Empty; 
            }
        }
    }
}
