/*
 * Zooms an orthographic camera in on a target. Awake stores the instance in the static current.
 * The CloseCam coroutine sets goToTarget; Update then moves the camera toward Target and shrinks
 * its size until closeTo is set, which lets CloseCam go on to call onClosed.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    [SerializeField] private Transform Target;
    private Camera cam;
    private bool closeTo = false;
    private bool goToTarget = false;
    public static CameraZoom current;
    private void Awake()
    {
        current = this;
    }
    private void Start()
    {
        cam = GetComponent<Camera>();
    }
    public System.Collections.IEnumerator CloseCam(System.Action onClosed)
    {
        goToTarget = true;
        yield return new WaitUntil(() => closeTo);
        onClosed();

    }
    void Update()
    {
        if (goToTarget)
        {
            float speed = 400 * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, Target.position, speed);
            // Size drops 6 units per second, so going from 5 to 1.5 takes about 0.58 s. closeTo
            // depends only on size, not on having reached Target.
            if (cam.orthographicSize > 1.5f)
                cam.orthographicSize -= 6 * Time.deltaTime;
            else
            {
                closeTo = true;
            }
        }
    }
}
