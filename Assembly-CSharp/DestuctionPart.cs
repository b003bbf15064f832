/*
 * A hidden head fragment that appears and is thrown along its serialized direction, in its own
 * local frame, when torn off. RestorePart moves it back to its starting local pose and freezes it.
 */
using UnityEngine;

public class DestuctionPart : MonoBehaviour {

    [SerializeField]
    private Rigidbody2D myRigid;
    [SerializeField]
    private SpriteRenderer sr;
    [SerializeField]
    private Vector3 direction;

    private Vector3 basePos;
    private Quaternion baseRot;
    void OnEnable()
    {
        // Each enable hides the piece again; RestorePart does not touch the sprite.
        sr.enabled = false;
    }

    // Use this for initialization
    void Start () {
        basePos = transform.localPosition;
        baseRot = transform.localRotation;
    }
	

    public void TearOff()
    {
        sr.enabled = true;
        myRigid.isKinematic = false;
        myRigid.AddRelativeForce(direction,ForceMode2D.Impulse);
    }

    public void RestorePart()
    {
        myRigid.isKinematic = true;
        myRigid.velocity = Vector2.zero;
        myRigid.angularVelocity = 0f;
        transform.localPosition = basePos;
        transform.localRotation = baseRot;
    }

}
