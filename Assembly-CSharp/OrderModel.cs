/*
 * Fills one order row in the UI: the description text, a toggle object shown only when done, the
 * reward as e.g. "50$", and progress as "2/5".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OrderModel : MonoBehaviour {
    [SerializeField]
    private GameObject Toggle;
    [SerializeField]
    private Text Description;
    [SerializeField]
    private Text Status;
    [SerializeField]
    private Text RewardNum;
    public void Display(String description,int now, int needed, int reward, bool isDone) {
        Description.text = description;
        if (isDone) {
            Toggle.SetActive(true);
        } else {
            Toggle.SetActive(false);
        }
        RewardNum.text = String.Empty + reward + "$";
        Status.text = String.Empty + now + "/" + needed;
    }
}
