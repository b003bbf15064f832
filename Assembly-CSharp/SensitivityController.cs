/*
 * Stores the aim sensitivity in PlayerPrefs under Sensivity and saves it at once; a read returns 2
 * when the key is unset.
 */
using UnityEngine;

public class SensitivityController : MonoBehaviour
{
    public static void SetSensivity(int sens)
    {
        PlayerPrefs.SetInt("Sensivity", sens);
        PlayerPrefs.Save();
    }

    public static int GetSensivity()
    {
        return PlayerPrefs.GetInt("Sensivity", 2);
    }
}
