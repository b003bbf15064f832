using UnityEngine;

/// <summary>
/// One possible target in single-target mode: the item that marks the target, and its description
/// in two languages.
/// </summary>
public class Task : MonoBehaviour
{

    [SerializeField]
    private StickmanItem currentItem;

    [SerializeField]
    private string RUS_Description;

    [SerializeField]
    private string EN_Description;

    /// <summary>
    /// Russian, Ukrainian and Belarusian systems get the RUS text. Every other language gets the EN
    /// text.
    /// </summary>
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

    public StickmanItem GetNeededItem()
    {
        return currentItem;
    }
}
