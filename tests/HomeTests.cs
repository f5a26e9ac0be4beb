/*
 * Drives the player's home screen through PlayerTest's helpers and checks what is shown, where
 * objects sit and which sounds each step gives. The first test checks the state right after start.
 * The second test hovers, presses and waits through the title buttons in one sequence, so each
 * assertion depends on the steps before it.
 */
using UnityEngine;
using Xunit;

public class HomeTests : PlayerTest
{
    [Fact]
    public void StartShowsTheHomeScreen()
    {
        Assert.True(Shown("Canvas/baseHome"));
        Assert.True(Shown("baseHome/bbTop"));
        Assert.False(Shown("baseHome/bbGame"));
        Assert.False(Shown("baseHome/bbRule"));
        Assert.False(Shown("Canvas/baseRule"));
        Assert.False(Shown("Canvas/baseJsk"));
        Assert.False(Shown("Canvas/baseKana"));
        Assert.Equal("00_home", Channels[0].clip.name);
        Assert.Contains("bgm: 00_home", p.Do("show"));
    }

    [Fact]
    public void HomeButtonsFocusAndOpenAndCloseTheGameScreen()
    {
        Transform title = Obj("baseTitle").transform;
        Transform btn = Obj("bbTop/btn0").transform;
        // Hovering gives gui_06 and swaps the sprite. The button then grows over about a tenth of
        // a second: at 0.05 s its scale is strictly between 1 and 1.1, and at 0.1 s it is 1.1.
        Assert.Equal(new[] { "gui_06" }, Run("hover bbTop/btn0"));
        Assert.Equal("btn_on", ImageOf("bbTop/btn0").sprite.name);
        Run("wait 0.05");
        Assert.InRange(btn.localScale.x, 1.001f, 1.099f);
        Run("wait 0.05");
        Assert.Equal(1.1f, btn.localScale.x, 3);
        Run("leave bbTop/btn0", "wait 0.1");
        Assert.Equal("btn_off", ImageOf("bbTop/btn0").sprite.name);
        Assert.Equal(1f, btn.localScale.x, 3);

        Assert.Equal(new[] { "gui_07" }, Run("press bbTop/btn0", "wait 0.85"));
        Assert.Equal("(-300, 250)", Pos("baseTitle"));
        Assert.Equal(0.7f, title.localScale.x, 3);
        Assert.False(Shown("baseHome/bbTop"));
        Assert.True(Shown("baseHome/bbGame"));

        Assert.Equal(new[] { "gui_08" }, Run("press bbGame/btn0", "wait 0.5"));
        Assert.True(Shown("baseHome/bbGame"));
        Assert.True(Shown("Canvas/baseHome"));
        Assert.False(Shown("Canvas/baseRule"));

        // Back hides bbTop by 0.4 s but shows it again only at 0.55 s in total. By then bbGame has
        // closed and the title is back at (0, 50) at full scale.
        Assert.Equal(new[] { "gui_05" }, Run("press bbGame/btnBack", "wait 0.4"));
        Assert.False(Shown("baseHome/bbTop"));
        Run("wait 0.15");
        Assert.False(Shown("baseHome/bbGame"));
        Assert.True(Shown("baseHome/bbTop"));
        Assert.Equal("(0, 50)", Pos("baseTitle"));
        Assert.Equal(1f, title.localScale.x, 3);
    }
}
