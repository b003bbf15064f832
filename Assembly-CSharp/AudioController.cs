/*
 * Stores music and sound on/off switches as 1 or 0 in player preferences and reads them back,
 * treating a missing key as enabled.
 */
using UnityEngine;

public class AudioController
{
    /// <summary>
    /// Music uses the "Audio" key, which IsAudioEnabled reads; each change is saved at once.
    /// </summary>
    public static void ToggleMusic(bool isEnabled)
    {
        if (isEnabled)
        {
            PlayerPrefs.SetInt("Audio", 1);
            PlayerPrefs.Save();
        } else
        {
            PlayerPrefs.SetInt("Audio", 0);
            PlayerPrefs.Save();
        }
    }

    public static void ToggleSound(bool isEnabled)
    {
        if (isEnabled)
        {
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            PlayerPrefs.Save();
        }
    }

    public static bool IsSoundEnabled()
    {
        return PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    public static bool IsAudioEnabled()
    {
        return PlayerPrefs.GetInt("Audio", 1) == 1;
    }
}
