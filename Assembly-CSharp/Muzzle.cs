/*
 * Shows a brief muzzle flash at the weapon's barrel. It moves to the muzzle position carried by
 * each OnWeaponChanged event, and PlayMuzzle alternates between two flash sprites, each shown for
 * 0.05 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Muzzle : MonoBehaviour {
    [SerializeField] private Sprite[] muzzles;
    private int currentMuzzle;
    private SpriteRenderer sr;
    public static Muzzle current;

    void Awake() {
        current = this;
    }

    void OnWeaponChanged(object data) {
        // The event payload must be a WeaponData; any other type makes this cast throw.
        WeaponData weaponData = (WeaponData)data;
        transform.localPosition = weaponData.GetMuzzlePosition();
    }

    void OnEnable() {
        EventManager.AddListener("OnWeaponChanged", OnWeaponChanged);
    }
    void OnDisable() {
        EventManager.RemoveListener("OnWeaponChanged", OnWeaponChanged);
    }
    // Use this for initialization
    void Start () {
        sr = GetComponent<SpriteRenderer>();
    }
	
    public void PlayMuzzle() {
        // currentMuzzle toggles between 0 and 1, so consecutive shots alternate between sprites 0
        // and 1 of muzzles.
        switch (currentMuzzle) {
            case 0: sr.sprite = muzzles[0];
                sr.enabled = true;
                currentMuzzle = 1;
                StartCoroutine(stopPlaying());
                break;
            case 1: sr.sprite = muzzles[1];
                sr.enabled = true;
                currentMuzzle = 0;
                StartCoroutine(stopPlaying());
                break;
        }
    }

    private IEnumerator stopPlaying() {
        yield return new WaitForSeconds(0.05f);
        sr.enabled = false;
    }
}
