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
        StartCoroutine(CleanUp());
    }
	
	 /// <summary>
	 /// Recycles the object 3 seconds after each enable.
	 /// </summary>
	 IEnumerator CleanUp()
    {
        yield return new WaitForSeconds(3f);

        gameObject.Recycle();
    }
}
