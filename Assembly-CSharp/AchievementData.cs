/*
 * Carries the localized description, icon and bonus that Achievement sends with
 * "OnAchievementReached".
 */
using UnityEngine;

public class AchievementData {

    public string Description;
    public Sprite Icon;
    public float Bonus;

    public AchievementData(string description, Sprite icon, float bonus)
    {
        Description = description;
        Icon = icon;
        Bonus = bonus;
    }
}
