/*
 * Eleven weapon identifiers, from AK (0) to AssaultShotgun (10).
 */
using UnityEngine;

public enum WeaponName {
    AK, BerettaM92, Shotgun, G37, Saiga12K, SVD, DesertEagle, BarretM82, Mini14, MP5, AssaultShotgun
}
