/*
 * Holds one weapon's inspector-set stats, sprites, shot sound and aim offsets, which the manager
 * and views read through getters. It also decides whether the player owns the weapon.
 */
using UnityEngine;

public class WeaponData : MonoBehaviour
{
    [SerializeField]
    WeaponName myName;
    [SerializeField]
    Caliber myCaliber;
    [SerializeField]
    int FireRate;
    [SerializeField]
    float pauseBetweenClick;
    [SerializeField]
    bool isShotgun;
    [SerializeField]
    bool isAutomatic;
    [SerializeField]
    bool isBought;
    [SerializeField]
    float Spreading;
    [SerializeField]
    int Damage;
    [SerializeField]
    Sprite WeaponModel;
    [SerializeField]
    Sprite BlackIcon;
    [SerializeField]
    AudioClip ShootSound;
    /// <summary>
    /// Local position that WeaponViewController moves the crosshair to when this weapon is
    /// selected.
    /// </summary>
    [SerializeField]
    Vector3 CrossPosition;
    [SerializeField]
    Vector3 MuzzlePosition;

    public Caliber GetCaliber()
    {
        return myCaliber;    
    }
    public Vector3 GetMuzzlePosition()
    {
        return MuzzlePosition;    
    }
    public Vector3 GetCrossPosition()
    {
        return CrossPosition;    
    }
    /// <summary>
    /// A true isBought flag marks the weapon as owned from the start. Otherwise the key is the enum
    /// name plus "Bought"; for example, WeaponName.AK gives "AKBought". Only a stored value of 1
    /// counts as owned.
    /// </summary>
    public bool IsBought()
    {
        if (!isBought)
        {
            if (PlayerPrefs.GetInt(myName + "Bought" , 0) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    return true;
    }
    public AudioClip GetShootSound()
    {
        return ShootSound;
    }

    public Sprite GetWeaponModel()
    {
        return WeaponModel;
    }

    public Sprite GetBlackIcon()
    {
        return BlackIcon;
    }    

    public WeaponName GetWeaponName()
    {
        return myName;  
    }

    public int GetFireRate() 
    {
        return FireRate;
    }

    public float GetPause()
    {
        return pauseBetweenClick;
    }

    public bool IsShotgun()
    {
        return isShotgun;
    }

    public bool IsAutomatic()
    {
        return isAutomatic;
    }

    public float GetSpreadingRange()
    {
        return Spreading;
    }

    public int GetDamage()
    {
        return Damage;
    }
}
