using UnityEngine;

/// <summary>
/// Slides a blood sprite left and down until it passes End_x and End_y.
/// </summary>
public class BloodMove : MonoBehaviour {

    [SerializeField]
    private float End_x;
    [SerializeField]
    private float End_y;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        if (transform.position.x > End_x)
        {

            // Each axis stops on its own, so the motion ends at whichever limit it reaches first.
            transform.Translate(new Vector3(-6, 0, 0) * Time.deltaTime);
        }
        if (transform.position.y > End_y)
        {

            transform.Translate(new Vector3(0, -3, 0) * Time.deltaTime);
        }
    }
}
