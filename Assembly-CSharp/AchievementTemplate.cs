/*
 * Fills one achievement row in the UI from an IAchievement, copying its description, icon, bonus
 * and progress into the serialized fields and showing the received mark only for received
 * achievements.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementTemplate : MonoBehaviour
{
    [SerializeField]
    private Text Description;

    [SerializeField]
    private Image Icon;

    [SerializeField]
    private Text Bonus;

    [SerializeField]
    private Text Num;

    [SerializeField]
    private GameObject Mark;

    public void SetAchievement(IAchievement achievement)
    {
        Description.text = achievement.GetDescriptionOfAchievement();
        Icon.sprite = achievement.GetIcon();
        // A bonus of 5 shows as "+5%".
        Bonus.text = "+" + achievement.GetBonus() + "%";
        if (achievement.isReceived())
        {
            Mark.SetActive(true);
        } else
        {
            Mark.SetActive(false);
        }
        // Progress shows current over needed, e.g. "3/10".
        Num.text = achievement.GetCurrentNum() + "/" + achievement.GetNeededNum();

    }
}
