/*
 * Plays the soundtrack that matches the scene-load events raised by SceneDeterminator: the menu,
 * game or sniper clip on the AudioSource, or it stops music when AudioController reports audio
 * disabled. The first instance is stored as instance and kept across scene loads through
 * DontDestroyOnLoad; a later one removes this component from itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundtrackManager : MonoBehaviour
{
    [SerializeField] AudioClip GameSoundtrack;

    [SerializeField] AudioClip GameSniperSoundtrack;

    [SerializeField] AudioClip MenuSoundtrack;

    AudioSource music;

    public static SoundtrackManager instance;

    void OnEnable()
    {
        EventManager.AddListener("OnMenuLoaded", OnMenuLoaded);
        EventManager.AddListener("OnGameLoaded", OnGameLoaded);
        EventManager.AddListener("OnGameSniperLoaded", OnGameSniperLoaded);
    }
    void OnDisable()
    {
        EventManager.RemoveListener("OnMenuLoaded", OnMenuLoaded);
        EventManager.RemoveListener("OnGameLoaded", OnGameLoaded);
        EventManager.RemoveListener("OnGameSniperLoaded", OnGameSniperLoaded);
    }

    void Awake()
    {
        music = GetComponent<AudioSource>();

        if(instance == null)
        {
            instance = this;

            DontDestroyOnLoad(instance);
        }

        if(this != instance)
        {
            Destroy(this);
        }
    }

    void OnGameLoaded()
    {
        // The music setting is checked on every scene load, so a change made in Settings takes
        // effect from the next scene.
        if (!AudioController.IsAudioEnabled())
        {
            music.Stop();

            return;
        }
        else
        {
            music.clip = GameSoundtrack;

            music.Play();
        }
    }

    void OnGameSniperLoaded()
    {
        if (!AudioController.IsAudioEnabled())
        {
            music.Stop();

            return;
        }
        else
        {
            music.clip = GameSniperSoundtrack;

            music.Play();
        }
    }

    void OnMenuLoaded()
    {
        music.Stop();

        if (!AudioController.IsAudioEnabled())
        {
            music.Stop();

            return;
        }
        else
        {
            music.clip = MenuSoundtrack;

            music.Play();
        }
    }
}
