/*
 * These tests play the sniper and mass-kill modes, the shop, achievements and win analytics
 * against the stub engine. A scenario is either the registered GameSniper scene or a hand-built
 * set of components. Simulated time is advanced before results are read back. Results come from
 * Text labels found by name, from active objects, from PlayerPrefs and from MoneyManager. The
 * language comes from an environment variable, so it must be set before the objects that read it
 * are built or re-enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;
using Object = UnityEngine.Object;

public class ModesAndShopTests : EngineTest
{
    private static readonly Color Red = new Color(1f, 0f, 0f);

    /// <summary>
    /// Reads the text of the Text component on the object with this name.
    /// </summary>
    private static string Txt(string name)
    {
        return Program.Find<Text>(name).text;
    }

    /// <summary>
    /// Counts as shown only if an object search finds it. As in Unity, FindObjectsOfType skips
    /// inactive objects.
    /// </summary>
    private static bool Shown(string name)
    {
        return Object.FindObjectsOfType<GameObject>().Any(g => g.name == name);
    }

    /// <summary>
    /// A null language deletes the environment variable, which gives the English texts. With play
    /// false, the start screen is left up. The returned stickman is the first whose IsActive
    /// matches target, so false gives an innocent.
    /// </summary>
    private static GameObject Sniper(string language, bool target, bool play = true)
    {
        Scenes.Register();
        Environment.SetEnvironmentVariable("UNITY_STUB_LANGUAGE", language);
        Engine.LoadScene("GameSniper");
        Engine.Step();
        if (play)
        {
            GameSniperController.current.Play();
        }
        return Object.FindObjectsOfType<StickmanActiveItemController>().First(s => s.IsActive() == target).gameObject;
    }

    /// <summary>
    /// Reads the end-screen title, description and money labels, then any extra labels, in that
    /// order.
    /// </summary>
    private static string[] End(params string[] more)
    {
        return new[] { "Title", "EndDescription", "EndMoney" }.Concat(more).Select(Txt).ToArray();
    }

    [Fact]
    public void SniperKillOfTheTargetPays()
    {
        // Before Play the timer still reads 10 after 2 s. The one prop, guitar or beer, is named
        // in the description and attached two levels under the target. It also fires the matching
        // animator trigger.
        GameObject target = Sniper(null, true, false);
        Engine.Run(2f);
        Assert.Equal("10", Txt("Time"));
        string item = Txt("Description").Contains("guitar") ? "guitar" : "beer";
        GameObject shown = Object.FindObjectsOfType<GameObject>().Single(g => g.name == "guitar" || g.name == "beer");
        Assert.Equal((item, target.transform), (shown.name, shown.transform.parent.parent));
        Assert.Equal(new[] { item == "beer" ? "Drink" : "Guitar" }, target.GetComponentInChildren<Animator>().triggers);

        GameSniperController.current.Play();
        Program.ShootHead(target);
        // The result is delayed: 1.5 s after the headshot the title is empty and no money is
        // stored. After 2.5 s, a reward from 5 to 14 is stored and shown on the end screen.
        Engine.Run(1.5f);
        Assert.Equal("", Txt("Title"));
        Assert.Equal(0, MoneyManager.instance.LoadMoney());
        Engine.Run(1f);
        int reward = MoneyManager.instance.LoadMoney();
        Assert.InRange(reward, 5, 14);
        Assert.Equal(new[] { "OBJECTIVE COMPLETE!", "DESCRIPTION: Target is eliмinated.", "+" + reward + "$" }, End());
        Assert.True(Shown("EndGUI"));
    }

    [Fact]
    public void SniperFailsOnTimeUpOrInnocentAndSpeaksRussian()
    {
        // The 10 s timer reaches 0 within 11 s, and 2 s later the end screen shows the time-up
        // failure.
        Sniper(null, true);
        Engine.Run(11f);
        Assert.Equal("0", Txt("Time"));
        Engine.Run(2f);
        Assert.Equal(new[] { "MISSION FAILED!", "DESCRIPTION: Tiмe is up.", "+0$" }, End());

        // Each Sniper call reloads the scene. Killing an innocent fails in Russian, and killing
        // the target succeeds with the money label equal to the stored amount.
        Program.ShootHead(Sniper("Russian", false));
        Assert.StartsWith("Убей человека", Txt("Description"));
        Engine.Run(2.5f);
        Assert.Equal(new[] { "ЗАДАНИЕ ПРОВАЛЕНО!", "ОПИСАНИЕ: Вы убили невиновного.", "+0$" }, End());

        Program.ShootHead(Sniper("Russian", true));
        Engine.Run(2.5f);
        Assert.Equal(new[] { "ЗАДАНИЕ ВЫПОЛНЕНО!", "ОПИСАНИЕ: Цель успешно устранена.", "+" + MoneyManager.instance.LoadMoney() + "$" }, End());
    }

    [Fact]
    public void EachTaskItemShowsItsObjectAndAnimation()
    {
        // For every StickmanItem, activating its task shows exactly one child of the stickman's
        // first child with a lowercase name: the item's own name. Phone shows none.
        foreach (StickmanItem item in Enum.GetValues<StickmanItem>())
        {
            GameObject man = null;
            Task task = null;
            Engine.Build(() =>
            {
                man = Scenes.Stickman("Man", true);
                task = Add<Task>("Task", "currentItem", item);
            });
            man.GetComponent<StickmanActiveItemController>().SetActive(task);
            Assert.Equal(item == StickmanItem.Phone ? new string[0] : new[] { item.ToString().ToLower() }, man.transform.GetChild(0)
                .Cast<Transform>().Where(t => t.gameObject.activeSelf && char.IsLower(t.name[0])).Select(t => t.name));
            // Animator triggers by enum value. ElementAtOrDefault gives null for values past the
            // array, and null means no trigger is expected.
            string trigger = new[] { "Call", null, null, "Guitar", "Drink", "Drink", null, null, "Rifle" }.ElementAtOrDefault((int)item);
            Assert.Equal(trigger == null ? new string[0] : new[] { trigger }, man.GetComponentInChildren<Animator>().triggers);
        }
    }

    private static HatType HatOf(GameObject man)
    {
        return man.GetComponent<StickmanHealth>().GetHat().GetCurrentHat();
    }

    /// <summary>
    /// Builds eight stickmen 3 units apart, from x = -10 to x = 11, with movement disabled. The
    /// wanted hat is the most common hat among them, so a marked target is guaranteed. Then it adds
    /// the mass-kill controllers, checks the start timer still reads 30 after 2 s, and presses
    /// Play.
    /// </summary>
    private static GameObject[] MassKill(out HatType hat)
    {
        List<GameObject> men = new List<GameObject>();
        Engine.Build(() =>
        {
            for (int i = 0; i < 8; i++)
            {
                GameObject man = Scenes.Stickman("Man" + i, false);
                man.transform.position = new Vector3(3f * i - 10f, 0f, 0f);
                man.GetComponent<StickmanMove>().enabled = false;
                With(man.GetComponent<StickmanHealth>(), "SendObject", true);
                man.transform.GetChild(0).Cast<Transform>().Select(t => t.GetComponent<StickmanPart>()).Where(p => p != null).ToList()
                    .ForEach(p => With(p, "disablePoints", true));
                men.Add(man);
            }
        });
        // needed is copied from the out parameter because a lambda cannot capture an out
        // parameter.
        HatType needed = hat = men.GroupBy(HatOf).OrderByDescending(g => g.Count()).First().Key;
        Engine.Build(() =>
        {
            Add<MoneyManager>("Money");
            Add<MassKillTask>("Task", "currentItem", needed);
            Add<GameSniperMassKillController>("Game", "time", Label("Time"), "score", Label("Score"), "StartGUI", Panel("StartGUI", true),
                "Description", Label("Description"), "DescriptionInGame", Label("DescriptionInGame"));
            Add<ShootControllerSniper>("Shooter", "Aim", Add<Animation>("Aim", "clip", new AnimationClip())).gameObject.AddComponent<AudioSource>();
            Add<EndGameSniperMassKillController>("EndGame", "title", Label("Title"), "description", Label("EndDescription"),
                "money", Label("EndMoney"), "scoreT", Label("EndScore"), "GUI", Panel("EndGUI"));
        });
        Engine.Run(2f);
        Assert.Equal("30", Txt("Time"));
        GameSniperMassKillController.current.Play();
        return men.ToArray();
    }

    [Fact]
    public void MassKillScoresHatsAddsTimeAndPaysHalf()
    {
        GameObject[] men = MassKill(out HatType hat);
        GameObject[] marked = men.Where(m => HatOf(m) == hat).ToArray();
        // Each right headshot raises the score at once, so two kills show 2.
        Program.ShootHead(marked[0]);
        Program.ShootHead(marked[1]);
        Assert.Equal("2", Txt("Score"));
        // The 30 s round is not over 34 s after Play, so two kills add enough time to last past 34
        // s. By 37.5 s it has ended, paying +1$ for a score of 2.
        Engine.Run(34f);
        Assert.Equal("", Txt("Title"));
        Engine.Run(3.5f);
        Assert.Equal(new[] { "OBJECTIVE COMPLETE!", "Good Job!", "+1$", "2" }, End("EndScore"));
        Assert.Equal(1, MoneyManager.instance.LoadMoney());
    }

    [Fact]
    public void MassKillOfAnotherHatFails()
    {
        GameObject[] men = MassKill(out HatType hat);
        // One wrong kill fails the mission. A correct kill before it still leaves the end score at
        // 0. The timer still reads 30 1.5 s later, and the failure screen is up by 2.5 s.
        Program.ShootHead(men.First(m => HatOf(m) == hat));
        Program.ShootHead(men.First(m => HatOf(m) != hat));
        Engine.Run(1.5f);
        Assert.Equal("30", Txt("Time"));
        Engine.Run(1f);
        Assert.Equal(new[] { "MISSION FAILED!", "DESCRIPTION: You have killed an innocent.", "+0$", "0" }, End("EndScore"));
    }

    /// <summary>
    /// Names each entry and its parts after the Sights value, so lookups like name + "Mark" work.
    /// The mark image starts disabled.
    /// </summary>
    private static Sight SightEntry(GameObject parent, Sights sight)
    {
        Image mark = Add<Image>(sight + "Mark");
        mark.enabled = false;
        Sight entry = Add<Sight>(sight + "", "currentSight", sight, "Price", Label(sight + "Price"), "Buy", Label(sight + "Buy"),
            "Toggle", Add<Button>(sight + "Toggle"), "ToggleSprite", mark);
        entry.transform.SetParent(parent.transform);
        return entry;
    }

    /// <summary>
    /// Builds the money manager, both purchase screens and the shop controller. The purchase
    /// screens start inactive, so Shown reports them only while a purchase is open.
    /// </summary>
    private static ShopController Shop(out ConfirmBuyScreen weaponBuy, out ConfirmBuySight sightBuy, Sprite[] sprites)
    {
        Add<MoneyManager>("Money", "money_text", Label("MoneyText"));
        weaponBuy = Add<ConfirmBuyScreen>("WeaponBuy", "Weapon", Add<Image>("WeaponImage"), "sprites", sprites, "price", Label("WeaponPrice"),
            "money", Label("WeaponMoney"));
        sightBuy = Add<ConfirmBuySight>("SightBuy", "Sight", Add<Image>("SightImage"), "sprites", sprites, "colors", new Color[4],
            "price", Label("SightPrice"), "money", Label("SightMoney"), "bonus", Label("SightBonus"));
        weaponBuy.gameObject.SetActive(false);
        sightBuy.gameObject.SetActive(false);
        return Add<ShopController>("Shop");
    }

    [Fact]
    public void ShopSellsAndTheChosenSightFeedsTheBonus()
    {
        // Starts with 200 money, a base bonus of 5 and AdvancedSight selected. Three sights are
        // marked bought, so the bonus reads 5 + 20 = +25%.
        PlayerPrefs.SetInt("money", 200);
        PlayerPrefs.SetFloat("BaseBonus", 5f);
        PlayerPrefs.SetString("CurrentSight", "AdvancedSight");
        foreach (string sight in new[] { "Simple", "Advanced", "Maximum" })
        {
            PlayerPrefs.SetInt(sight + "SightBought", 1);
        }
        Sprite[] sprites = Enumerable.Range(0, 9).Select(i => new Sprite()).ToArray();
        ConfirmBuyScreen weaponBuy = null;
        SwitchShop tabs = null;
        ShopController shop = null;
        Sight[] entries = null;
        Engine.Build(() =>
        {
            Add<BonusMenuHandler>("BonusMenu", "text", Label("BonusText"));
            shop = Shop(out weaponBuy, out _, sprites);
            GameObject weapons = Panel("Weapons", true), sights = Panel("Sights", true);
            weapons.transform.SetParent(shop.transform);
            sights.transform.SetParent(shop.transform);
            tabs = Add<SwitchShop>("Tabs", "WeaponShopButton", Add<Image>("WeaponTab"), "SightShopButton", Add<Image>("SightTab"),
                "defaultColor", Color.white, "chosenColor", Red, "Weapons", weapons, "Sights", sights);
            Add<Weapon>("AK", "currentWeapon", WeaponName.AK, "Price", Label("AKPrice"), "Buy", Label("AKBuy")).transform.SetParent(weapons.transform);
            entries = Enumerable.Range(1, 4).Select(i => SightEntry(sights, (Sights)i)).ToArray();
        });
        Engine.Step();
        Assert.Equal("+25%", Txt("BonusText"));
        Assert.True(Shown("Weapons") && !Shown("Sights"));
        // Buying the first weapon, AK at 150, leaves 50. Reopening the shop marks it BOUGHT.
        weaponBuy.SetCurrentBuyWeapon(0);
        weaponBuy.Buy();
        Assert.Equal("50$", Txt("MoneyText"));
        shop.OpenShop();
        Assert.Equal("BOUGHT", Txt("AKPrice"));

        tabs.OpenSightShop();
        Engine.Step();
        Assert.Equal(new object[] { false, true, Color.white, Red },
            new object[] { Shown("Weapons"), Shown("Sights"), Program.Find<Image>("WeaponTab").color, Program.Find<Image>("SightTab").color });
        // Enabled flags of each entry's mark image or toggle button, in entry order.
        Func<string, IEnumerable<bool>> state = part => entries.Select(e => Program.Find<Behaviour>(e.name + part).enabled);
        Assert.Equal(new[] { false, true, false, false }, state("Mark"));
        Assert.Equal(new[] { true, true, false, true }, state("Toggle"));
        // Selecting each sight stores its name, moves the single mark and sets the bonus to 5 +
        // 10(i + 1): +15% for the first entry, +45% for the fourth.
        for (int i = 0; i < 4; i++)
        {
            entries[i].ToggleSight();
            Assert.Equal(entries[i].name, PlayerPrefs.GetString("CurrentSight"));
            Assert.Equal(Enumerable.Range(0, 4).Select(j => j == i), state("Mark"));
            Assert.Equal("+" + (15 + 10 * i) + "%", Txt("BonusText"));
        }

        Bonus bonus = null;
        SpriteRenderer view = null;
        // Game-side objects read the stored choices. The AK model is shown, the fourth sight shows
        // sprite 3 in its colour, and the bonus is 45: base 5 plus 40.
        Engine.Build(() =>
        {
            Add<WeaponData>("SVDData", "myName", WeaponName.SVD);
            Add<WeaponData>("AKData", "myName", WeaponName.AK);
            Add<WeaponDesk>("Desk", "Weapons", new[] { Panel("AKModel"), Panel("SVDModel") });
            Add<GameSight>("GameSight", "Sight", view = Add<SpriteRenderer>("SightView"), "sprites", sprites, "colors", new[] { Red, Red, Red, Red });
            bonus = Add<Bonus>("Win");
            bonus.gameObject.AddComponent<BaseBonus>().gameObject.AddComponent<BonusModificator>();
        });
        Engine.Step();
        Assert.True(Shown("AKModel") && !Shown("SVDModel"));
        Assert.Same(sprites[3], view.sprite);
        Assert.Equal(Red, view.color);
        Assert.Equal(45f, bonus.GetBonus());
    }

    [Fact]
    public void EveryWeaponAndSightSellsAtItsPriceOnly()
    {
        string[] weapons = { "AK", "G37", "Shotgun", "DesertEagle", "Saiga12K", "SVD", "MP5", "AssaultShotgun", "BarretM82" };
        // Nine weapon prices, then four sight prices. For i > 8 the sight is (Sights)(i - 8), so i
        // = 10 buys the second sight at 100.
        int[] prices = { 150, 500, 1300, 75, 2000, 3000, 5000, 7500, 20000, 50, 100, 200, 400 };
        ConfirmBuyScreen weaponBuy = null;
        ConfirmBuySight sightBuy = null;
        GameObject entries = Panel("Entries");
        ShopController shop = null;
        Engine.Build(() =>
        {
            shop = Shop(out weaponBuy, out sightBuy, new Sprite[9]);
            foreach (string weapon in weapons)
            {
                Add<Weapon>(weapon, "currentWeapon", Enum.Parse<WeaponName>(weapon), "Price", Label(weapon + "Price"), "Buy", Label(weapon + "Buy"))
                    .transform.SetParent(entries.transform);
            }
            SightEntry(entries, Sights.AdvancedSight);
        });
        for (int i = 0; i < prices.Length; i++)
        {
            bool sight = i > 8;
            int n = sight ? i - 9 : i;
            string key = (sight ? (Sights)(n + 1) + "" : weapons[i]) + "Bought";
            Action buy = sight ? sightBuy.Buy : weaponBuy.Buy;
            // One coin short, the purchase is refused: money is kept, the Bought key stays 0 and
            // the shop stays open. At the exact price, money drops to 0, the key becomes 1 and the
            // shop closes. The shop is reopened on each pass.
            PlayerPrefs.SetInt("money", prices[i] - 1);
            shop.OpenShop();
            (sight ? (Action<int>)sightBuy.SetCurrentBuyWeapon : weaponBuy.SetCurrentBuyWeapon)(n);
            Assert.Equal(prices[i] + "$", Txt(sight ? "SightPrice" : "WeaponPrice"));
            buy();
            Assert.True(MoneyManager.instance.LoadMoney() == prices[i] - 1 && PlayerPrefs.GetInt(key) == 0 && Shown("Shop"));
            PlayerPrefs.SetInt("money", prices[i]);
            buy();
            Assert.True(MoneyManager.instance.LoadMoney() == 0 && PlayerPrefs.GetInt(key) == 1 && !Shown("Shop"));
        }
        // Re-enabling the entries refreshes every price label to BOUGHT. Selecting an owned weapon
        // does not open its purchase screen.
        entries.SetActive(true);
        Assert.All(weapons.Append("AdvancedSight"), w => Assert.Equal("BOUGHT", Txt(w + "Price")));
        weaponBuy.SetCurrentBuyWeapon(8);
        Assert.False(Shown("WeaponBuy"));
        // Toggling the entries after the language change refreshes the labels in Russian.
        Environment.SetEnvironmentVariable("UNITY_STUB_LANGUAGE", "Russian");
        entries.SetActive(false);
        entries.SetActive(true);
        Assert.Equal(new[] { "КУПЛЕНО", "КУПЛЕНО" }, new[] { Txt("BarretM82Price"), Txt("AdvancedSightPrice") });
    }

    private static AchievementTemplate Template(string name)
    {
        return Add<AchievementTemplate>(name, "Description", Label(name + "Text"), "Icon", Add<Image>(name + "Icon"), "Bonus", Label(name + "Bonus"),
            "Num", Label(name + "Num"), "Mark", Panel(name + "Mark", true));
    }

    /// <summary>
    /// The PlayerPrefs key for progress is the event name plus the id, so these keys are
    /// "OnStickmanHeadshot6" and "OnStickmanKilled6".
    /// </summary>
    private static Achievement Ach(string name, int needed, float bonus, Sprite icon)
    {
        return Add<Achievement>(name, "id", 6, "AchievementEventName", "OnStickman" + name, "needed", needed, "Bonus", bonus,
            "AchievementIcon", icon, "Description_EN", name + " EN", "Description_RUS", name + " RU");
    }

    [Fact]
    public void AchievementPaysOnceAndFillsItsPopUpAndTemplate()
    {
        // Headshot progress starts at 1 of 3. The first event brings it to 2 with no bonus. The
        // second reaches 3 and adds 5, and later events add nothing.
        PlayerPrefs.SetInt("OnStickmanHeadshot6", 1);
        Sprite icon = new Sprite();
        Animator popUp = null;
        Achievement headshots = null;
        Engine.Build(() =>
        {
            headshots = Ach("Headshot", 3, 5f, icon);
            Ach("Killed", 10, 10f, null);
            popUp = Add<AchievementGameManager>("PopUp", "Icon_Achievement", Add<Image>("PopUpIcon"), "Description", Label("PopUpText"))
                .gameObject.AddComponent<Animator>();
        });
        for (int i = 0; i < 4; i++)
        {
            EventManager.Invoke("OnStickmanHeadshot");
            Assert.Equal(i < 1 ? 0f : 5f, BaseBonus.LoadBonus());
        }
        // Only the completed achievement plays the pop-up, once, with its English text and icon. A
        // Killed event at 1 of 10 leaves it alone.
        EventManager.Invoke("OnStickmanKilled");
        Assert.Equal(new[] { "Play" }, popUp.triggers);
        Assert.Equal("Headshot EN", Txt("PopUpText"));
        Assert.Same(icon, Program.Find<Image>("PopUpIcon").sprite);
        // Re-enabling the completed achievement and firing again neither pays again nor replays
        // the pop-up.
        headshots.gameObject.SetActive(false);
        headshots.gameObject.SetActive(true);
        EventManager.Invoke("OnStickmanHeadshot");
        Assert.Equal(5f, BaseBonus.LoadBonus());
        Assert.Single(popUp.triggers);

        // Templates are filled in achievement order. Progress is shown as 3/3 even though headshot
        // events fired five more times after the stored 1. Only the completed template shows its
        // mark.
        Engine.Build(() => Add<AchievementManager>("Achievements", "achievement_templates", new[] { Template("First"), Template("Second") }));
        Engine.Step();
        Assert.Equal(new[] { "Headshot EN", "+5%", "3/3", "Killed EN", "+10%", "1/10" },
            new[] { "FirstText", "FirstBonus", "FirstNum", "SecondText", "SecondBonus", "SecondNum" }.Select(Txt));
        Assert.True(Shown("FirstMark") && !Shown("SecondMark"));
    }

    [Fact]
    public void WinsAreCountedAndOnlyMilestoneLevelsReported()
    {
        AppMetrica.Instance.ReportedEvents.Clear();
        // Base bonus 50, 12 kills and 4 headshots are preset. Reports must carry these kill and
        // headshot counts unchanged at every milestone.
        PlayerPrefs.SetFloat("BaseBonus", 50f);
        PlayerPrefs.SetInt("OnStickmanKilled6", 12);
        PlayerPrefs.SetInt("OnStickmanHeadshot6", 4);
        Engine.Build(() =>
        {
            Add<MoneyManager>("Money");
            Add<Analytics>("Analytics");
            Add<WinCanvasController>("Win", "GUI", Panel("WinGUI"), "Score_Text", Label("Score"), "Money_Text", Label("WinMoney"),
                "Bonus_Text", Label("Bonus")).gameObject.AddComponent<BaseBonus>().gameObject.AddComponent<Bonus>();
        });
        Engine.Step();
        WinCanvasController.instance.OpenController(95);
        // The loop raises 51 wins for levels 2 to 52. The assertions expect 52 levels counted and
        // 13 money per level. Only levels 1, 5, 10, 20, 30, 40 and 50 are reported, each with the
        // running total, for example 650 at level 50, and 676 in all.
        for (int level = 2; level <= 52; level++)
        {
            EventManager.Invoke("OnPlayerWin");
        }
        Assert.Equal(new[] { 1, 5, 10, 20, 30, 40, 50 }.SelectMany(l => new[] { "Money On Level " + l + ": " + 13 * l,
            "Stickmen killed On Level " + l + ": 12", "Stickmen Headshot On Level " + l + ": 4" }), AppMetrica.Instance.ReportedEvents);
        Assert.Equal(52, PlayerPrefs.GetInt("LevelPlayed"));
        Assert.Equal(676, PlayerPrefs.GetInt("MoneyEarnt"));
    }
}
