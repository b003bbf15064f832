/*
 * Calls Recycle on its game object ten seconds after each time it is enabled.
 */
using UnityEngine;
using System.Collections;

public class BloodSplatterFloor : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        StartCoroutine(CleanUp());
	}
	
	 IEnumerator CleanUp()
    {
        yield return new WaitForSeconds(10f);

        gameObject.Recycle();
    }
}
