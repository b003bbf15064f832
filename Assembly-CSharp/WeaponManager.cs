/*
 * Owns the selected weapon and cycles through the serialized Weapons array. Each change is
 * announced with an "OnWeaponChanged" event whose payload is the selected WeaponData, which the
 * move, sound and view components listen for. Outside the Training scene, cycling skips weapons
 * the player does not own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WeaponManager : MonoBehaviour
{
    private WeaponData currentWeapon;
    [SerializeField]
    private WeaponData[] Weapons;
    public static WeaponManager instance;
    /// <summary>
    /// Starts at 1 to match the weapon that Start selects; index 0 is reached only by cycling.
    /// </summary>
    int currentWeaponIndex = 1;

    bool IsTraining = false;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        currentWeapon =  Weapons[1];
        if (SceneManager.GetActiveScene().name.Equals("Training")){
            IsTraining = true;
        }
        // Listeners subscribe in their OnEnable, so this first announcement gives them the
        // starting weapon's sprite, sound and aim bounds.
        EventManager.Invoke("OnWeaponChanged",GetCurrentWeapon());
    }

    public WeaponData[] GetWeaponList()
    {
        return Weapons;
    }

    public static WeaponData[] GetWeapons()
    {
        WeaponData[] arr = FindObjectsOfType<WeaponData>();
        // Found in no set order, so sorted by WeaponName for callers that pair by index.
        System.Array.Sort(arr, (a, b) => a.GetWeaponName().CompareTo(b.GetWeaponName()));
        return arr;
    }

    public WeaponData GetCurrentWeapon()
    {
        return currentWeapon;
    }

    public void PreviousWeapon()
    {
        // Wraps around: with four weapons, stepping back from index 0 gives index 3.
        if (currentWeaponIndex > 0)
        {
            currentWeaponIndex--;
        }
        else
        {
            currentWeaponIndex = Weapons.Length - 1;
        }
        if (!IsTraining)
        {
            // An unowned weapon triggers another step in the same direction before the selection
            // is stored.
            if (!Weapons[currentWeaponIndex].IsBought())
            {
                PreviousWeapon();
            }
        }
        currentWeapon = Weapons[currentWeaponIndex];
        EventManager.Invoke("OnWeaponChanged",GetCurrentWeapon());
    }

    public void NextWeapon()
    {
        if (currentWeaponIndex < Weapons.Length-1)
        {
            currentWeaponIndex++;
        }
        else
        {
            currentWeaponIndex = 0;
        }
        if (!IsTraining)
        {
            if (!Weapons[currentWeaponIndex].IsBought())
            {
                NextWeapon();
            }
        }
        currentWeapon = Weapons[currentWeaponIndex];
        EventManager.Invoke("OnWeaponChanged",GetCurrentWeapon());
    }
}
