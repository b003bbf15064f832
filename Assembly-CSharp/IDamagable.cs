/*
 * Lets an object take damage, given the hit position, the caliber and the amount.
 */
using UnityEngine;

public interface IDamagable {
    void Damage(Vector2 hitPos, Caliber myCal, int damage);
}
