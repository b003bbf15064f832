/*
 * Each Sight is one shop entry for an aim sight. On enable it reads its bought flag from
 * PlayerPrefs, shows a localised bought label, enables its toggle button, and highlights itself if
 * it is the saved current sight. Selecting it clears the highlight on the other Sights found at
 * Start, highlights itself, saves its name under CurrentSight and raises OnSightChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sight : MonoBehaviour
{
    [SerializeField] Sights currentSight;

    /// <summary>
    /// Filled once in Start and includes this entry, which ToggleSight skips; only Sights active at
    /// Start are found, so entries activated later are not un-highlighted by ToggleSight.
    /// </summary>
    Sight[] sights;

    [SerializeField] Text Price;

    [SerializeField] Text Buy;

    [SerializeField] Button Toggle;

    [SerializeField] Image ToggleSprite;

    void Start()
    {
        sights = FindObjectsOfType<Sight>();
    }

    public void ToggleSight()
    {
        foreach (Sight s in sights)
        {
            if (s.gameObject != gameObject)
            {
                s.Disable();
            }
        }

        ToggleSprite.enabled = true;

        // The choice is stored before OnSightChanged fires, so a listener that reads CurrentSight
        // during the event gets the new value.
        SetCurrentSight();

        EventManager.Invoke("OnSightChanged");
    }

    public void Disable()
    {
        ToggleSprite.enabled = false;
    }

    void SetCurrentSight()
    {
        // BaseSight has no case here, so selecting it leaves the stored CurrentSight unchanged.
        switch (currentSight)
        {
            case Sights.SimpleSight:
            {
                PlayerPrefs.SetString("CurrentSight", "SimpleSight");
                PlayerPrefs.Save();
                break;
            }
            case Sights.AdvancedSight:
            {
                PlayerPrefs.SetString("CurrentSight", "AdvancedSight");
                PlayerPrefs.Save();
                break;
            }
            case Sights.ProfessionalSight:
            {
                PlayerPrefs.SetString("CurrentSight", "ProfessionalSight");
                PlayerPrefs.Save();
                break;
            }
            case Sights.MaximumSight:
            {
                PlayerPrefs.SetString("CurrentSight", "MaximumSight");
                PlayerPrefs.Save();
                break;
            }
            default:
            {
                break;
            }
        }
    }

    void OnEnable()
    {
        if(isBought(currentSight))
        {
            // Russian, Ukrainian and Belarusian system languages get the Russian label; every
            // other language gets English.
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
            {
                Price.text = "КУПЛЕНО";
            }
            else
            {
                Price.text = "BOUGHT";
            }

            // This only turns the highlight on; an entry that is no longer current keeps whatever
            // highlight state it had.
            if (currentSight == GetCurrentSight())
            {
                ToggleSprite.enabled = true;
            }

            Toggle.enabled = true;

            // The Buy text is hidden for bought entries; for unbought ones it is left as it is.
            Buy.enabled = false;
        }
        else
        {
            Toggle.enabled = false;

            ToggleSprite.enabled = false;
        }
    }

    /// <summary>
    /// Reads the matching Bought key, where 1 means bought; BaseSight and any other value fall to
    /// default and count as not bought.
    /// </summary>
    bool isBought(Sights sight)
    {
        bool bought = false;

        switch(sight)
        {
            case Sights.SimpleSight:
            {
                if(PlayerPrefs.GetInt("SimpleSightBought",0) == 1)
                {
                    bought = true;
                }
                break;
            }
            case Sights.AdvancedSight:
            {
                if (PlayerPrefs.GetInt("AdvancedSightBought", 0) == 1)
                {
                    bought = true;
                }
                break;
            }
            case Sights.ProfessionalSight:
            {
                if (PlayerPrefs.GetInt("ProfessionalSightBought", 0) == 1)
                {
                    bought = true;
                }
                break;
            }
            case Sights.MaximumSight:
            {
                if (PlayerPrefs.GetInt("MaximumSightBought", 0) == 1)
                {
                    bought = true;
                }
                break;
            }
            default:
            {
                break;
            }
        }

        return bought;
    }
    /// <summary>
    /// Maps the saved CurrentSight string back to the enum, defaulting to BaseSight when the key is
    /// missing or holds an unknown name.
    /// </summary>
    Sights GetCurrentSight()
    {
        string sightsString = PlayerPrefs.GetString("CurrentSight", "BaseSight");

        Sights sight = Sights.BaseSight;

        switch(sightsString)
        {
            case "BaseSight":
            {
                sight = Sights.BaseSight;
                break;
            }
            case "SimpleSight":
            {
                sight = Sights.SimpleSight;
                break;
            }
            case "AdvancedSight":
            {
                sight = Sights.AdvancedSight;
                break;
            }
            case "ProfessionalSight":
            {
                sight = Sights.ProfessionalSight;
                break;
            }
            case "MaximumSight":
            {
                sight = Sights.MaximumSight;
                break;
            }
        }

        return sight;
    }
}
