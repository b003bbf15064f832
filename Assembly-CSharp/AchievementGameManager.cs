/*
 * Shows an achievement popup: it listens for "OnAchievementReached", copies the payload's icon and
 * description into UI elements and fires the Animator's "Play" trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementGameManager : MonoBehaviour {

    [SerializeField]
    private Image Icon_Achievement;
    [SerializeField]
    private Text Description;
    private Animator anim;


    void OnEnable()
    {
        anim = GetComponent<Animator>();
        EventManager.AddListener("OnAchievementReached", OnEventDone);
    }

    private void OnEventDone(object obj)
    {
        // The cast relies on the payload being the AchievementData that Achievement sends.
        AchievementData achievement = (AchievementData)obj;
        Icon_Achievement.sprite = achievement.Icon;
        Description.text = achievement.Description;
        PlayAnimation();

    }

    private void PlayAnimation()
    {
        anim.SetTrigger("Play");
    }
    void OnDisable()
    {
        EventManager.RemoveListener("OnAchievementReached", OnEventDone);
    }
}
