using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;

/// <summary>
/// The start. Unity can't run here, so this does the engine's part and no more: it loads the first
/// scene, steps frames and presses what a player would press. All that it prints is computed by the
/// project's classes.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Menu");
        Engine.Step();

        Press("Play");
        System.Console.WriteLine("Mode chooser open: " + Object.FindObjectsOfType<GameObject>().Any(g => g.name == "GameModesGUI"));
        GameModeManager.instance.PlaySniper();
        Engine.RunUntil(() => Engine.ActiveScene == "GameSniper", 30f);
        Engine.Step();
        System.Console.WriteLine("Scene: " + Engine.ActiveScene + ", task: " + Find<Text>("Description").text);

        GameSniperController.current.Play();
        ShootHead(Object.FindObjectsOfType<StickmanActiveItemController>().First(s => s.IsActive()).gameObject);
        Engine.Run(2.5f);
        System.Console.WriteLine(Find<Text>("Title").text);
        System.Console.WriteLine(Find<Text>("EndDescription").text);
        System.Console.WriteLine("Reward: " + Find<Text>("EndMoney").text + ", money: " + MoneyManager.instance.LoadMoney() + "$");

        Engine.Build(() => new GameObject("LorroZaExample").AddComponent<LorroZaExample>());
        Engine.Step();
        foreach (string button in new[] { "Show Banner", "Hide Banner", "Show Interstitial", "Show Rewarded Video" })
        {
            Engine.ClickGUI(button);
            Engine.Step();
        }
    }

    private static void Press(string button)
    {
        Find<Button>(button).onClick.Invoke();
    }

    /// <summary>Puts the sniper's aim on the stickman's head and pulls the trigger once.</summary>
    public static void ShootHead(GameObject stickman)
    {
        Find<Animation>("Aim").transform.position = stickman.GetComponentInChildren<StickmanPart>().transform.position;
        ShootControllerSniper.current.TriggerDown();
        Engine.Run(0.2f);
        ShootControllerSniper.current.TriggerUp();
    }

    public static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.name == name);
    }
}
