/*
 * Moves the aiming object inside horizontal bounds taken from the screen and vertical bounds set
 * in the inspector. Drag input adds up in deltaSpeed through SetSpeed. Each Update applies it
 * scaled by frame time, clamps the position, then halves deltaSpeed so the motion eases out after
 * input stops. The horizontal limits are shifted by the gap between the weapon and the crosshair,
 * and this is recomputed at Start and on every weapon change.
 */
using UnityEngine;

public class WeaponMove : MonoBehaviour
{
    [SerializeField]
    float leftBound;
    [SerializeField]
    float rightBound;

    [SerializeField]
    float upBound;
    [SerializeField]
    float downBound;

    float myLeftBound;
    float myRightBound;

    Vector2 deltaSpeed;

    [SerializeField]
    Transform crossTransform;
    [SerializeField]
    Transform weaponTransform;

    Transform myTransform;
        float Offset;
    [SerializeField]
    int divider=1;
    public void SetSpeed(Vector2 delta)
    {
        // With divider 2, a delta of (10, 4) that has already been divided by sensitivity adds (5,
        // 2).
        deltaSpeed += delta / divider;
    }

    private float Speed=1;

    // Start is called before the first frame update
    void Start()
    {
        myTransform = transform;

        Vector3 topRightCorner = Camera.main.ScreenToWorldPoint(
            new Vector3(Screen.width, Screen.height, 0));
        Vector3 bottomLeftCorner = Camera.main.ScreenToWorldPoint(
                  new Vector3(0, 0, 0));
        // Replaces the serialized values with the left and right world edges visible to the main
        // camera.
        leftBound = bottomLeftCorner.x;
        rightBound = topRightCorner.x;
        RecomputeAimBounds(myTransform);
    }

    // Update is called once per frame
    void Update()
    {
        float x = myTransform.position.x;
        float y = myTransform.position.y;
        x += deltaSpeed.x * Speed * Time.deltaTime;
        y += deltaSpeed.y * Speed * Time.deltaTime;

        x = Mathf.Clamp(x, myLeftBound, myRightBound);
        y = Mathf.Clamp(y, downBound, upBound);

        // Z is set to 0 every frame, whatever it was before.
        myTransform.position = new Vector3(x, y, 0);
        deltaSpeed/=2;
    }

    void RecomputeAimBounds(object obj)
    {
        // The event payload is ignored and only the current positions are used: with a gap of 1.5
        // and screen edges at -3 and 3, the limits become -1.5 and 4.5.
        Offset = Mathf.Abs(weaponTransform.position.x - crossTransform.position.x);
        myLeftBound = leftBound + Offset;
        myRightBound = rightBound + Offset;
    }


    private void OnEnable()
    {
        EventManager.AddListener("OnWeaponChanged", RecomputeAimBounds);
    }
    private void OnDisable()
    {
        EventManager.RemoveListener("OnWeaponChanged", RecomputeAimBounds);
    }
}
