/*
 * Shows the total bonus, saved base bonus plus the current sight's bonus, as text like "+25%",
 * refreshing on Start and on each "OnSightChanged" event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusMenuHandler : MonoBehaviour
{
    [SerializeField]
    private Text text;
    // Start is called before the first frame update
    void Start()
    {
        OnSightChanged();
    }

    private void OnSightChanged()
    {
        text.text = "+" + LoadCurrentBonus() + "%";
    }

    private float LoadCurrentBonus()
    {
        float baseBonus = BaseBonus.LoadBonus();
        float additionalBonus = BonusModificator.ComputeAdditionalBonus();
        // E.g. a base of 5 with "AdvancedSight" gives 25.
        return baseBonus + additionalBonus;
    }

    private void OnEnable()
    {
        EventManager.AddListener("OnSightChanged", OnSightChanged);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("OnSightChanged", OnSightChanged);
    }
}
