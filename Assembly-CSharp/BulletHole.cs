/*
 * Plays its particle system whenever it is enabled, then calls Recycle on its game object eight
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class BulletHole : MonoBehaviour {

    void OnEnable () {
        GetComponent<ParticleSystem>().Play();
        StartCoroutine(recycleSelf());
    }

    IEnumerator recycleSelf() {
        yield return new WaitForSeconds (8);
        gameObject.Recycle();
    }
}
