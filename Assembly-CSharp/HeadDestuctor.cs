/*
 * Shatters a head sprite into DestuctionPart pieces. ExplodeHead hides the intact sprite, plays
 * blood unless disabled and tears off every part. RestoreParts puts the pieces back, and the
 * intact sprite reappears on the next enable.
 */
using UnityEngine;

public class HeadDestuctor : MonoBehaviour {

    [SerializeField]
    private SpriteRenderer mySpr;

    [SerializeField]
    private ParticleSystem Blood;

    [SerializeField]
    private DestuctionPart[] headParts;

    [SerializeField]
    private bool disableBlood;

    void OnEnable()
    {
        mySpr.enabled = true;
    }


    public void ExplodeHead(Caliber caliber)
    {
        // Each listed caliber triggers the same launch; any other Caliber value does nothing.
        switch (caliber)
        {
            case Caliber.Cal_12:
                {
                    LaunchParts();
                    break;
                }
            case Caliber.Cal_50:
                {
                    LaunchParts();
                    break;
                }
            case Caliber.Cal_7_62x54:
                {
                    LaunchParts();
                    break;
                }
            case Caliber.Cal_50BMG:
                {
                    LaunchParts();
                    break;
                }
        }
    }

    private void LaunchParts()
    {
        if (!disableBlood)
        {
            Blood.Play();

        }

        // Hiding the whole sprite leaves only the torn pieces visible.
        mySpr.enabled = false;
       

        for (int i = 0; i < headParts.Length; i++)
        {
            headParts[i].TearOff();
        }
    }

    public void RestoreParts()
    {
        for (int i = 0; i < headParts.Length; i++)
        {
            headParts[i].RestorePart();
        }
    }
}
