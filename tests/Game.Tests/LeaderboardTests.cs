/*
 * Runs the leaderboard and poll scripts against a real local server. BoardServer starts that
 * server once for each test class and maps the scripts' host names to it, so the tests can check
 * results through the same HTTP interface. Because every test in the class shares this fixture,
 * scores and votes build up between tests, so the poll tests read a count first and expect it to
 * rise by one. Scenes are built from the real scripts, and the engine runs until a condition
 * holds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

/// <summary>The leaderboard and poll server stand-in, one process per test class.</summary>
public sealed class BoardServer : IDisposable
{
    private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false });
    private readonly Process process;
    private readonly string url;

    public BoardServer()
    {
        // Port 0 lets the server pick a free port; each board argument pairs the private code used
        // for adding with the public code used for reading.
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardInput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "LeaderboardServer.dll"));
        start.ArgumentList.Add("--port");
        start.ArgumentList.Add("0");
        foreach (string board in new[] { "ALL_TIME", "30_DAYS", "7_DAYS" })
        {
            start.ArgumentList.Add("--board");
            start.ArgumentList.Add("YOUR_PRIVATE_CODE_" + board + "=YOUR_PUBLIC_CODE_" + board);
        }
        process = Process.Start(start);
        // The first output line carries the URL after its prefix; Get joins paths straight onto it
        // without adding a slash.
        url = process.StandardOutput.ReadLine().Substring("listening on ".Length);
        // The rest of the output is drained in the background so the server cannot stall on a full
        // pipe.
        _ = process.StandardOutput.ReadToEndAsync();
        // Authority gives host and port, the address form the host mapping expects, and both the
        // leaderboard host and the poll host are sent to this one server.
        string host = new Uri(url).Authority;
        Environment.SetEnvironmentVariable("UNITY_STUB_HOSTS", "dreamlo.com=" + host + ",poll.example=" + host);
    }

    public string Get(string path)
    {
        return client.GetStringAsync(url + path).Result;
    }

    public void Add(string board, string name, int score)
    {
        Get("lb/YOUR_PRIVATE_CODE_" + board + "/add/" + Uri.EscapeDataString(name) + "/" + score);
    }

    public string Top(string board)
    {
        return Get("lb/YOUR_PUBLIC_CODE_" + board + "/json/10");
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_STUB_HOSTS", null);
        process.StandardInput.Close();
        if (!process.WaitForExit(5000))
        {
            process.Kill();
        }
        process.Dispose();
    }
}

public class LeaderboardTests : EngineTest, IClassFixture<BoardServer>
{
    private readonly BoardServer server;

    public LeaderboardTests(BoardServer server)
    {
        this.server = server;
    }

    private static Text[] Rows(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Label(name + i)).ToArray();
    }

    private static void Board(string name, int time, Text[] names, Text[] scores)
    {
        // Period is a private nested enum, so the value is built by reflection from its number: 0
        // feeds the week board, 1 the month board, 2 all time and 3 the top five.
        Type kind = typeof(TextLeaderboardHandler).GetNestedType("Period", BindingFlags.NonPublic);
        Add<TextLeaderboardHandler>(name, "names", names, "scores", scores, "currentTime", Enum.ToObject(kind, time));
    }

    private int Votes(string answer)
    {
        // The reply holds space-separated answer=count pairs; Single throws unless the answer
        // appears exactly once.
        string pair = server.Get("poll/count").Split(' ').Single(p => p.StartsWith(answer + "="));
        return int.Parse(pair.Substring(answer.Length + 1));
    }

    private Poll PollScene(out GameObject gui)
    {
        GameObject panel = null;
        Poll poll = null;
        // The panel is created active, so finding it inactive after the Step means Poll hid it;
        // registering Menu before each load builds a fresh Poll.
        Engine.RegisterScene("Menu", () => poll = Add<Poll>("Poll", "GUI", panel = Panel("PollGUI", true)));
        Engine.LoadScene("Menu");
        Engine.Step();
        gui = panel;
        return poll;
    }

    [Fact]
    public void BoardsLoadShowAndTakeANamedResult()
    {
        server.Add("30_DAYS", "Solo", 42);
        for (int i = 0; i < 6; i++)
        {
            server.Add("7_DAYS", "P" + i, 60 - 10 * i);
        }
        LeaderBoardController board = null;
        WinCanvasController win = null;
        Text[] week = Rows("Week", 6), weekScores = Rows("WeekScore", 6), top = Rows("Top", 5), topScores = Rows("TopScore", 5);
        Text[] month = Rows("Month", 1), all = Rows("All", 1);
        Text smallName = null, smallScore = null;
        GameObject mid = null, small = null;
        InputField name = null;
        Engine.Build(() =>
        {
            Add<MoneyManager>("Money");
            board = Add<LeaderBoardController>("Board", "GUI", Panel("BoardGUI"), "isNeedToLoad", true);
            Board("WeekBoard", 0, week, weekScores);
            Board("MonthBoard", 1, month, Rows("MonthScore", 1));
            Board("AllBoard", 2, all, Rows("AllScore", 1));
            Board("Top5Board", 3, top, topScores);
            Add<SmallLeaderboard>("Small", "nameT", smallName = Label("SmallName"), "scoreT", smallScore = Label("SmallScore"), "GUI", small = Panel("SmallGUI"));
            win = Add<WinCanvasController>("Win", "GUI", Panel("WinGUI"), "MidMenu", mid = Panel("Mid", true), "Score_Text", Label("Score"),
                "Money_Text", Label("Cash"), "Bonus_Text", Label("Bonus"), "text", name = new GameObject("Name").AddComponent<InputField>());
            win.gameObject.AddComponent<Bonus>();
        });
        object before = board.GetScoresAllTime();
        // The all-time list is compared by reference, so the wait ends only once a downloaded list
        // has replaced the first one, even though it is empty.
        Assert.True(Engine.RunUntil(() => board.GetScoresAllTime() != before && board.GetScoresFor30Days().Count == 1 && board.GetScoresFor7Days().Count == 6));
        Engine.Step();

        Assert.Empty(board.GetScoresAllTime());
        Assert.Equal("", all[0].text);
        Assert.Equal("    Solo", month[0].text);
        // The first three ranks show the name indented by four spaces, and later ranks get a "4. "
        // style number. The sixth weekly score is 60 - 10 * 5 = 10, and the top-five board shows
        // the same weekly scores.
        Assert.Equal(new[] { "    P0", "    P1", "    P2", "4. P3", "5. P4", "6. P5" }, week.Select(t => t.text));
        Assert.Equal("10", weekScores[5].text);
        Assert.Equal(new[] { "    P0", "    P1", "    P2", "4. P3", "5. P4" }, top.Select(t => t.text));
        Assert.Equal("20", topScores[4].text);

        // Send with an empty name keeps the middle menu and the small board hidden; with a name it
        // swaps them and shows the name and the score 77.
        win.OpenController(77);
        win.Send();
        Assert.True(mid.activeSelf);
        Assert.False(small.activeSelf);
        name.text = "Ann Lee";
        win.Send();
        Assert.False(mid.activeSelf);
        Assert.True(small.activeSelf);
        Assert.Equal("Ann Lee 77", smallName.text + " " + smallScore.text);
        // Three "OK" lines, one per board the result is sent to, and no "ERROR" line mean that
        // every upload succeeded.
        Assert.True(Engine.RunUntil(() => Engine.Log.Count(l => l == "OK") == 3));
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("ERROR"));
        foreach (string code in new[] { "ALL_TIME", "30_DAYS", "7_DAYS" })
        {
            Assert.Contains("{\"name\":\"Ann Lee\",\"score\":\"77\"}", server.Top(code));
        }
    }

    [Fact]
    public void AnsweredPollReachesTheServerAndIsNotAskedAgain()
    {
        PlayerPrefs.SetInt("LevelPlayed", 3);
        int yes = Votes("true");
        Poll poll = PollScene(out GameObject gui);
        Assert.True(gui.activeSelf);

        poll.SendTrue();
        Assert.False(gui.activeSelf);
        // The answer is sent in a coroutine, so the test waits for its "OK" before reading the
        // server's count.
        Assert.True(Engine.RunUntil(() => Engine.Log.Contains("OK")));
        Assert.Equal(yes + 1, Votes("true"));

        // Loading the scene again after an answer keeps the poll hidden.
        PollScene(out gui);
        Assert.False(gui.activeSelf);
    }

    [Fact]
    public void PollStaysHiddenTooEarlyOrOfflineAndTakesANo()
    {
        // The poll stays hidden at level 2, and also at level 3 while the stubbed reachability
        // reports no network; once that is cleared it shows.
        PlayerPrefs.SetInt("LevelPlayed", 2);
        PollScene(out GameObject gui);
        Assert.False(gui.activeSelf);

        PlayerPrefs.SetInt("LevelPlayed", 3);
        Environment.SetEnvironmentVariable("UNITY_STUB_REACHABILITY", "NotReachable");
        PollScene(out gui);
        Assert.False(gui.activeSelf);

        Environment.SetEnvironmentVariable("UNITY_STUB_REACHABILITY", null);
        int no = Votes("false");
        Poll poll = PollScene(out gui);
        Assert.True(gui.activeSelf);
        poll.SendFalse();
        Assert.True(Engine.RunUntil(() => Engine.Log.Contains("OK")));
        Assert.Equal(no + 1, Votes("false"));
    }
}
