/*
 * Pause sets Time.timeScale to 0 and shows the pause GUI; Continue and LoadMenu both set the scale
 * back to 1, so the next scene does not start frozen.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
    [SerializeField] GameObject GUI;

    public void Pause()
    {
        Time.timeScale = 0;

        GUI.SetActive(true);
    }
    public void Continue()
    {
        GUI.SetActive(false);
        Time.timeScale = 1;
    }
    public void LoadMenu()
    {
        Time.timeScale = 1;
        SceneLoader.current.LoadMenu();
    }
}
