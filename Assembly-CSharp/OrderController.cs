/*
 * Once per calendar day, this clears every order and marks three distinct, randomly chosen ones
 * Active. It then keeps the orders that are not Inactive, and other code reads them through
 * GetActiveOrders. The last reset date is kept in three PlayerPrefs integer keys. Start compares
 * that date with the current date; on a new day it resets the orders before saving today's date,
 * so a reset happens at most once per day. Awake publishes the component through the static
 * instance.
 */
using System;
using UnityEngine;


/// <summary>
/// Keeps the daily set of three orders: picks a new set when the saved date is a day or more old,
/// then collects the ones marked Active or Done.
/// </summary>
public class OrderController : MonoBehaviour {
    [SerializeField]
    private OrderData[] allOrders;

    private OrderData[] activeOrders;

    public static OrderController instance;

    private void Awake() {
        instance = this;
    }

    void Start()
    {
        // The reset must run before GetActive so that the collected array holds the new picks.
        if (IsNewDay())
        {
            ResetOrders();
            SetYesterday(DateTime.Now);
        }
        activeOrders = GetActive();
    }

    private bool IsNewDay() {
        // The saved date has no time part, so Days counts whole days since its midnight. If it was
        // saved on the 15th and it is now the 16th at 00:30, Days is 1 and a reset runs; if it is
        // still the 15th, Days is 0.
        if(DateTime.Now.Subtract(Yesterday()).Days  >= 1) {
            return true;
        }
        return false;
    }

    private DateTime Yesterday() {
        // The fallback values apply when the keys were never written. They give a past date, so
        // the first run resets.
        int year = PlayerPrefs.GetInt("year1", 2016);
        int month = PlayerPrefs.GetInt("month1", 11);
        int day = PlayerPrefs.GetInt("day1", 15);
        return new DateTime(year, month, day);
    }

    private void SetYesterday(DateTime today) {
        PlayerPrefs.SetInt("year1", today.Year);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("month1", today.Month);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("day1", today.Day);
        PlayerPrefs.Save();
    }


    private OrderData[] GetActive() {
        // Fixed at three slots; more than three picked orders in the saved state would overflow
        // it, and fewer leave null entries.
        OrderData[] activeOrders = new OrderData[3];
        int index = 0;
        for (int i = 0; i < allOrders.Length; i++) {
            if (allOrders[i].GetState() != OrderState.Inactive) {
                Debug.Log(allOrders[i].GetState());
                activeOrders[index] = allOrders[i];
                index += 1;
            }
        }
        return activeOrders;
    }

    private void ResetOrders() {
        for (int i = 0; i < allOrders.Length; i++) {
            allOrders[i].SetInactive();
        }
        Debug.Log(" Set INactive");
        int[] newActivePositions = GetNewActivePositions();
        Debug.Log("new positions " + newActivePositions[0] + " " + newActivePositions[1] + " " + newActivePositions[2]);
        foreach (int i in newActivePositions) {
            allOrders[i].SetActive();
        }
    }

    private int[] GetNewActivePositions() {
        // Needs at least three orders so that three distinct indices exist. Each later pick is
        // drawn again until it differs from the earlier ones.
        int first = UnityEngine.Random.Range(0, allOrders.Length);
        int second = UnityEngine.Random.Range(0, allOrders.Length);
        while (second == first) {
            second = UnityEngine.Random.Range(0, allOrders.Length);
        }
        int third = UnityEngine.Random.Range(0, allOrders.Length);
        while (third == first || third == second) {
            third = UnityEngine.Random.Range(0, allOrders.Length);
        }
        return new int[] { first, second, third };
    }

    public OrderData[] GetActiveOrders() {
        return activeOrders;
    }
}
