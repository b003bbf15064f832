/*
 * Walks a living stickman sideways with one of several locomotion animations and mirrors its
 * sprite to face the direction of travel. OnEnable resets the one-shot flag, picks the move type
 * and sets the facing. Update polls StickmanHealth.currentState; once the stickman is no longer
 * alive, it starts a single three-second coroutine that recycles the object. GoLeft and GoRight
 * can change direction at any time.
 */
using System;
using System.Collections;
using UnityEngine;

public class StickmanMove : MonoBehaviour, IRecyclable
{
    [SerializeField]
    private MoveType currentMoveType;

    [SerializeField]
    private float Speed;

    private Transform myTransform;

    /// <summary>
    /// This is the per-second translation along local x that Update applies while the stickman is
    /// alive.
    /// </summary>
    private Vector3 SpeedVec;

    [SerializeField]
    private GameObject Stickman;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private StickmanHealth healthController;

    /// <summary>
    /// Makes sure the death coroutine starts only once per life; OnEnable clears it for reuse.
    /// </summary>
    private bool launch;

    private void OnEnable()
    {
        myTransform = transform;
        launch = false;
        ChooseClass();
        // Turn reads Speed, not SpeedVec. In the All case SpeedVec gets a fixed positive 4 or 5,
        // while the facing still follows the sign of the serialized Speed.
        Turn();
    }

    private void Start()
    {
    }

    private void SetSpeed(float speed)
    {
        SpeedVec = new Vector3(speed, 0f, 0f);
    }

    private void ChooseClass()
    {
        switch (currentMoveType)
        {
            case MoveType.All:
                // The int overload of Random.Range excludes its maximum, so this yields 0 to 4 and
                // covers each of the five cases.
                switch (UnityEngine.Random.Range(0, 5))
                {
                    case 0:
                        animator.SetTrigger("Mast");
                        SetSpeed(4f);
                        break;
                    case 1:
                        animator.SetTrigger("Fuck");
                        SetSpeed(4f);
                        break;
                    case 2:
                        animator.SetTrigger("Dog");
                        SetSpeed(5f);
                        break;
                    case 3:
                        animator.SetTrigger("Wheel");
                        SetSpeed(5f);
                        break;
                    case 4:
                        animator.SetTrigger("Hand");
                        SetSpeed(4f);
                        break;
                }
                break;
            case MoveType.Dog:
                animator.SetTrigger("Dog");
                // Fixed move types use the serialized Speed, so its sign chooses the walking
                // direction.
                SetSpeed(Speed);
                break;
            case MoveType.Fucker:
                animator.SetTrigger("Fuck");
                SetSpeed(Speed);
                break;
            case MoveType.Masturbator:
                animator.SetTrigger("Mast");
                SetSpeed(Speed);
                break;
            case MoveType.OnHands:
                animator.SetTrigger("Hand");
                SetSpeed(Speed);
                break;
            case MoveType.Wheel:
                animator.SetTrigger("Wheel");
                SetSpeed(Speed);
                break;
        }
    }

    private void Update()
    {
        if (healthController.currentState == StickmanState.Alive)
        {
            // Multiplying by deltaTime makes the speed units per second, so a speed of 5 moves 5
            // units each second, independent of frame rate.
            myTransform.Translate(SpeedVec * Time.deltaTime);
        }
        else if (!launch)
        {
            launch = true;
            StartCoroutine(launchDeath());
        }
    }

    private void Turn()
    {
        // The child Stickman visual is mirrored on x for negative speed; a speed of 0 counts as
        // facing right.
        if (Speed < 0f)
        {
            Stickman.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            Stickman.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public void GoLeft()
    {
        // Forces a negative magnitude (Speed 5 or -5 becomes -5) and rebuilds SpeedVec from Speed,
        // which replaces any fixed speed chosen by the All case.
        Speed = -Mathf.Abs(Speed);
        SpeedVec = new Vector3(Speed, 0f, 0f);
        Turn();
    }

    public void GoRight()
    {
        Speed = Mathf.Abs(Speed);
        SpeedVec = new Vector3(Speed, 0f, 0f);
        Turn();
    }

    private IEnumerator launchDeath()
    {
        // The delay leaves the ragdoll on screen for three seconds before it is reused.
        yield return new WaitForSeconds(3f);
        RecycleObject();
    }

    /// <summary>
    /// The animator is reset and the head is restored before the object is passed to the pool's
    /// Recycle.
    /// </summary>
    public void RecycleObject()
    {
        animator.SetTrigger("Back");
        healthController.Recycle();
        gameObject.Recycle();
    }
}
