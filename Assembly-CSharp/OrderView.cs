using UnityEngine;

/// <summary>
/// Opens the daily orders panel and shows each of the controller's active orders on its own model.
/// </summary>
public class OrderView : MonoBehaviour {

    [SerializeField]
    private GameObject GUI;

    [SerializeField]
    private OrderModel[] models;

    public void OpenGUI()
    {
        GUI.SetActive(true);
        DisplayOrders(OrderController.instance.GetActiveOrders());
    }

    public void CloseGUI()
    {
        GUI.SetActive(false);
    }

    private void DisplayOrders(OrderData[] activeOrders)
    {
        // An empty slot is passed over, so its model keeps earlier content.
        for (int i = 0; i < activeOrders.Length; i++)
        {
            if (activeOrders[i] != null)
            {
                models[i].Display(activeOrders[i].GetDescription(), activeOrders[i].GetCurrentNum(), activeOrders[i].GetNeededNum(), activeOrders[i].GetReward(), activeOrders[i].isReceived());
            }
        }
    }
}
