/*
 * Reads and posts scores on a remote leaderboard kept as three boards: all time, 30 days and 7
 * days. When loading is enabled and the network is reachable, Start fetches the top 10 of each
 * board in parallel coroutines. ProcessJson turns each reply into Score objects, and the getters
 * hand the lists to callers. SubmitResult posts one result to all three boards, and Score is a
 * plain name and value pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;

public class LeaderBoardController : MonoBehaviour {
    private List<Score> forAllTime;
    private List<Score> for30Days;
    private List<Score> for7Days;
    [SerializeField] private GameObject GUI;
    [SerializeField] private bool isNeedToLoad;
    public static LeaderBoardController instance;
    // Use this for initialization
    void Awake() {
        // Lists start empty, so the getters return empty lists rather than null before a fetch
        // finishes or when it is skipped or fails.
        forAllTime = new List<Score>();
        for30Days = new List<Score>();
        for7Days = new List<Score>();
        instance = this;
    }

	void Start () {
        if (isNeedToLoad) {
            // With no network the fetches are skipped entirely and the lists stay empty.
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                StartCoroutine(StartForAllTime());
                StartCoroutine(StartFor30Days());
                StartCoroutine(StartFor7Days());
            }        
        }
    }

    public void OpenGUI() {
        GUI.SetActive(true);
    }

    public void CloseGUI() {
        GUI.SetActive(false);
    }

    IEnumerator StartForAllTime() {
        string url = "http://dreamlo.com/lb/YOUR_PUBLIC_CODE_ALL_TIME/json/10";
        WWW www = new WWW(url);
        // The yield waits for the request to finish; the list is replaced only on success,
        // otherwise the error is logged and the old list is kept.
        yield return www;

        if (www.error == null) {
            forAllTime = ProcessJson(www.text);
        }
        else {
            Debug.Log("ERROR: " + www.error);
        }
    }

    IEnumerator StartFor30Days() {
        string url = "http://dreamlo.com/lb/YOUR_PUBLIC_CODE_30_DAYS/json/10";
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null) {
            for30Days = ProcessJson(www.text);
        }
        else {
            Debug.Log("ERROR: " + www.error);
        }
    }

    IEnumerator StartFor7Days() {
        string url = "http://dreamlo.com/lb/YOUR_PUBLIC_CODE_7_DAYS/json/10";
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null) {
            for7Days = ProcessJson(www.text);
        }
        else {
            Debug.Log("ERROR: " + www.error);
        }
    }

    List<Score> ProcessJson(string jsonString) {
        JsonData json = JsonMapper.ToObject(jsonString);
        List<Score> scores = new List<Score>();

        // A board with no entries yields an empty list here.
        if (json["dreamlo"]["leaderboard"] == null) {
            return scores;
        }
        // A single entry arrives as an object, more as an array.
        if (json["dreamlo"]["leaderboard"]["entry"].IsObject) {
            scores.Add(new Score(json["dreamlo"]["leaderboard"]["entry"]["name"].ToString(), Convert.ToInt32(json["dreamlo"]["leaderboard"]["entry"]["score"].ToString())));
            return scores;
        }
        // For an array, each element's name and score are read; the score arrives as text and is
        // parsed with Convert.ToInt32.
        for (int i = 0; i < json["dreamlo"]["leaderboard"]["entry"].Count; i++) {
            
            scores.Add(new Score(json["dreamlo"]["leaderboard"]["entry"][i]["name"].ToString(), Convert.ToInt32(json["dreamlo"]["leaderboard"]["entry"][i]["score"].ToString())));
        }
        
        return scores;

    }

    public void SubmitResult(string name, int score) {
        // The same result is sent to each of the three boards in parallel, and each request logs
        // its own outcome.
        StartCoroutine(SendResult("http://dreamlo.com/lb/YOUR_PRIVATE_CODE_ALL_TIME/add/", name, score));
        StartCoroutine(SendResult("http://dreamlo.com/lb/YOUR_PRIVATE_CODE_30_DAYS/add/", name, score));
        StartCoroutine(SendResult("http://dreamlo.com/lb/YOUR_PRIVATE_CODE_7_DAYS/add/", name, score));
    }

    private IEnumerator SendResult(string addUrl, string name, int score) {
        // The name is URL-escaped unless it is null or empty; for example, name Bob and score 42
        // append Bob/42 to the add address.
        string safeName = string.IsNullOrEmpty(name) ? name : WWW.EscapeURL(name);
        string url = addUrl + safeName + "/" + score;
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null) {
            Debug.Log("OK");
        }
        else {
            Debug.Log("ERROR: " + www.error);
        }
    }

    public List<Score> GetScoresAllTime() {
        return forAllTime;
    }
    public List<Score> GetScoresFor30Days() {
        return for30Days;
    }
    public List<Score> GetScoresFor7Days() {
        return for7Days;
    }
}

public class Score {
    private int score;
    private string name;

    public Score(string name, int score) {
        this.name = name;
        this.score = score;
    }

    public string GetName() {
        return name;
    }
    public int GetScore() {
        return score;
    }

}
