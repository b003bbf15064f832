/*
 * Plays the current weapon's shot through the AudioSource on this object, and swaps the clip
 * whenever "OnWeaponChanged" delivers new WeaponData.
 */
using UnityEngine;

public class WeaponSoundController : MonoBehaviour
{
    AudioSource source;
    public static WeaponSoundController current;
    bool IsAudio;
    private void Awake()
    {
        current = this;
        source = GetComponent<AudioSource>();
        // The sound setting is read once in Awake, so toggling it later has no effect on this
        // instance.
        IsAudio = AudioController.IsSoundEnabled();
    }

    public void PlayWeaponSound()
    {
        if (!IsAudio)
        {
            return;
        }

        source.Play();
    }
    void OnWeaponChanged(object data)
    {
        // The payload must be a WeaponData; any other type makes the cast throw.
        WeaponData weaponData = (WeaponData)data;
        source.clip = weaponData.GetShootSound();
    }

    private void OnEnable()
    {
        EventManager.AddListener("OnWeaponChanged", OnWeaponChanged);
    }
    private void OnDisable()
    {
        EventManager.RemoveListener("OnWeaponChanged", OnWeaponChanged);
    }
}
