using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;


public class AsyncSceneLoader : MonoBehaviour
{
    void Start()
    {
        // The scene to open is read by name from the nextLevel preference.
        LoadScene(PlayerPrefs.GetString("nextLevel"));
    }

    public void LoadScene(string sceneIndex)
    {
        StartCoroutine(playScene(sceneIndex));
    }

    IEnumerator LoadAsync(string sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            yield return null;
        }
    }

    IEnumerator playScene(string index)
    {
        // Holds the loading screen two seconds before loading starts.
        yield return new WaitForSeconds(2f);
        StartCoroutine(LoadAsync(index));
    }
}
