using UnityEngine;

/// <summary>
/// Passes any hit on this joint to its part, which is torn off whatever the damage.
/// </summary>
public class StickmanJoint : MonoBehaviour, IDamagable
{
    [SerializeField]
    private StickmanPart myPart;

    public void Damage(Vector2 hitPoint, Caliber myCal, int damage)
    {
        myPart.TearOff(hitPoint, myCal);
    }
}
