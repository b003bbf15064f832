/*
 * Holds the hat a mass-kill round requires and two description strings. GetDescription returns the
 * Russian text when the system language is Russian, Ukrainian or Belarusian, and the English text
 * otherwise.
 */
using UnityEngine;

public class MassKillTask : MonoBehaviour
{

    [SerializeField]
    private HatType currentItem;

    [SerializeField]
    private string RUS_Description;

    [SerializeField]
    private string EN_Description;

    public string GetDescription()
    {
        if (Application.systemLanguage.Equals(SystemLanguage.Russian) ||
            Application.systemLanguage.Equals(SystemLanguage.Ukrainian) ||
            Application.systemLanguage.Equals(SystemLanguage.Belarusian))
        {
            return RUS_Description;
        }
        else
        {
            return EN_Description;
        }
    }

    public HatType GetNeededItem()
    {
        return currentItem;
    }
}
