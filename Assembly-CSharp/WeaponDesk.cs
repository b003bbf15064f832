using UnityEngine;

/// <summary>
/// Shows each weapon model only if its matching weapon data is bought.
/// </summary>
public class WeaponDesk : MonoBehaviour {

    [SerializeField]
    private GameObject[] Weapons;
    private WeaponData[] weapons_data;

	void Start () {
        
        weapons_data = WeaponManager.GetWeapons();

        ShowWeapons();
    }

    private void ShowWeapons()
    {
        // Weapons must be ordered like WeaponName, as the data array is, and have at least as many
        // entries.
        for (int i = 0; i < weapons_data.Length; i++)
        {
            if (weapons_data[i].IsBought())
            {
                Weapons[i].SetActive(true);
            }
            else
            {
                Weapons[i].SetActive(false);
            }
        }
    }
}
