/*
 * Holds a bonus percentage that starts at zero and changes only through AddBonus.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
    private float bonusPercent;
    public float GetBonus()
    {
        return bonusPercent;
    }

    public void AddBonus(float bonusAddition)
    {
        bonusPercent += bonusAddition;
    }
}
