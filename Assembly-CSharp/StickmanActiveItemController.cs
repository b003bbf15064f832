/*
 * Makes a stickman the round's target. SetActive records that it is the target and shows the
 * accessory or starts the animation that the task's required item calls for, so the player can
 * pick it out. Each item has its own child object assigned in the inspector. IsActive reports
 * whether SetActive has been called, and the round controller uses it to judge a kill.
 */
using UnityEngine;

public class StickmanActiveItemController : MonoBehaviour
{
    [SerializeField]
    private GameObject hat;

    [SerializeField]
    private GameObject cap;

    [SerializeField]
    private GameObject guitar;

    [SerializeField]
    private GameObject cigarette;

    [SerializeField]
    private GameObject beer;

    [SerializeField]
    private GameObject swat;

    [SerializeField]
    private GameObject helmet;

    [SerializeField]
    private GameObject rifle;

    [SerializeField]
    private GameObject pistol;

    [SerializeField]
    private GameObject wig;

    [SerializeField]
    private GameObject army;

    [SerializeField]
    private GameObject police;

    [SerializeField]
    private GameObject bag;

    [SerializeField]
    private GameObject suitcase;

    [SerializeField]
    private GameObject hammer;

    [SerializeField]
    private GameObject axe;

    [SerializeField]
    private GameObject phone;

    [SerializeField]
    private Animator anim;

    /// <summary>
    /// Set only by SetActive and never cleared, so a stickman stays the target once it is marked.
    /// </summary>
    private bool active;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetActive(Task curTask)
    {
        active = true;
        // Only the accessory for the required item is enabled, and the others keep whatever state
        // they already have. An item value with no case here still marks the stickman active but
        // shows nothing.
        switch (curTask.GetNeededItem())
        {
            // Phone enables no object and relies only on the "Call" animation trigger.
            case StickmanItem.Phone:
                anim.SetTrigger("Call");
                break;
            case StickmanItem.Army:
                army.SetActive(true);
                break;
            case StickmanItem.Axe:
                axe.SetActive(true);
                break;
            case StickmanItem.Bag:
                bag.SetActive(true);
                break;
            // Beer and Cigarette both fire the "Drink" trigger as well as showing their object.
            case StickmanItem.Beer:
                beer.SetActive(true);
                anim.SetTrigger("Drink");
                break;
            case StickmanItem.Cap:
                cap.SetActive(true);
                break;
            case StickmanItem.Cigarette:
                cigarette.SetActive(true);
                anim.SetTrigger("Drink");
                break;
            // Guitar and Rifle also fire animation triggers of the same name.
            case StickmanItem.Guitar:
                guitar.SetActive(true);
                anim.SetTrigger("Guitar");
                break;
            case StickmanItem.Hammer:
                hammer.SetActive(true);
                break;
            case StickmanItem.Hat:
                hat.SetActive(true);
                break;
            case StickmanItem.Helmet:
                helmet.SetActive(true);
                break;
            case StickmanItem.Pistol:
                pistol.SetActive(true);
                break;
            case StickmanItem.Police:
                police.SetActive(true);
                break;
            case StickmanItem.Rifle:
                rifle.SetActive(true);
                anim.SetTrigger("Rifle");
                break;
            case StickmanItem.Suitcase:
                suitcase.SetActive(true);
                break;
            case StickmanItem.Swat:
                swat.SetActive(true);
                break;
            case StickmanItem.Wig:
                wig.SetActive(true);
                break;
        }
    }

    public bool IsActive()
    {
        return active;
    }
}
