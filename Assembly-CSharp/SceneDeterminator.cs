/*
 * On Start, maps the active scene's name to a load event that listeners such as the soundtrack
 * manager handle. Both sniper scenes raise OnGameSniperLoaded, and any other scene raises nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneDeterminator : MonoBehaviour
{
    void Start()
    {
        DetermineScene();
    }
    void DetermineScene()
    {
        string sceneName = SceneManager.GetActiveScene().name;

        switch (sceneName)
        {
            case "Menu":
            {
                EventManager.Invoke("OnMenuLoaded");
                break;
            }
            case "Game":
            {
                EventManager.Invoke("OnGameLoaded");
                break;
            }
            case "GameSniper":
            {
                EventManager.Invoke("OnGameSniperLoaded");
                break;
            }
            // Mass-kill mode reuses the sniper event, so it is handled exactly like GameSniper.
            case "GameSniperMassKill":
            {
                EventManager.Invoke("OnGameSniperLoaded");
                break;
            }
            default:
            {
                break;
            }
        }
    }
}
