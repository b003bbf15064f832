/*
 * Mode-select menu that shows or hides its GUI object and forwards each of the three play buttons
 * to the matching SceneLoader.current load method.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour {
    public static GameModeManager instance;
    [SerializeField] private GameObject GUI;
    public void OpenGUI() {
        GUI.SetActive(true);
    }
    public void CloseGUI() {
        GUI.SetActive(false);
    }
    void Start () {
        instance = this;
	}

    public void PlayStreet() {
        SceneLoader.current.LoadGame();
    }

    public void PlaySniper() {
        SceneLoader.current.LoadGameSniper();
    }

    public void PlaySniperMassKill() {
        SceneLoader.current.LoadGameSniperMassKill();
    }
}
