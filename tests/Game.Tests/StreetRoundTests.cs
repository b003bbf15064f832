/*
 * Tests a street round: the countdown and win screen, spawning and pooling of stickmen, trigger
 * modes per weapon, weapon switching and hand movement, kill events and per-part scoring. Each
 * test builds its scene with Engine.Build from the Gun, Rig and Prefab helpers, then advances time
 * with Step or Run and inspects the resulting objects. Fire moves the aim, presses the trigger for
 * one step and releases it. Child indexes the children of a stickman's first child; the tests
 * treat 0 as the head, 1 as the body, 8 as a leg and 10–16 as the hat slots.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class StreetRoundTests : EngineTest
{
    [Fact]
    public void CountdownReachingZeroOpensTheWinScreenAndPays()
    {
        Text time = null, score = null, money = null, bonus = null;
        GameObject gui = null;
        Engine.Build(() =>
        {
            Add<MoneyManager>("Money");
            Add<GameController>("Game", "time", time = Label("Time"), "points", Label("Points"));
            WinCanvasController win = Add<WinCanvasController>("Win", "GUI", gui = Panel("WinGUI"), "MidMenu", Panel("Mid", true),
                "Score_Text", score = Label("Score"), "Money_Text", money = Label("Money"), "Bonus_Text", bonus = Label("Bonus"),
                "text", new GameObject("Name").AddComponent<InputField>());
            win.gameObject.AddComponent<Bonus>();
            win.gameObject.AddComponent<BaseBonus>();
        });
        // Set before the first step so the bonus component can read it when the scene starts.
        PlayerPrefs.SetFloat("BaseBonus", 50f);
        Engine.Step();
        // With 95 points the test expects "+9$" from the score, "+4$" from the bonus and 13 money
        // in total.
        GameController.current.AddPoints(95);

        // At 59 seconds the round must still be running; 4 more seconds carry it past the end of
        // the countdown.
        Engine.Run(59f);
        Assert.False(gui.activeSelf);
        Engine.Run(4f);

        Assert.Equal("0", time.text);
        Assert.True(gui.activeSelf);
        Assert.Equal("95", score.text);
        Assert.Equal("+9$", money.text);
        Assert.Equal("+4$", bonus.text);
        Assert.Equal(13, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void StreetStickmenSpawnWalkDieOnAHeadshotAndComeBackFromThePool()
    {
        Text time = null, points = null;
        Animation aim = null;
        Engine.Build(() =>
        {
            Add<GameController>("Game", "time", time = Label("Time"), "points", points = Label("Points"));
            aim = Rig(Gun(WeaponName.BerettaM92, Caliber.Cal_9x19), Gun(WeaponName.DesertEagle, Caliber.Cal_50));
            // The spawn sits at x = 4; after 1.9 seconds the walker is expected between x = 0 and
            // 0.5 with its rig mirrored (scale x = -1).
            Add<SpawnPoint>("Spawn", "stickmans", new[] { Prefab() }).transform.position = new Vector3(4f, 0f, 0f);
        });
        Engine.Step();
        StickmanMove walker = Object.FindObjectOfType<StickmanMove>();
        GameObject man = walker.gameObject;
        StickmanHealth health = man.GetComponent<StickmanHealth>();
        Engine.Run(1.9f);
        Assert.Single(Object.FindObjectsOfType<StickmanMove>());
        Assert.InRange(man.transform.position.x, 0f, 0.5f);
        Assert.Equal(-1f, man.transform.GetChild(0).localScale.x);

        // A headshot must kill, add 5 points and leave the timer at "60".
        Fire(aim, Child<StickmanPart>(man, 0).transform.position);
        Assert.Equal(StickmanState.Dead, health.currentState);
        Assert.Equal("5", points.text);
        Assert.Equal("60", time.text);
        // Death is expected to hide the head sprite, release part 17 and the leg (8) from
        // kinematic, show part 18, throw the hat at (1, 3), write the hole into the head's
        // property block and spawn one blood splash.
        Assert.False(man.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        Assert.False(Child<Rigidbody2D>(man, 17).isKinematic);
        Assert.True(Child<SpriteRenderer>(man, 18).enabled);
        Rigidbody2D hat = Hat(man).GetComponent<Rigidbody2D>();
        Assert.False(hat.isKinematic);
        Assert.Equal(new Vector2(1f, 3f), hat.velocity);
        Assert.False(Child<Rigidbody2D>(man, 8).isKinematic);
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        Child<SpriteRenderer>(man, 0).GetPropertyBlock(block);
        Assert.Equal(0f, block.GetVector("PositionHole1").x);
        Assert.Equal(2, block.GetInt("CurrentHole"));
        Assert.Single(Object.FindObjectsOfType<BloodSplash>());

        // 2.2 seconds later a second stickman has spawned; one more second deactivates the dead
        // one and removes the splash.
        Engine.Run(2.2f);
        Assert.Equal(2, Object.FindObjectsOfType<StickmanMove>().Length);
        Engine.Run(1f);
        Assert.False(man.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<BloodSplash>());
        // A shot off the stickmen at (0, -6) lands on the background and leaves one bullet hole,
        // which is gone after 8 seconds.
        Fire(aim, new Vector3(0f, -6f, 0f));
        Assert.Single(Object.FindObjectsOfType<BulletHole>());
        Engine.Run(8f);
        Assert.Empty(Object.FindObjectsOfType<BulletHole>());

        // The same object comes back from the pool fully reset: alive, Health 100, sprites shown,
        // parts kinematic and velocities zeroed.
        Assert.True(man.activeSelf);
        Assert.Equal(StickmanState.Alive, health.currentState);
        Assert.Equal(100, Field(health, "Health"));
        Assert.True(man.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        Assert.True(Child<Rigidbody2D>(man, 17).isKinematic);
        Assert.True(Child<Rigidbody2D>(man, 8).isKinematic);
        Assert.True(hat.isKinematic);
        Assert.Equal((Vector2.zero, Vector2.zero), (Child<Rigidbody2D>(man, 17).velocity, hat.velocity));
        Fire(aim, Child<StickmanPart>(man, 0).transform.position);
        // A second headshot scores again (5 → 10), so scoring resets with each life.
        Assert.Equal("10", points.text);
    }

    [Fact]
    public void TriggerRepeatsAutomaticFireFiresOncePerPressAndShotgunFiresFivePellets()
    {
        Animation aim = null;
        Engine.Build(() => aim = Rig(Gun(WeaponName.BerettaM92, Caliber.Cal_9x19), Gun(WeaponName.AK, Caliber.Cal_7_62x39, "isAutomatic", true),
            Gun(WeaponName.Shotgun, Caliber.Cal_12, "isShotgun", true), Gun(WeaponName.MP5, Caliber.Cal_9x19, "isAutomatic", true, "FireRate", 20)));
        // Gun order is Beretta, AK, Shotgun, MP5; the switch steps below are counted from the
        // weapon selected after this run.
        Engine.Run(0.2f);
        ShootController gun = ShootController.current;
        AudioSource sound = WeaponSoundController.current.GetComponent<AudioSource>();
        gun.TriggerDown();
        Engine.Run(1f);
        // A held trigger at FireRate 10 is expected to repeat 8–11 times in one second; the range
        // allows for frame timing.
        Assert.InRange(sound.playCount, 8, 11);
        // A win must stop the firing that is still held.
        EventManager.Invoke("OnPlayerWin");
        int shots = sound.playCount;
        Engine.Run(0.5f);
        Assert.Equal(shots, sound.playCount);

        // After switching, a held trigger must fire only once during a whole second.
        WeaponManager.instance.PreviousWeapon();
        Engine.Run(0.2f);
        gun.TriggerDown();
        Engine.Run(1f);
        Assert.Equal(shots + 1, sound.playCount);
        gun.TriggerUp();
        // A new press fires nothing on the same step; the count rises by one only after 0.2
        // seconds and the release.
        gun.TriggerDown();
        Engine.Step();
        Assert.Equal(shots + 1, sound.playCount);
        Engine.Run(0.2f);
        gun.TriggerUp();
        Assert.Equal(shots + 2, sound.playCount);

        // Two steps forward land on the shotgun.
        WeaponManager.instance.NextWeapon();
        WeaponManager.instance.NextWeapon();
        Engine.Run(0.2f);
        int holes = Object.FindObjectsOfType<BulletHole>().Length;
        gun.TriggerDown();
        Engine.Step();
        Assert.Equal(shots + 3, sound.playCount);
        // One press gives one sound, five bullet holes, one aim animation per shot so far, and
        // plays "WeaponShoot" on the gun.
        Assert.Equal(holes + 5, Object.FindObjectsOfType<BulletHole>().Length);
        Assert.Equal(shots + 3, aim.played.Count);
        Assert.Equal("WeaponShoot", gun.GetComponent<Animation>().played[shots + 2]);

        gun.TriggerUp();
        WeaponManager.instance.NextWeapon();
        Engine.Run(0.2f);
        shots = sound.playCount;
        gun.TriggerDown();
        // The MP5 at FireRate 20, run with a 0.005 s step, is expected to fire 16–21 times in one
        // second.
        Engine.Run(1f, 0.005f);
        Assert.InRange(sound.playCount - shots, 16, 21);
    }

    [Fact]
    public void WeaponSwitchSkipsUnboughtWeaponsOutsideTrainingAndTheWeaponFollows()
    {
        WeaponData[] guns = null;
        Transform hands = null;
        System.Action scene = () =>
        {
            Add<Camera>("Camera");
            guns = new WeaponData[4];
            WeaponName[] names = { WeaponName.BerettaM92, WeaponName.AK, WeaponName.Shotgun, WeaponName.SVD };
            for (int i = 0; i < 4; i++)
            {
                // Only the first two guns are marked bought. The cross moves -0.5 in x per index
                // and the muzzle +1 in x per index.
                guns[i] = Gun(names[i], Caliber.Cal_9x19, "isBought", i < 2, "WeaponModel", new Sprite(), "BlackIcon", new Sprite(),
                    "ShootSound", new AudioClip(), "CrossPosition", new Vector3(-0.5f * i, 1f, 0f), "MuzzlePosition", new Vector3(i, 0.5f, 0f));
            }
            Rig(guns);
            hands = new GameObject("Hands").transform;
            GameObject cross = Panel("Cross", true);
            WeaponViewController view = Add<WeaponViewController>("View", "Cross", cross, "weapon_icon", Label("Icon").gameObject.AddComponent<Image>());
            view.gameObject.AddComponent<SpriteRenderer>();
            view.transform.SetParent(hands);
            cross.transform.SetParent(view.transform);
            With(hands.gameObject.AddComponent<WeaponMove>(), "upBound", 1f, "downBound", -2f, "crossTransform", cross.transform,
                "weaponTransform", view.transform);
        };
        // The SVD becomes available through this PlayerPrefs flag even though its data says it is
        // not bought.
        PlayerPrefs.SetInt("SVDBought", 1);
        Engine.Build(scene);
        Engine.Step();
        Assert.Same(guns[1], WeaponManager.instance.GetCurrentWeapon());
        // From the AK, the shotgun is skipped because it is unbought, which lands on the SVD.
        WeaponManager.instance.NextWeapon();
        WeaponData svd = WeaponManager.instance.GetCurrentWeapon();
        Assert.Same(guns[3], svd);
        Assert.Same(svd.GetShootSound(), WeaponSoundController.current.GetComponent<AudioSource>().clip);
        Assert.Same(svd.GetWeaponModel(), Object.FindObjectOfType<WeaponViewController>().GetComponent<SpriteRenderer>().sprite);
        Assert.Same(svd.GetBlackIcon(), Object.FindObjectOfType<Image>().sprite);
        // The SVD's cross offset is -0.5 × 3 = -1.5 and its muzzle offset is (3, 0.5).
        Assert.Equal(new Vector3(-1.5f, 1f, 0f), Object.FindObjectOfType<WeaponViewController>().transform.GetChild(0).localPosition);
        Assert.Equal(new Vector3(3f, 0.5f, 0f), Muzzle.current.transform.localPosition);
        // A huge speed drives the hands to their limits in one step: x is clamped on both sides
        // around +1.5, and y to upBound 1 and downBound -2.
        hands.GetComponent<WeaponMove>().SetSpeed(new Vector2(1000f, 1000f));
        Engine.Step();
        Assert.Equal(new Vector3(2.8125f + 1.5f, 1f, 0f), hands.position);
        hands.GetComponent<WeaponMove>().SetSpeed(new Vector2(-1000f, -1000f));
        Engine.Step();
        Assert.Equal(new Vector3(-2.8125f + 1.5f, -2f, 0f), hands.position);
        // Forward from the last gun wraps to guns[0]. Going back wraps from 0 to the SVD, then
        // skips the shotgun to reach guns[1].
        WeaponManager.instance.NextWeapon();
        Assert.Same(guns[0], WeaponManager.instance.GetCurrentWeapon());
        WeaponManager.instance.PreviousWeapon();
        WeaponManager.instance.PreviousWeapon();
        Assert.Same(guns[1], WeaponManager.instance.GetCurrentWeapon());

        // In the Training scene unbought weapons are not skipped, so forward from the AK reaches
        // the shotgun.
        Engine.RegisterScene("Training", scene);
        Engine.LoadScene("Training");
        Engine.Step();
        WeaponManager.instance.NextWeapon();
        Assert.Same(guns[2], WeaponManager.instance.GetCurrentWeapon());
    }

    [Fact]
    public void KillEventsFollowTheCaliberAndTheHatOncePerLife()
    {
        GameObject[] men = new GameObject[4];
        Engine.Build(() =>
        {
            Add<GameController>("Game", "time", Label("Time"), "points", Label("Points"));
            for (int i = 0; i < men.Length; i++)
            {
                men[i] = Scenes.Stickman("Man" + i, false);
            }
        });
        List<string> heard = Record("OnSantaKilled", "OnElphKilled", "OnArmyKilled", "OnCopKilled", "OnSwatKilled", "OnStickmanKilled",
            "OnStickmanKillWithShotgun", "OnStickmanKillWithBarretM82", "OnStickmanKillWithAK", "OnStickmanKillWithDesertEagle",
            "OnStickmanHeadshot", "OnStickmanHeadshotWithShotgun");
        // Indexed by the hat each man wears; hats 0 and 1 raise no event of their own.
        string[] hatEvents = { null, null, "OnElphKilled", "OnSantaKilled", "OnCopKilled", "OnArmyKilled", "OnSwatKilled" };
        Caliber[] calibers = { Caliber.Cal_12, Caliber.Cal_50BMG, Caliber.Cal_7_62x39, Caliber.Cal_5_56x45 };
        // Cal_5_56x45 has no caliber-specific event, hence the null.
        string[] caliberEvents = { "OnStickmanKillWithShotgun", "OnStickmanKillWithBarretM82", "OnStickmanKillWithAK", null };
        for (int i = 0; i < men.Length; i++)
        {
            heard.Clear();
            // Man 0 is hit in the head first, so only he is expected to raise the headshot events.
            // All three hits of 101 must still raise each event only once.
            Child<StickmanPart>(men[i], i == 0 ? 0 : 1).Damage(Vector2.zero, calibers[i], 101);
            Child<StickmanPart>(men[i], 1).Damage(Vector2.zero, calibers[i], 101);
            Child<StickmanPart>(men[i], 4).Damage(Vector2.zero, calibers[i], 101);
            List<string> expected = new List<string> { hatEvents[(int)men[i].GetComponent<StickmanHealth>().GetHat().GetCurrentHat()],
                caliberEvents[i], "OnStickmanKilled" };
            if (i == 0)
            {
                expected.AddRange(new[] { "OnStickmanHeadshot", "OnStickmanHeadshotWithShotgun" });
            }
            // Compared sorted and without nulls, so the order in which events fire does not
            // matter.
            Assert.Equal(expected.Where(e => e != null).OrderBy(e => e), heard.OrderBy(e => e));
        }
    }

    [Fact]
    public void HealthMustFallBelowZeroAndEachPartScoresOncePerLife()
    {
        Text points = null;
        GameObject man = null;
        Engine.Build(() =>
        {
            Add<GameController>("Game", "time", Label("Time"), "points", points = Label("Points"));
            man = Scenes.Stickman("Man", false);
        });
        Engine.Step();
        List<string> heard = Record("OnStickmanHeadshot", "OnStickmanHeadshotWithPistol", "OnStickmanKilled");
        StickmanHealth health = man.GetComponent<StickmanHealth>();
        StickmanPart head = Child<StickmanPart>(man, 0), body = Child<StickmanPart>(man, 1), leg = Child<StickmanPart>(man, 8);
        // 3 on the head and 10 on the body leave the stickman alive; the body hit triggers the
        // "Injure" animation.
        head.Damage(Vector2.zero, Caliber.Cal_9x19, 3);
        Assert.Equal(StickmanState.Alive, health.currentState);
        Assert.True(man.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        body.Damage(Vector2.zero, Caliber.Cal_9x19, 10);
        Assert.Equal(StickmanState.Alive, health.currentState);
        Assert.Equal("Injure", man.GetComponentInChildren<Animator>().triggers.Last());
        // One more point of damage kills him, by the test's name only once health falls below
        // zero.
        body.Damage(Vector2.zero, Caliber.Cal_9x19, 1);
        Assert.Equal(StickmanState.Dead, health.currentState);
        head.Damage(Vector2.zero, Caliber.Cal_9x19, 3);
        // Hitting the head a second time adds nothing, so the head scores once per life; the test
        // expects 7 points at this point.
        Assert.Equal("7", points.text);

        // A joint hit of zero damage still scores the leg once (+1), disables its hinge, throws it
        // upward and drops a splatter at the leg's x on the floor (y = 0).
        Add<StickmanJoint>("Joint", "myPart", leg).Damage(Vector2.zero, Caliber.Cal_9x19, 0);
        Assert.Equal("8", points.text);
        Assert.False(leg.GetComponent<HingeJoint2D>().enabled);
        Assert.InRange(leg.GetComponent<Rigidbody2D>().velocity.y, 2f, 9f);
        BloodSplatterFloor splatter = Object.FindObjectOfType<BloodSplatterFloor>();
        Assert.Equal(new Vector3(leg.transform.position.x, 0f, 0f), splatter.transform.position);
        // Each event is heard exactly once and in this order, despite the repeated head hits.
        Assert.Equal(new[] { "OnStickmanHeadshot", "OnStickmanHeadshotWithPistol", "OnStickmanKilled" }, heard);
        // The splatter must last at least 9.9 seconds and be gone by 10.1.
        Engine.Run(9.9f);
        Assert.True(splatter.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(splatter.gameObject.activeSelf);
    }

    private static WeaponData Gun(WeaponName name, Caliber caliber, params object[] fields)
    {
        // Defaults shared by every test gun; anything passed in fields then overrides them through
        // With.
        WeaponData gun = Add<WeaponData>(name.ToString(), "myName", name, "myCaliber", caliber, "FireRate", 10,
            "pauseBetweenClick", 0.11f, "Damage", 4, "isBought", true);
        return With(gun, fields);
    }

    private static Animation Rig(params WeaponData[] guns)
    {
        // The aim's Animation records played clips, which the trigger test counts as one per shot.
        Animation aim = Add<Animation>("Aim", "clip", new AnimationClip());
        // The bullet hole is pooled, which the tests rely on to see holes disappear again.
        GameObject hole = Scenes.Pooled<BulletHole>("BulletHole");
        hole.AddComponent<ParticleSystem>();
        With(Add<Animation>("Gun", "clip", new AnimationClip()).gameObject.AddComponent<ShootController>(), "Aim", aim, "BulletHole", hole);
        Add<AudioSource>("Sound").gameObject.AddComponent<WeaponSoundController>();
        With(Add<SpriteRenderer>("Muzzle").gameObject.AddComponent<Muzzle>(), "muzzles", new[] { new Sprite(), new Sprite() });
        // A 100 × 100 collider pushed back to z = 10, so shots that miss a stickman still hit
        // something and leave a hole.
        Add<Collider2D>("Background", "size", new Vector2(100f, 100f)).transform.position = new Vector3(0f, 0f, 10f);
        Add<WeaponManager>("Weapons", "Weapons", guns);
        return aim;
    }

    private static GameObject Prefab()
    {
        GameObject prefab = Scenes.Stickman("Stickman", false);
        // Kept inactive so it works only as a template for the spawn point.
        prefab.SetActive(false);
        return prefab;
    }

    private static void Fire(Animation aim, Vector3 at)
    {
        aim.transform.position = at;
        ShootController.current.TriggerDown();
        // One step between press and release so that exactly one shot is processed.
        Engine.Step();
        ShootController.current.TriggerUp();
    }

    private static T Child<T>(GameObject man, int index)
    {
        // Index into the rig, the stickman's first child, not the root object.
        return man.transform.GetChild(0).GetChild(index).GetComponent<T>();
    }

    private static Hat Hat(GameObject man)
    {
        // The hat slots are children 10–16; the first active one is the worn hat, and null means
        // none is active.
        for (int i = 10; i < 17; i++)
        {
            if (Child<Hat>(man, i).gameObject.activeSelf)
            {
                return Child<Hat>(man, i);
            }
        }
        return null;
    }

    private static List<string> Record(params string[] names)
    {
        List<string> heard = new List<string>();
        foreach (string name in names)
        {
            // Each foreach iteration has its own name variable, so every listener records the
            // event it was registered for.
            EventManager.AddListener(name, () => heard.Add(name));
        }
        return heard;
    }

    private static object Field(object target, string name)
    {
        // Reads a private instance field by name; an unknown name throws a NullReferenceException
        // here.
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
