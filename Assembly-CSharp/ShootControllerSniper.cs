/*
 * Single-shot sniper firing: Update fires once per TriggerDown after the pause cooldown, TriggerUp
 * re-arms it, and OnPlayerWin releases the trigger. Each shot plays the aim animation and, if
 * sound is enabled, the audio clip. It then casts one tightly jittered ray and deals a fixed 530
 * damage of caliber Cal_7_62x54 to any IDamagable it hits.
 */
using UnityEngine;

public class ShootControllerSniper : MonoBehaviour
{
    [SerializeField] Animation Aim;

    AudioSource audio;

    bool IsPointerDown;

    bool IsPointerUp;

    bool IsShooted = false;

    float pause = 0.1f;

    /// <summary>
    /// Jitter range for the ray origin on x and y, much tighter than the regular controller's 0.2
    /// default.
    /// </summary>
    float spreading = 0.01f;

    Caliber currentCaliber = Caliber.Cal_7_62x54;

    public static ShootControllerSniper current;

    void Awake()
    {
        current = this;
    }

    void OnEnable()
    {
        EventManager.AddListener("OnPlayerWin", OnGameEnd);
    }

    void OnDisable()
    {
        EventManager.RemoveListener("OnPlayerWin", OnGameEnd);
    }

    void Start()
    {
        Aim.clip.legacy = true;

        audio = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (pause > 0)
        {
            pause -= Time.deltaTime;

            return;
        }

        if (IsPointerDown && !IsShooted)
        {
            Shoot();

            IsShooted = true;
        }
    }

    void OnGameEnd()
    {
        TriggerUp();
    }

    public void TriggerDown()
    {
        IsPointerDown = true;

        IsPointerUp = false;
    }
    public void TriggerUp()
    {
        IsPointerDown = false;

        IsPointerUp = true;

        IsShooted = false;

        if (pause < 0)
        {
            pause = 0.15f;
        }
    }

    public void Shoot()
    {
        if(AudioController.IsSoundEnabled())
            audio.Play();

        Aim.Play("AimShoot");

        BulletShoot();
    }

    void BulletShoot()
    {
        Vector2 spread = new Vector3(Aim.transform.position.x + Random.Range(-spreading, spreading), Aim.transform.position.y + Random.Range(-spreading, spreading), -3);

        RaycastHit2D hit = Physics2D.Raycast(spread, Vector3.forward * 5);

        // A miss leaves no bullet hole here; only a collider with an IDamagable takes damage.
        if(hit.collider != null)
        {
            IDamagable objectDamagable = hit.collider.gameObject.GetComponent(typeof(IDamagable)) as IDamagable;

            if (objectDamagable != null)
            {
                objectDamagable.Damage(hit.point, currentCaliber, 530);
            }
        }
    }
}
