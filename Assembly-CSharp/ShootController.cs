/*
 * Fires the hitscan weapon in the regular game mode. TriggerDown and TriggerUp set pointer flags,
 * Update turns them into shots once the pause cooldown is over, and OnWeaponChanged loads fire
 * rate, damage, pause, spread and caliber from the event's WeaponData. Each shot plays the weapon
 * sound, the muzzle flash and both animations, then casts one ray (five for a shotgun) from the
 * aim point with random jitter. A hit on an IDamagable deals damage; anything else gets a bullet
 * hole.
 */
using UnityEngine;

public class ShootController : MonoBehaviour 
{
    
    [SerializeField] Animation Aim;

    Animation Weapon;

    [SerializeField] GameObject BulletHole;

    bool IsPointerDown;

    bool IsPointerUp;

    bool IsAutomatic = false;

    bool IsShotgun = false;

    /// <summary>
    /// Set after a semi-automatic shot, so a held trigger fires only once until TriggerUp clears
    /// it.
    /// </summary>
    bool IsShooted = false;

    float pause = 0.1f;

    /// <summary>
    /// Seconds between automatic shots, equal to 1 / fireRate; a fireRate of 10 gives 0.1 s.
    /// </summary>
    float period;

    /// <summary>
    /// Time left until the next automatic shot; because it starts at 0, the first shot fires on the
    /// frame the trigger goes down.
    /// </summary>
    float tempPeriod = 0;

    float spreading = 0.2f;

    float fireRate = 10;

    int damage = 0;

    Caliber currentCaliber;

    public static ShootController current;

    void Awake()
    {
        current = this;
    }
    void OnWeaponChanged(object data)
    {
        WeaponData weaponData = (WeaponData)data;

        IsAutomatic = weaponData.IsAutomatic();

        IsShotgun = weaponData.IsShotgun();

        fireRate = weaponData.GetFireRate();
        period = (1 / fireRate);

        damage = weaponData.GetDamage();

        pause = weaponData.GetPause();

        spreading = weaponData.GetSpreadingRange();

        currentCaliber = weaponData.GetCaliber();
    }

    void OnEnable()
    {
        EventManager.AddListener("OnPlayerWin",OnGameEnd);

        EventManager.AddListener("OnWeaponChanged", OnWeaponChanged);
    }

    void OnDisable()
    {
        EventManager.RemoveListener("OnPlayerWin", OnGameEnd);

        EventManager.RemoveListener("OnWeaponChanged", OnWeaponChanged);
    }
 
    void Start()
    {
        Weapon = GetComponent<Animation>();

        Weapon.clip.legacy = true;
        Aim.clip.legacy = true;

        period = (1 / fireRate);
    }

    void Update()
    {
        if(pause > 0)
        {
            pause -= Time.deltaTime;

            return;
        }

        // Automatic fire: when the countdown runs out it is reset to period and a shot fires. With
        // period 0.1 s, a held trigger fires about every 0.1 s, checked once per frame.
        if(IsPointerDown && IsAutomatic)
        {
            if(tempPeriod > 0)
            {
                tempPeriod -= Time.deltaTime;
            }
            else
            {
                tempPeriod = period;

                Shoot();
            }
        }

        if(IsPointerDown && !IsAutomatic && !IsShooted)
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

        // After release, a 0.15 s cooldown is set only if the previous pause has already run below
        // zero, so a pause still counting down is not extended.
        if(pause < 0)
        {
            pause = 0.15f;
        }
    }

    public void Shoot()
    {
        WeaponSoundController.current.PlayWeaponSound();

        Muzzle.current.PlayMuzzle();

        Aim.Play("AimShoot");
        Weapon.Play("WeaponShoot");

        if (IsShotgun)
        {
            ShotgunShoot();
        }
        else
        {
            BulletShoot();
        }
    }
    void ShotgunShoot()
    {
        for (int i = 0; i < 5; i++)
        {
            Vector2 spread = new Vector3(Aim.transform.position.x + Random.Range(-spreading, spreading), Aim.transform.position.y + Random.Range(-spreading, spreading), -3);

            RaycastHit2D hit = Physics2D.Raycast(spread, Vector3.forward * 5);

            IDamagable objectDamagable = hit.collider.gameObject.GetComponent(typeof(IDamagable)) as IDamagable;

            if (objectDamagable != null)
            {
                objectDamagable.Damage(hit.point, currentCaliber, damage);
            }
            else
            {
                BulletHole.Spawn(hit.point);
            }
        }
    }

    void BulletShoot()
    {
        Vector2 spread = new Vector3(Aim.transform.position.x + Random.Range(-spreading, spreading), Aim.transform.position.y + Random.Range(-spreading, spreading), -3);

        RaycastHit2D hit = Physics2D.Raycast(spread, Vector3.forward * 5);

        IDamagable objectDamagable = hit.collider.gameObject.GetComponent(typeof(IDamagable)) as IDamagable;

        if(objectDamagable != null)
        {
            objectDamagable.Damage(hit.point, currentCaliber, damage);
        }
        else
        {
            BulletHole.Spawn(hit.point);
        }
    }
}
