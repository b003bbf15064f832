/*
 * Loads the scene whose name is saved under "nextLevel" after a two-second delay, then polls the
 * asynchronous load every frame until it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;


public class AsyncSceneLoader : MonoBehaviour
{
    void Start()
    {
        LoadScene(PlayerPrefs.GetString("nextLevel"));
    }

    public void LoadScene(string sceneName)
    {
        StartCoroutine(playScene(sceneName));
    }

    IEnumerator LoadAsync(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        while (!operation.isDone)
        {
            yield return null;
        }
    }

    IEnumerator playScene(string sceneName)
    {
        yield return new WaitForSeconds(2f);
        // The load runs as its own coroutine, so this one ends right after starting it.
        StartCoroutine(LoadAsync(sceneName));
    }
}
