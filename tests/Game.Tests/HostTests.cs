/*
 * Runs the program's own Main with console output captured, restoring the console even if Main
 * throws, and checks that the printed run wins a sniper round and that its ad example pays a
 * video.
 */
using System;
using System.IO;
using Xunit;

public class HostTests : EngineTest
{
    [Fact]
    public void TheStartWinsASniperRoundFromTheMenuAndRunsTheAdExample()
    {
        com.lorroza.sdk.AMSDK.Reset();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetOut(console);
        }
        string printed = output.ToString();
        Assert.Contains("Mode chooser open: True", printed);
        Assert.Contains("Scene: GameSniper", printed);
        Assert.Contains("OBJECTIVE COMPLETE!", printed);
        // The backreference \1 requires the printed money to equal the printed reward.
        Assert.Matches("Reward: \\+(\\d+)\\$, money: \\1\\$", printed);
        Assert.Contains("<AM>: rewarded video OnAdDidCompleteWithReward event received: 20 coins", printed);
    }
}
