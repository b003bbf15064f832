/*
 * At Start, finds every active MonoBehaviour implementing IAchievement and hands each to a UI
 * template; it also opens and closes the achievements panel.
 */
using UnityEngine;
using System.Linq;


public class AchievementManager : MonoBehaviour {

    [SerializeField]
    private AchievementTemplate[] achievement_templates;


    private IAchievement[] achievements;

    [SerializeField]
    private GameObject GUI;

    public void OpenGUI()
    {
        GUI.SetActive(true);
    }

    public void CloseGUI()
    {
        GUI.SetActive(false);
    }

    void Start () {
        achievements = FindObjectsOfType<MonoBehaviour>().OfType<IAchievement>().ToArray();

        FillTemplates();
	}

    private void FillTemplates()
    {
        // Pairs by index, so the template array needs at least as many entries as achievements
        // found.
        for (int i= 0; i<achievements.Length; i++) 
        {
            achievement_templates[i].SetAchievement(achievements[i]);
        }
    }
}
