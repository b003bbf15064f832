/*
 * Skins the aiming sight from the player's saved choice: Start reads the stored sight name from
 * PlayerPrefs, maps it to a Sights value, then applies the matching sprite and color.
 */
using UnityEngine;

public class GameSight : MonoBehaviour {
    [SerializeField] private SpriteRenderer Sight;
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private Color[] colors;
    private Sights currentSight;

    void Start() {
        currentSight = GetCurrentSight();
        SwitchSight();
    }

    void SwitchSight() {
        // BaseSight leaves the renderer's inspector sprite and color as they are; the other cases
        // read indexes 0 to 3, so sprites and colors need four entries for MaximumSight to work.
        switch (currentSight)
        {
            case Sights.BaseSight:
                break;
            case Sights.SimpleSight:
                Sight.sprite = sprites[0];
                Sight.color = colors[0];
                break;
            case Sights.AdvancedSight:
                Sight.sprite = sprites[1];
                Sight.color = colors[1];
                break;
            case Sights.ProfessionalSight:
                Sight.sprite = sprites[2];
                Sight.color = colors[2];
                break;
            case Sights.MaximumSight:
                Sight.sprite = sprites[3];
                Sight.color = colors[3];
                break;
        }
    }

    Sights GetCurrentSight() {
        // With no saved key the default is "BaseSight", and any unrecognised string also ends as
        // BaseSight, because sight starts there and no case matches.
        string savedSight = PlayerPrefs.GetString("CurrentSight", "BaseSight");
        Sights sight = Sights.BaseSight;

        switch (savedSight) {
            case "BaseSight":
                sight = Sights.BaseSight;
                break;
            case "SimpleSight":
                sight = Sights.SimpleSight;
                break;
            case "AdvancedSight":
                sight = Sights.AdvancedSight;
                break;
            case "ProfessionalSight":
                sight = Sights.ProfessionalSight;
                break;
            case "MaximumSight":
                sight = Sights.MaximumSight;
                break;
        }
        return sight;

    }

}
