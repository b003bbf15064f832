/*
 * Start wires the three buttons to their actions: Play opens the game-mode GUI through
 * GameModeManager, Training loads training through SceneLoader, and VK opens an external URL and
 * raises the OnSocialShare event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour 
{
    [SerializeField] Button Play;
    [SerializeField] Button Training;
    [SerializeField] Button VK;

    void Start()
    {
        Play.onClick.AddListener(PlayGame);
        Training.onClick.AddListener(TrainingScene);
        VK.onClick.AddListener(OpenVK);
    }
    public void OpenVK()
    {
        Application.OpenURL("https://vk.com/examplestudio");
        EventManager.Invoke("OnSocialShare");
    }
    public void PlayGame()
    {
        GameModeManager.instance.OpenGUI();
    }
    public void TrainingScene()
    {
        SceneLoader.current.LoadTraining();
    }
}
