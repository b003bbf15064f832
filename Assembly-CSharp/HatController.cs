/*
 * Activates one randomly chosen hat object each time it is enabled, records the matching HatType,
 * lets LaunchHat tear it off, and deactivates it on disable. The disable flag means no hat.
 */
using UnityEngine;

public class HatController : MonoBehaviour {

    [SerializeField]
    private Hat[] hats;

    private int currentIndex;
    [SerializeField]
    private bool disable;

    private HatType currentHat;

    void OnEnable()
    {
        if (disable)
        {
            currentHat = HatType.None;
            return;
        }
        // The index ranges over 0 to hats.Length - 1. The switch maps 0 to 6 onto HatTypes in
        // array order, so hats must be ordered to match, and a higher index leaves currentHat
        // unchanged.
        currentIndex = Random.Range(0, hats.Length);

        switch (currentIndex)
        {
            case 0:
                currentHat = HatType.Santa;
                break;
            case 1:
                currentHat = HatType.Elph;
                break;
            case 2:
                currentHat = HatType.Hat;
                break;
            case 3:
                currentHat = HatType.Cyllinder;
                break;
            case 4:
                currentHat = HatType.Army;
                break;
            case 5:
                currentHat = HatType.Cop;
                break;
            case 6:
                currentHat = HatType.Swat;
                break;
            default:
                break;

        }

        hats[currentIndex].gameObject.SetActive(true);

    }

    public void LaunchHat()
    {
        if (currentHat == HatType.None)
            return;

        hats[currentIndex].TearOff();
    }

    public HatType GetCurrentHat()
    {
        return currentHat;
    }

    void OnDisable()
    {
        hats[currentIndex].gameObject.SetActive(false);
    }
}
