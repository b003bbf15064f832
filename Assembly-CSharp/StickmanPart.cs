/*
 * Handles hits on one segment of the stickman. Damage passes damage (multiplied by 30 for the
 * head) to the owning StickmanHealth. It also awards points and headshot events on the part's
 * first hit. TearOff frees the segment from its hinge, hands it to physics, kills the owner and
 * throws the segment with a random impulse. The local pose is saved on enable and restored on
 * disable, so a reused stickman puts itself back together. disablePoints suppresses points, the
 * blood fountain and the splatter.
 */
using UnityEngine;

public class StickmanPart : MonoBehaviour, IDamagable
{
    [SerializeField]
    private bool disablePoints;
    [SerializeField]
    private StickmanParts currentPart;
    [SerializeField]
    private StickmanHealth controller;
    [SerializeField]
    private HingeJoint2D hinge;
    [SerializeField]
    private ParticleSystem BloodFountain;
    private Vector3 startPos;
    private Quaternion startRot;
    [SerializeField]
    private Rigidbody2D myRig;
    [SerializeField]
    private GameObject BloodSplatter;
    [SerializeField]
    private GameObject blood;
    [SerializeField]
    private StickmanSpriteBlood spriteHoleBlood;
    /// <summary>
    /// Marks whether this part has been hit during the current life. Points, ExplodeHead and
    /// headshot events are given only while it is false.
    /// </summary>
    private bool IsDamageReceived;

    private void OnEnable()
    {
        startPos = transform.localPosition;
        startRot = transform.localRotation;
        if (hinge != null)
        {
            hinge.enabled = true;
        }
        // Parts stay kinematic while alive so the animation drives them; SetDynamic hands them to
        // physics on death or tear-off.
        myRig.isKinematic = true;
        IsDamageReceived = false;
    }

    private void OnDisable()
    {
        transform.localPosition = startPos;
        transform.localRotation = startRot;
    }

    public void SetDynamic()
    {
        myRig.isKinematic = false;
    }

    /// <summary>
    /// Detaches the part and kills the whole stickman. Points for the first hit still apply, but
    /// ExplodeHead is not called on this path.
    /// </summary>
    public void TearOff(Vector2 hitPoint, Caliber cal)
    {
        SetDynamic();
        if (hinge != null)
        {
            hinge.enabled = false;
        }
        spriteHoleBlood.ApplyDamage(hitPoint);
        switch (currentPart)
        {
            // Points per first hit: Body gives 2, Head gives 5 and Limb gives 1.
            case StickmanParts.Body:
                if (!IsDamageReceived && !disablePoints)
                {
                    GameController.current.AddPoints(2);
                }
                break;
            case StickmanParts.Head:
                if (!IsDamageReceived)
                {
                    if (!disablePoints)
                    {
                        GameController.current.AddPoints(5);
                    }
                    CheckEvents(cal);
                }
                break;
            case StickmanParts.Limb:
                if (!IsDamageReceived && !disablePoints)
                {
                    GameController.current.AddPoints(1);
                }
                break;
        }
        // Set after the switch so the switch above still sees whether this was the first hit.
        IsDamageReceived = true;
        if (BloodFountain != null && !disablePoints)
        {
            BloodFountain.Play();
        }
        if (!disablePoints)
        {
            // The splatter takes its x from this part, but its y and rotation from the prefab's
            // own transform, and z is 0.
            BloodSplatter.Spawn(new Vector3(transform.position.x, BloodSplatter.transform.position.y, 0f), BloodSplatter.transform.rotation);
        }
        // Repeated tear-offs are harmless here because Death ignores a stickman that is already
        // dead.
        controller.SetDead(cal);
        // The int overloads exclude their maximum, so the impulse is x in -5..4 and y in 2..9,
        // which always pushes upward.
        myRig.AddForce(new Vector2(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(2, 10)), ForceMode2D.Impulse);
    }

    public void Damage(Vector2 hitPoint, Caliber myCal, int damage)
    {
        spriteHoleBlood.ApplyDamage(hitPoint);
        blood.Spawn(transform.position);
        switch (currentPart)
        {
            case StickmanParts.Body:
                controller.ReduceHealth(damage, myCal);
                if (!IsDamageReceived && !disablePoints)
                {
                    GameController.current.AddPoints(2);
                }
                break;
            case StickmanParts.Head:
                // A head hit is multiplied by 30: damage 4 becomes 120, which takes 100 health to
                // -20 and kills. Damage 3 becomes 90, leaving 10 health.
                controller.ReduceHealth(damage * 30, myCal);
                if (!IsDamageReceived)
                {
                    // The head explodes only on the part's first hit in each life.
                    controller.ExplodeHead(myCal);
                    CheckEvents(myCal);
                    if (!disablePoints)
                    {
                        GameController.current.AddPoints(5);
                    }
                }
                break;
            case StickmanParts.Limb:
                controller.ReduceHealth(damage, myCal);
                if (!IsDamageReceived && !disablePoints)
                {
                    GameController.current.AddPoints(1);
                }
                break;
        }
        IsDamageReceived = true;
    }

    private void CheckEvents(Caliber myCal)
    {
        if (currentPart == StickmanParts.Head)
        {
            EventManager.Invoke("OnStickmanHeadshot");
            if (myCal == Caliber.Cal_12)
            {
                EventManager.Invoke("OnStickmanHeadshotWithShotgun");
            }
            // Only Cal_50 and Cal_9x19 are joined by else-if; the other checks are independent.
            // Each caliber matches at most one branch, and calibers without a branch get only
            // OnStickmanHeadshot.
            if (myCal == Caliber.Cal_50)
            {
                EventManager.Invoke("OnStickmanHeadshotWithDesertEagle");
            }
            else if (myCal == Caliber.Cal_9x19)
            {
                EventManager.Invoke("OnStickmanHeadshotWithPistol");
            }
            if (myCal == Caliber.Cal_7_62x54)
            {
                EventManager.Invoke("OnStickmanHeadshotWithSVD");
            }
            if (myCal == Caliber.Cal_7_62x39)
            {
                EventManager.Invoke("OnStickmanHeadshotWithAK");
            }
        }
    }
}
