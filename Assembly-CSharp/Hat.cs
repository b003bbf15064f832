/*
 * Lets a hat fly off and later snap back: Start records the local pose, TearOff makes the body
 * dynamic with a local impulse of (1, 3), and RestorePart undoes both.
 */
using UnityEngine;

public class Hat : MonoBehaviour {
    [SerializeField] private Rigidbody2D myRigid;
    private Vector3 basePos;
    private Quaternion baseRot;

	// Use this for initialization
	void Start () {
        basePos = transform.localPosition;
        baseRot = transform.localRotation;
	}
	
	public void TearOff () {
        myRigid.isKinematic = false;
        myRigid.AddRelativeForce(new Vector2(1f, 3f), ForceMode2D.Impulse);
	}

    public void RestorePart() {
        myRigid.isKinematic = true;
        myRigid.velocity = Vector2.zero;
        myRigid.angularVelocity = 0f;
        transform.localPosition = basePos;
        transform.localRotation = baseRot;
    }

    /// <summary>
    /// Restoring on disable puts the hat back in place when the object is enabled again.
    /// </summary>
    void OnDisable() {
        RestorePart();
    }
}
