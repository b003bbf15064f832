/*
 * On Start, sets the Text on this object to the russian string for Russian, Ukrainian or
 * Belarusian system languages, and to eng for any other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleLocalisation : MonoBehaviour
{
    public string russian;
    public string eng;

    Text uiText;

    void Start()
    {
        uiText = gameObject.GetComponent<Text>();

        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            uiText.text = russian;
        }
        else
        {
            uiText.text = eng;
        }
    }
}
