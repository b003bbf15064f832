/*
 * Fills one super-order panel from the values passed to Display: texts, icons, a toggle object
 * shown when done, and a now/needed status.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperOrderModel : MonoBehaviour {

    [SerializeField]
    private Image Icon;

    [SerializeField]
    private GameObject Toggle;
    [SerializeField]
    private Text Title;

    [SerializeField]
    private Text Description;
    [SerializeField]
    private Text Status;
    [SerializeField]
    private Text RewardNum;

    [SerializeField]
    private Image RewardIcon;
	
   public void Display(string description, Sprite icon, int now, int needed, int reward, bool isDone, string rewardDescription,string title,Sprite rewardIcon)
    {
        Description.text = description;
        Title.text = title;
        Icon.sprite = icon;
        if (rewardIcon != null)
        RewardIcon.sprite = rewardIcon;
        // Without a reward icon the amount is shown with a dollar sign, e.g. 150 as "150$"; with
        // one, rewardDescription is shown instead and the icon replaced.
        if (rewardIcon == null)
        RewardNum.text = ("" + reward + "$");
        else
            RewardNum.text = rewardDescription;
        if (isDone)
            Toggle.SetActive(true);
        else
            Toggle.SetActive(false);
        // E.g. now 0 and needed 1 show "0/1".
        Status.text = "" + now + "/" + needed;
    }
}
