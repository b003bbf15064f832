/*
 * Tests the daily orders and the super orders by building two named scenes in the constructor and
 * loading one per check through StartOrders or StartSuper. Both scenes go through Shared for money
 * and the popup, and every build assigns the fields that the assertions then read. Progress is
 * driven by raising kill and win events, and money is read back from PlayerPrefs. Yesterday
 * rewinds a stored date so that the next load counts as a new day, and StartSuper seeds the
 * BoardServer fixture before the Super scene loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class OrderTests : EngineTest, IClassFixture<BoardServer>
{
    /// <summary>
    /// xUnit hands the same fixture instance to every test in this class, so scores added by one
    /// StartSuper call are still there for the next.
    /// </summary>
    private readonly BoardServer server;
    /// <summary>
    /// These are assigned inside the scene lambdas, so they refer to whatever the most recent build
    /// of a scene created; read them only after loading the matching scene.
    /// </summary>
    private OrderData[] orders;
    private OrderModel[] models;
    private OrderView view;
    private GameObject gui;
    private Text popup;
    private Animator anim;
    private LeaderBoardController board;
    private SOData data;
    private SOShare share;
    private SOBarretM82 barret;
    private SOTakeTop7 top7;
    private SOTakeTop30 top30;
    private SuperOrderModel model;
    private SuperOrderView superView;
    private Button vk;

    public OrderTests(BoardServer server)
    {
        this.server = server;
        Engine.RegisterScene("Orders", () =>
        {
            Shared();
            // Four orders with ids 0–3, each needing two "Kill"+i events, rewarding 10, 20, 30 and
            // 40. Only three model slots exist, so one order always stays idle.
            orders = Enumerable.Range(0, 4).Select(i => Add<OrderData>("Order" + i, "id", i, "OrderEventName", "Kill" + i,
                "needed", 2, "Description_EN", "Kill " + i, "Reward", 10 * (i + 1))).ToArray();
            Add<OrderController>("Orders", "allOrders", orders);
            models = Enumerable.Range(0, 3).Select(i => Add<OrderModel>("Model" + i, "Toggle", Panel("Tick" + i),
                "Description", Label("Text" + i), "Status", Label("Status" + i), "RewardNum", Label("Reward" + i))).ToArray();
            // gui is shared with the Super scene; it points at whichever panel was built last.
            view = Add<OrderView>("View", "GUI", gui = Panel("OrderGUI"), "models", models);
        });
        Engine.RegisterScene("Super", () =>
        {
            Shared();
            board = Add<LeaderBoardController>("Board", "GUI", Panel("BoardGUI"), "isNeedToLoad", true);
            // Listens to the plain "Kill" event and needs two of them, which is why the super
            // tests raise "Kill" twice before expecting it done.
            data = Add<SOData>("Data", "id", 3, "OrderEventName", "Kill", "needed", 2, "Title_EN", "Hunter", "Description_EN", "Kill two", "Reward", 30);
            share = Add<SOShare>("Share", "Title_EN", "Share", "Description_EN", "Share once", "Reward", 40);
            barret = Add<SOBarretM82>("Barret", "Title_EN", "Sniper", "Description_EN", "Beat all", "reward_icon", new Sprite(), "rewardDescription", "Barrett M82");
            top7 = Add<SOTakeTop7>("Top7", "Title_EN", "Week", "Description_EN", "Beat the week", "Reward", 70);
            top30 = Add<SOTakeTop30>("Top30", "Title_EN", "Month", "Description_EN", "Beat the month", "Reward", 80);
            Add<SuperOrderController>("SuperOrders");
            // The super tests click vk before they expect the share order to be done.
            Add<PanelManager>("Panel", "Play", Add<Button>("Play"), "Training", Add<Button>("Training"), "VK", vk = Add<Button>("VK"));
            model = Add<SuperOrderModel>("SuperModel", "Icon", new GameObject("Icon").AddComponent<Image>(), "Toggle", Panel("SuperTick"),
                "Title", Label("Title"), "Description", Label("Text"), "Status", Label("Status"), "RewardNum", Label("Reward"),
                "RewardIcon", new GameObject("RewardIcon").AddComponent<Image>());
            superView = Add<SuperOrderView>("SuperView", "GUI", gui = Panel("SuperGUI"), "model", model);
        });
    }

    /// <summary>
    /// Both scenes need the money manager and the popup; the Animator is attached to the popup
    /// object so tests can count its "Play" triggers.
    /// </summary>
    private void Shared()
    {
        Add<MoneyManager>("Money");
        OrderGameManager popupManager = Add<OrderGameManager>("Popup", "Description", popup = Label("PopupText"));
        anim = popupManager.gameObject.AddComponent<Animator>();
    }

    /// <summary>
    /// GetField returns null for an unknown name, so a misspelled field fails here with a
    /// NullReferenceException rather than a clear assertion.
    /// </summary>
    private static string Shown(object owner, string field)
    {
        return ((Text)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).text;
    }

    /// <summary>
    /// The tick mark counts as set when the private Toggle object is active.
    /// </summary>
    private static bool Ticked(object owner)
    {
        return ((GameObject)owner.GetType().GetField("Toggle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).activeSelf;
    }

    /// <summary>
    /// Keys are "year"/"month"/"day" plus the suffix: "1" for the daily-order date and "" for the
    /// super-order date.
    /// </summary>
    private static void Yesterday(string suffix)
    {
        DateTime day = DateTime.Now.AddDays(-1);
        PlayerPrefs.SetInt("year" + suffix, day.Year);
        PlayerPrefs.SetInt("month" + suffix, day.Month);
        PlayerPrefs.SetInt("day" + suffix, day.Day);
    }

    private OrderData[] StartOrders()
    {
        Engine.LoadScene("Orders");
        // One step lets the freshly loaded scene initialise before the active orders are queried.
        Engine.Step();
        return OrderController.instance.GetActiveOrders();
    }

    private void StartSuper()
    {
        // Seeds one score per leaderboard: all time 500, 30 days 300, 7 days 100. Wins are later
        // measured against these values.
        server.Add("ALL_TIME", "Top", 500);
        server.Add("30_DAYS", "Top", 300);
        server.Add("7_DAYS", "Top", 100);
        Engine.LoadScene("Super");
        // Loading is finished only when the board has fetched all three lists; the assert fails if
        // RunUntil gives up.
        Assert.True(Engine.RunUntil(() => board.GetScoresAllTime().Count > 0 && board.GetScoresFor30Days().Count > 0 && board.GetScoresFor7Days().Count > 0));
    }

    private static void Kill(OrderData order, int times)
    {
        for (int i = 0; i < times; i++)
        {
            // Maps the object name to its event, e.g. "Order2" becomes "Kill2", matching that
            // order's OrderEventName.
            EventManager.Invoke(order.name.Replace("Order", "Kill"));
        }
    }

    private static int Money()
    {
        return PlayerPrefs.GetInt("money");
    }

    [Fact]
    public void DailyOrdersArePickedCountedPaidAndShown()
    {
        OrderData[] active = StartOrders();
        // Distinct plus the null filter proves three different orders were picked and that all of
        // them are active.
        Assert.Equal(3, active.Distinct().Count(o => o != null && o.GetState() == OrderState.Active));
        Assert.Equal(DateTime.Today, new DateTime(PlayerPrefs.GetInt("year1"), PlayerPrefs.GetInt("month1"), PlayerPrefs.GetInt("day1")));
        OrderData idle = orders.Except(active).Single();
        // Kills for the idle order must not count, and one of the two kills needed must not pay.
        Kill(idle, 2);
        Kill(active[0], 1);
        Assert.Equal((0, 0), (idle.GetCurrentNum(), Money()));
        Kill(active[0], 1);
        // The second kill completes the order, pays its reward, shows its description and fires
        // the popup animation exactly once.
        Assert.Equal((OrderState.Done, active[0].GetReward()), (active[0].GetState(), Money()));
        Assert.Equal(active[0].GetDescription(), popup.text);
        Assert.Equal(new[] { "Play" }, anim.triggers);

        view.OpenGUI();
        Assert.True(gui.activeSelf);
        Assert.Equal((true, active[0].GetDescription(), "2/2", active[0].GetReward() + "$"),
            (Ticked(models[0]), Shown(models[0], "Description"), Shown(models[0], "Status"), Shown(models[0], "RewardNum")));
        Assert.Equal((false, "0/2"), (Ticked(models[1]), Shown(models[1], "Status")));

        string[] picked = active.Select(o => o.name).ToArray();
        // Reloading on the same day must keep the same picks in the same order and keep their
        // progress (still 2/2).
        OrderData[] again = StartOrders();
        Assert.Equal(picked, again.Select(o => o.name));
        view.OpenGUI();
        Assert.Equal((true, "2/2", again[1].GetDescription(), "0/2"), (Ticked(models[0]), Shown(models[0], "Status"), Shown(models[1], "Description"), Shown(models[1], "Status")));
    }

    [Fact]
    public void ANewDayPicksThreeFreshOrders()
    {
        foreach (OrderData order in StartOrders())
        {
            Kill(order, 2);
        }
        int paid = Money();
        // Rewinding "day1" makes the next load treat the stored picks as stale.
        Yesterday("1");

        OrderData[] fresh = StartOrders();
        Assert.All(fresh, o => Assert.Equal((OrderState.Active, 0), (o.GetState(), o.GetCurrentNum())));
        Assert.Equal(DateTime.Today.Day, PlayerPrefs.GetInt("day1"));
        Kill(fresh[0], 1);
        // Only one of the two required kills, so nothing is paid yet.
        Assert.Equal(paid, Money());
    }

    [Fact]
    public void SuperOrderIsPickedShownAndEveryKindCompletesAndPays()
    {
        StartSuper();
        ISuperOrder[] all = { data, share, barret, top7, top30 };
        // With this seeded board the share order is expected to be the one picked first.
        Assert.Same(share, SuperOrderController.instance.GetActiveSuperOrder());
        Assert.Equal(new ISuperOrder[] { share }, all.Where(o => o.GetState() == SuperOrderState.Active));
        superView.OpenGUI();
        Assert.True(gui.activeSelf);
        Assert.Equal((false, "Share", "Share once", "0/1", "40$"), (Ticked(model), Shown(model, "Title"), Shown(model, "Description"),
            Shown(model, "Status"), Shown(model, "RewardNum")));

        foreach (ISuperOrder order in all)
        {
            // Forcing every kind active lets a single run check how each of them completes and
            // pays.
            order.SetActive();
        }
        // With the network reported unreachable, even a win of 1000 must complete nothing.
        Environment.SetEnvironmentVariable("UNITY_STUB_REACHABILITY", "NotReachable");
        EventManager.Invoke("OnPlayerWin", 1000);
        Assert.All(all, o => Assert.Equal(SuperOrderState.Active, o.GetState()));
        Environment.SetEnvironmentVariable("UNITY_STUB_REACHABILITY", null);
        EventManager.Invoke("Kill");
        vk.onClick.Invoke();
        EventManager.Invoke("OnPlayerWin", 99);
        // One "Kill" of the two data needs leaves it active, while the vk click completes share
        // and pays 40.
        Assert.Equal((SuperOrderState.Active, SuperOrderState.Done, 40), (data.GetState(), share.GetState(), Money()));
        Assert.Equal("Share once", popup.text);
        EventManager.Invoke("Kill");
        // The second "Kill" completes data (+30), and a win of 100 reaches the 7-day top (+70): 40
        // + 100 = 140. The 30-day order is still active.
        EventManager.Invoke("OnPlayerWin", 100);
        Assert.Equal((SuperOrderState.Active, 140), (top30.GetState(), Money()));
        // 300 reaches the 30-day top: 140 + 80 = 220.
        EventManager.Invoke("OnPlayerWin", 300);
        Assert.Equal((SuperOrderState.Active, 220), (barret.GetState(), Money()));
        EventManager.Invoke("OnPlayerWin", 500);
        // The Barrett order pays no money; instead it stores BarretM82Bought = 1.
        Assert.Equal((220, 1), (Money(), PlayerPrefs.GetInt("BarretM82Bought")));
        Assert.All(all, o => Assert.Equal(SuperOrderState.Done, o.GetState()));
        // The popup shows the last completed description, and each of the five completions fired
        // one "Play" trigger.
        Assert.Equal(("Beat all", 5), (popup.text, anim.triggers.Count(t => t == "Play")));
        superView.OpenGUI();
        Assert.Equal((true, "1/1"), (Ticked(model), Shown(model, "Status")));
    }

    [Fact]
    public void EachNewDayPicksASuperOrderNotYetDone()
    {
        List<string> done = new List<string>();
        // Five days for five super orders, so each kind must be picked exactly once before the
        // loop ends.
        for (int day = 0; day < 5; day++)
        {
            StartSuper();
            string name = ((MonoBehaviour)SuperOrderController.instance.GetActiveSuperOrder()).name;
            Assert.DoesNotContain(name, done);
            // A second load on the same day must return the same order.
            StartSuper();
            Assert.Equal(name, ((MonoBehaviour)SuperOrderController.instance.GetActiveSuperOrder()).name);
            done.Add(name);
            EventManager.Invoke("Kill");
            EventManager.Invoke("Kill");
            vk.onClick.Invoke();
            EventManager.Invoke("OnPlayerWin", 1000);
            Assert.Equal(SuperOrderState.Done, SuperOrderController.instance.GetActiveSuperOrder().GetState());
            // Rewinds the super-order date (empty suffix) so the next StartSuper starts a new day.
            Yesterday("");
        }
    }
}
