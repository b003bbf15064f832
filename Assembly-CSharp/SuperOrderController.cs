/*
 * Picks the day's super order. Awake registers the singleton and collects every active ISuperOrder
 * component. Start, when at least a day has passed since the saved date, deactivates all orders,
 * activates a random eligible one and saves today's date, then caches the first Active order for
 * SuperOrderView.
 */
using UnityEngine;
using System.Linq;
using System;

public class SuperOrderController : MonoBehaviour {

    private ISuperOrder[] allSuperOrders;
    private ISuperOrder activeSuperOrder;
    public static SuperOrderController instance;

    void Awake()
    {
        instance = this;

        allSuperOrders = FindObjectsOfType<MonoBehaviour>().OfType<ISuperOrder>().ToArray();
    }

    void Start () {
        if (IsNewDay())
        {
            ResetOrders();
            SetYesterday(DateTime.Now);
        }

        activeSuperOrder = GetActive();


    }

    private bool IsNewDay()
    {
        // TimeSpan.Days counts whole days from the saved midnight, so 00:30 on the next day gives
        // 1; a clock set back gives a negative value.
        if (DateTime.Now.Subtract(Yesterday()).Days >= 1)
            return true;
        else
            return false;
    }

    private DateTime Yesterday()
    {
        // Fixed defaults apply when no date has been saved yet.
        int year = PlayerPrefs.GetInt("year", 2016);
        int month = PlayerPrefs.GetInt("month", 11);
        int day = PlayerPrefs.GetInt("day", 15);

        return new DateTime(year, month, day);
    }

    private void SetYesterday(DateTime today)
    {
        // Only the calendar date is stored, so Yesterday returns midnight of that day.
        int year = today.Year;
        int month = today.Month;
        int day = today.Day;

        PlayerPrefs.SetInt("year",year);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("month",month);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("day",day);
        PlayerPrefs.Save();
    }

    private ISuperOrder GetActive()
    {
        for (int i = 0; i < allSuperOrders.Length; i++)
        {
            if (allSuperOrders[i].GetState() == SuperOrderState.Active)
                return allSuperOrders[i];
        }

        return null;
    }

    private void ResetOrders()
    {
        for (int i = 0; i < allSuperOrders.Length; i++)
        {
            allSuperOrders[i].SetInactive();
        }
        // Orders are cleared first, so only the chosen one ends Active.
        allSuperOrders[chooseNextSuperTask()].SetActive();
    }

    private int chooseNextSuperTask()
    {
        int randomNum = UnityEngine.Random.Range(0, allSuperOrders.Length);

        // Rerolls only when the pick is non-repeatable and still Done after SetInactive.
        if (allSuperOrders[randomNum].IsRepeatable())
            return randomNum;
        else if (allSuperOrders[randomNum].GetState() == SuperOrderState.Done)
            return chooseNextSuperTask();

        return randomNum;
    }

    public ISuperOrder GetActiveSuperOrder()
    {
        return activeSuperOrder;
    }
}
