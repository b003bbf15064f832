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
        PlayerPrefs.SetFloat("BaseBonus", 50f);
        Engine.Step();
        GameController.current.AddPoints(95);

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
}
