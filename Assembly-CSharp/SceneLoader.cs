/*
 * Static access point for scene changes, set in Awake to the latest instance. Game modes and
 * training save the target scene name under nextLevel and then open LoadingScene; Menu and Bar
 * load straight away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour 
{
    public static SceneLoader current;

    void Awake()
    {
        current = this;
    }

    public void LoadGame()
    {
        PlayerPrefs.SetString("nextLevel", "Game");
        PlayerPrefs.Save();
        SceneManager.LoadScene("LoadingScene");
    }
    public void LoadGameSniper()
    {
        PlayerPrefs.SetString("nextLevel", "GameSniper");
        PlayerPrefs.Save();
        SceneManager.LoadScene("LoadingScene");
    }
    public void LoadGameSniperMassKill()
    {
        PlayerPrefs.SetString("nextLevel", "GameSniperMassKill");
        PlayerPrefs.Save();
        SceneManager.LoadScene("LoadingScene");
    }
    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
    }
    public void LoadBar()
    {
        SceneManager.LoadScene("Bar");
    }
    public void LoadTraining()
    {
        PlayerPrefs.SetString("nextLevel", "Training");
        PlayerPrefs.Save();
        SceneManager.LoadScene("LoadingScene");
    }
}
