/*
 * Sets the blur's interpolation to 0.5 on each "OnDrag" event, then lowers it by twice the frame
 * time each frame, so it fades out over about a quarter second.
 */
using UnityEngine;

public class BlurController : MonoBehaviour
{
    private SuperBlur.SuperBlur blur;

    void Start()
    {
        blur = GetComponent<SuperBlur.SuperBlur>();
    }


    private void OnEnable()
    {
        EventManager.AddListener("OnDrag", OnMoved);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("OnDrag", OnMoved);
    }

    private void OnMoved()
    {
        blur.interpolation = 0.5f;
    }

    void Update () {
		if(blur.interpolation > 0)
            blur.interpolation -= Time.deltaTime * 2;
    }


}
