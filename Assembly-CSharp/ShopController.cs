/*
 * Shows or hides the shop by switching its own GameObject on or off.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
    void Start()
    {
    }

    public void OpenShop()
    {
        gameObject.SetActive(true);
    }

    public void CloseShop()
    {
        gameObject.SetActive(false);
    }
}
