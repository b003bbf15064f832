/*
 * Opens and closes the super-order panel, filling SuperOrderModel on each opening from the order
 * SuperOrderController cached at Start.
 */
using UnityEngine;

public class SuperOrderView : MonoBehaviour {

    [SerializeField]
    private GameObject GUI;

    [SerializeField]
    private SuperOrderModel model;
    public void OpenGUI()
    {
        GUI.SetActive(true);
        //display
        DisplayOrder(SuperOrderController.instance.GetActiveSuperOrder());
    }

    public void CloseGUI()
    {
        GUI.SetActive(false);
    }

    private void DisplayOrder(ISuperOrder activeOrder)
    {
        // With no active order, the panel keeps whatever it showed before.
        if(activeOrder!=null) { 
        model.Display(activeOrder.GetDescription(),activeOrder.GetIcon(), activeOrder.GetCurrentNum(), activeOrder.GetNeededNum(), activeOrder.GetReward(),activeOrder.isReceived(),activeOrder.GetRewardDescription(),activeOrder.GetTitle(),activeOrder.GetRewardIcon());
        }
    }
}
