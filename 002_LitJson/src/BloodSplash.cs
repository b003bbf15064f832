using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the blood particle each time the pooled object is enabled.
/// </summary>
public class BloodSplash : MonoBehaviour {

    [SerializeField]
    private ParticleSystem blood;
    void OnEnable() {
        blood.Play();
    }
	
	 /// <summary>
	 /// Recycles the object after 3 seconds once started.
	 /// </summary>
	 IEnumerator CleanUp()
    {
        yield return new WaitForSeconds(3f);

        gameObject.Recycle();
    }
}
