/*
 * Models one physical piece of a Bottle. It stores its starting local pose, becomes dynamic and is
 * flung when damaged, reports the hit to its parent Bottle according to its type, and is snapped
 * back by Return.
 */
using UnityEngine;

public class BottlePart : MonoBehaviour, IDamagable {

    private enum BottleTypePart
    {
        Middle,
        Up
    }
    [SerializeField]
    private BottleTypePart currentType;

    private Bottle bottle;
    private Rigidbody2D myRig;


    private Vector3 startPos;
    private Quaternion startRot;
	// Use this for initialization
	void Start () {
        bottle = GetComponentInParent<Bottle>();
        myRig = GetComponent<Rigidbody2D>();

        // Captured once as a local pose, so Return restores the piece relative to the bottle.
        startPos = transform.localPosition;
        startRot = transform.localRotation; 
	}


    public void Return()
    {
        // Kinematic and still again so the piece stays put until the next hit.
        myRig.isKinematic = true;
        myRig.velocity = Vector2.zero;
        myRig.angularVelocity = 0f;

        transform.localPosition = startPos;
        transform.localRotation = startRot;
    }
	

    public void Damage(Vector2 hitPos, Caliber cal, int damage)
    {
       
        myRig.isKinematic = false;


        // Integer Random.Range excludes its max: the x impulse is -4 to 3, y is 3 to 5, and the
        // spin is -120 to 119 degrees per second.
        myRig.AddForce(new Vector2(Random.Range(-4, 4), Random.Range(3, 6)), ForceMode2D.Impulse);
        myRig.angularVelocity = Random.Range(-120, 120);
        switch (currentType)
        {
            case BottleTypePart.Middle:
                bottle.SetMidTorn();
                break;
            case BottleTypePart.Up:
                {
                    bottle.SetUpTorn();
                    break;
                }
        }
      
    }

}
