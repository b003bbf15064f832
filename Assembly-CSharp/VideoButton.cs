/*
 * Hides the video button's text, button and image until AdsManager reports a loaded video, then
 * shows them; pressing the button plays the video and hides them again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class VideoButton : MonoBehaviour
{

    [SerializeField]
    Text text;
    [SerializeField]
    Button butt;
    [SerializeField]
    Image buttIm;
    void Start()
    {
        text.enabled = false;
        butt.enabled = false;
        buttIm.enabled = false;

       StartCoroutine(waitForVideoLoaded());
    }

    IEnumerator waitForVideoLoaded()
    {
        yield return new WaitUntil(() => AdsManager.current.isVideoLoaded());
        text.enabled = true;
        butt.enabled = true;
        buttIm.enabled = true;
    }
    public void ShowVideo()
    {
        AdsManager.current.ShowVideo();
        // After a video is shown the button stays hidden, because the waiting coroutine is started
        // only in Start.
        text.enabled = false;
        butt.enabled = false;
        buttIm.enabled = false;
    }
}
