/*
 * Maps the saved current sight name to an extra bonus percentage and, on Start, adds it to the
 * Bonus component on the same object; BonusMenuHandler uses the same mapping for its display.
 */
using UnityEngine;

public class BonusModificator : MonoBehaviour
{
    private Bonus bonus;
    // Start is called before the first frame update
    void Start()
    {
        bonus = GetComponent<Bonus>();
        ModifyBonus();
    }

    private void ModifyBonus()
    {
        bonus.AddBonus(ComputeAdditionalBonus());
    }

    public static float ComputeAdditionalBonus()
    {
        string currentSight = PlayerPrefs.GetString("CurrentSight", "BaseSight");
        float result = 0;
        // Names not listed leave the result at 0, as does the default "BaseSight".
        switch (currentSight)
        {
            case "BaseSight": result = 0; break;
            case "SimpleSight": result = 10; break;
            case "AdvancedSight": result = 20; break;
            case "ProfessionalSight": result = 30; break;
            case "MaximumSight": result = 40; break;
        }
        return result;
    }
}
