/*
 * Shows a completion banner. On each OnOrderDone event it puts the passed description into the
 * text field and fires the Animator's Play trigger.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class OrderGameManager : MonoBehaviour {
    [SerializeField]
    private Text Description;
    private Animator anim;


    private void OnEnable() {
        anim = GetComponent<Animator>();
        EventManager.AddListener("OnOrderDone", OnEventDone);
    }

    private void OnEventDone(object obj) {
        // The cast needs a string payload, which is what the order classes send.
        Description.text = (String)obj;
        PlayAnimation();
    }

    private void PlayAnimation() {
        anim.SetTrigger("Play");
    }

    private void OnDisable() {
        EventManager.RemoveListener("OnOrderDone", OnEventDone);
    }
}
