/*
 * Shows a one-time yes/no poll panel only when LevelPlayed is at least 3, a network is reachable
 * and IsPoll is not yet set. Either answer sends a GET request from a coroutine, sets IsPoll to 1
 * and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Poll : MonoBehaviour
{
    [SerializeField] GameObject GUI;

    void Start()
    {
        if (PlayerPrefs.GetInt("LevelPlayed", 0) < 3)
        {
            GUI.SetActive(false);
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GUI.SetActive(false);
        }
        else if(PlayerPrefs.GetInt("IsPoll",0) == 1)
        {
            GUI.SetActive(false);
        }
        else
        {
            GUI.SetActive(true);
        }
    }
    public void SendTrue()
    {
        StartCoroutine(SendResult("https://poll.example/poll/?poll=", "true"));

        // IsPoll is saved right away, without waiting for the request, so a failed send still
        // keeps the poll from showing again.
        PlayerPrefs.SetInt("IsPoll", 1);
        PlayerPrefs.Save();

        GUI.SetActive(false);
    }
    public void SendFalse()
    {
        StartCoroutine(SendResult("https://poll.example/poll/?poll=", "false"));

        PlayerPrefs.SetInt("IsPoll", 1);
        PlayerPrefs.Save();

        GUI.SetActive(false);
    }
    IEnumerator SendResult(string baseUrl, string answer)
    {
        string url = baseUrl + answer;

        WWW www = new WWW(url);

        // Waits until the WWW request completes; a failure is only logged.
        yield return www;

        if (www.error == null)
        {
            Debug.Log("OK");
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }
}
