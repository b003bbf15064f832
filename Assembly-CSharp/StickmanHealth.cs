/*
 * Tracks one stickman's hit points and turns it into a ragdoll when it dies. Each time the object
 * is enabled, health, animator and state are reset so that a reused stickman starts alive.
 * StickmanPart sends hits in through ReduceHealth, SetDead and ExplodeHead. Death runs only once
 * per life: it raises kill events, stops the animator and makes every listed part's rigidbody
 * dynamic. StickmanMove reads currentState to stop walking, and it calls Recycle before handing
 * the object back.
 */
using UnityEngine;

public class StickmanHealth : MonoBehaviour
{
    [SerializeField]
    private bool SendObject;
    private Animator animator;
    [SerializeField]
    private StickmanPart Head;
    [SerializeField]
    private StickmanPart Body;
    [SerializeField]
    private StickmanPart L_Shoulder;
    [SerializeField]
    private StickmanPart R_Shoulder;
    [SerializeField]
    private StickmanPart L_Hand;
    [SerializeField]
    private StickmanPart R_Hand;
    [SerializeField]
    private StickmanPart L_Hip;
    [SerializeField]
    private StickmanPart R_Hip;
    [SerializeField]
    private StickmanPart L_Leg;
    [SerializeField]
    private StickmanPart R_Leg;
    [SerializeField]
    private HatController MyHat;
    [SerializeField]
    private HeadDestuctor myHead;
    /// <summary>
    /// Health is reset to 100 in OnEnable on every reuse, not only at first creation.
    /// </summary>
    private int Health = 100;
    [HideInInspector]
    public StickmanState currentState;

    private void Start()
    {
    }

    private void OnEnable()
    {
        Health = 100;
        // Death disables the animator, so it must be switched back on here or a reused stickman
        // would stay limp.
        animator = GetComponentInChildren<Animator>();
        animator.enabled = true;
        currentState = StickmanState.Alive;
    }

    /// <summary>
    /// Explodes the head and launches the hat. This does not kill by itself; the caller applies the
    /// scaled head damage separately.
    /// </summary>
    public void ExplodeHead(Caliber myCal)
    {
        myHead.ExplodeHead(myCal);
        MyHat.LaunchHat();
        EventManager.Invoke("OnHeadExploded");
    }

    public void ReduceHealth(int damage, Caliber cal)
    {
        Health -= damage;
        // The check is strictly below zero: 100 damage leaves Health at 0 and only plays Injure,
        // while 101 gives -1 and kills.
        if (Health < 0)
        {
            Death(cal);
        }
        else
        {
            animator.SetTrigger("Injure");
        }
    }

    public void SetDead(Caliber cal)
    {
        Death(cal);
    }

    private void Death(Caliber cal)
    {
        // TearOff and ReduceHealth can both reach Death for the same stickman, so this guard keeps
        // kill events and ragdoll setup to one run per life.
        if (currentState == StickmanState.Dead)
        {
            return;
        }
        CheckEvents(cal);
        // The animator is stopped before parts go dynamic so it no longer drives their transforms
        // and physics can take over.
        animator.enabled = false;
        currentState = StickmanState.Dead;
        Head.SetDynamic();
        Body.SetDynamic();
        L_Hand.SetDynamic();
        L_Hip.SetDynamic();
        L_Leg.SetDynamic();
        L_Shoulder.SetDynamic();
        R_Hand.SetDynamic();
        R_Hip.SetDynamic();
        R_Leg.SetDynamic();
        R_Shoulder.SetDynamic();
    }

    /// <summary>
    /// Only the head pieces are restored here; each part resets its own pose when disabled.
    /// </summary>
    public void Recycle()
    {
        myHead.RestoreParts();
    }

    public HatController GetHat()
    {
        return MyHat;
    }

    private void CheckEvents(Caliber cal)
    {
        // GetCurrentHat is compared with each hat type in turn, so any hat type without a branch
        // raises no hat event.
        if (MyHat.GetCurrentHat() == HatType.Santa)
        {
            EventManager.Invoke("OnSantaKilled");
        }
        if (MyHat.GetCurrentHat() == HatType.Elph)
        {
            EventManager.Invoke("OnElphKilled");
        }
        if (MyHat.GetCurrentHat() == HatType.Army)
        {
            EventManager.Invoke("OnArmyKilled");
        }
        if (MyHat.GetCurrentHat() == HatType.Cop)
        {
            EventManager.Invoke("OnCopKilled");
        }
        if (MyHat.GetCurrentHat() == HatType.Swat)
        {
            EventManager.Invoke("OnSwatKilled");
        }
        // Only these five calibers have kill events; any other caliber gets just the generic
        // OnStickmanKilled below.
        if (cal == Caliber.Cal_12)
        {
            EventManager.Invoke("OnStickmanKillWithShotgun");
        }
        if (cal == Caliber.Cal_50)
        {
            EventManager.Invoke("OnStickmanKillWithDesertEagle");
        }
        if (cal == Caliber.Cal_7_62x54)
        {
            EventManager.Invoke("OnStickmanKillWithSVD");
        }
        if (cal == Caliber.Cal_7_62x39)
        {
            EventManager.Invoke("OnStickmanKillWithAK");
        }
        if (cal == Caliber.Cal_50BMG)
        {
            EventManager.Invoke("OnStickmanKillWithBarretM82");
        }
        EventManager.Invoke("OnStickmanKilled");
        // When SendObject is set, a second invocation carries this GameObject, for listeners that
        // need to know which stickman died.
        if (SendObject)
        {
            EventManager.Invoke("OnStickmanKilled", gameObject);
        }
    }
}
