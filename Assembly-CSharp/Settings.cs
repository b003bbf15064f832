/*
 * Settings panel whose sliders mirror stored values: OnEnable loads sensitivity and the music and
 * sound flags into the sliders, and each Change method writes one slider back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    [SerializeField] GameObject GUI;

    [SerializeField] Slider sliderSens;
    [SerializeField] Slider sliderSound;
    [SerializeField] Slider sliderMusic;

    public void OpenGUI()
    {
        GUI.SetActive(true);
    }
    public void CloseGUI()
    {
        GUI.SetActive(false);
    }

    void OnEnable()
    {
        sliderSens.value = SensitivityController.GetSensivity();

        sliderMusic.value = AudioController.IsAudioEnabled() ? 1 : 0;

        sliderSound.value = AudioController.IsSoundEnabled() ? 1 : 0;
    }

    public void ChangeSound()
    {
        int sound = (int)sliderSound.value;

        // The slider value is truncated to int, so only exactly 1 counts as on; 0.9 becomes 0 and
        // turns sound off.
        bool isSound = sound == 1;

        AudioController.ToggleSound(isSound);
    }
    public void ChangeMusic()
    {
        int music = (int)sliderMusic.value;

        bool isMusic = music == 1;

        AudioController.ToggleMusic(isMusic);
    }
    public void ChangeSensivity()
    {
        int sens = (int)sliderSens.value;

        SensitivityController.SetSensivity(sens);
    }
}
