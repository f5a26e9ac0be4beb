/*
 * Drives the rules screen end to end through the player, using button presses, key signals and
 * waits, then checks what is shown, which one-shot sounds played and what the model animator and
 * face do. Helpers open a rules page from home, send arm signals as keys followed by a settle
 * wait, read the three kana labels, and test whether a picture slot is lit. Record swaps the doll
 * processor's cut callback for a list, so the raw codes can be checked without the screens. Every
 * wait counts from the fresh scene built for each test.
 */
using System.Collections.Generic;
using System.Linq;
using MdlParaDef;
using UnityEngine;
using Xunit;

public class RulesTests : PlayerTest
{
    /// <summary>
    /// Presses the top button and waits 0.8 s, since the rules menu appears between 0.7 and 0.8 s.
    /// Then presses the page button and waits 0.5 s. Returns the one-shot sounds from both steps,
    /// so callers can look for the page's start sound.
    /// </summary>
    List<string> Open(int page) => Run("press bbTop/btn1", "wait 0.8", $"press bbRule/btn{page}", "wait 0.5");
    /// <summary>
    /// Sends each arm signal as a key in order, then waits 0.3 s once so poses, sounds and model
    /// states can settle. Sounds come back grouped by channel.
    /// </summary>
    List<string> Sign(params string[] keys) => Run(keys.Select(k => "key " + k).Append("wait 0.3").ToArray());
    /// <summary>
    /// For example, "オカキ" when カ is current with オ before it and キ after.
    /// </summary>
    string Kanas() => TextOf("kanaPrev") + TextOf("kanaNow") + TextOf("kanaNext");
    /// <summary>
    /// A slot is lit only when its frame shows and its picture is fully opaque; unlit pictures in
    /// these tests sit at alpha 0.5.
    /// </summary>
    bool Lit(int slot) => Shown($"gg{slot}/wakuGg") && ImageOf($"gg{slot}/imgGg").color.a == 1f;
    Animator Model => Obj("mdlCtrl/model").GetComponent<Animator>();
    /// <summary>
    /// Weight of the joy face shape: 60 while the success reaction plays, 0 once the model is back
    /// to Idle.
    /// </summary>
    float Joy => Obj("mdlCtrl/model/face").GetComponent<SkinnedMeshRenderer>().GetBlendShapeWeight((int)FaceList.fEnum.all_Joy);

    /// <summary>
    /// Replaces the first doll processor's cut callback, so every code it emits is appended to the
    /// returned list as later commands run.
    /// </summary>
    List<int> Record()
    {
        var codes = new List<int>();
        Gc.td.ggcProc[0].Cut = codes.Add;
        return codes;
    }

    [Fact]
    public void RulesButtonOpensTheControlsPage()
    {
        // The rules menu is still hidden at 0.7 s and shown by 0.8 s, with the top menu gone by
        // then.
        Assert.Equal(new[] { "gui_07" }, Run("press bbTop/btn1", "wait 0.7"));
        Assert.False(Shown("baseHome/bbRule"));
        Run("wait 0.1");
        Assert.True(Shown("baseHome/bbRule"));
        Assert.False(Shown("baseHome/bbTop"));

        // Page 0 follows the same pattern: hidden at 0.4 s, shown by 0.5 s, and the first channel
        // has switched to the rules music.
        Assert.Equal(new[] { "gui_08" }, Run("press bbRule/btn0", "wait 0.4"));
        Assert.False(Shown("Canvas/baseRule"));
        Run("wait 0.1");
        Assert.True(Shown("Canvas/baseRule"));
        Assert.False(Shown("Canvas/baseHome"));
        Assert.False(Shown("Canvas/baseKana"));
        Assert.Equal("01_mode1", Channels[0].clip.name);
        Assert.Equal("操作説明", TextOf("txtTitle"));
        Assert.True(Shown("page0"));
        Assert.False(Shown("page1"));
        Assert.False(Shown("page2"));
        Assert.True(Shown("hrfHide"));
        Assert.False(Shown("keyGuide"));
        Assert.Equal("(-300, 250)", Pos("baseTitle"));
    }

    [Fact]
    public void PicturePracticeLightsThePosedPictureAndTheModelReacts()
    {
        Assert.Contains("start_01", Open(1));
        Assert.Equal("原画練習", TextOf("txtTitle"));
        Assert.True(Shown("page1"));
        Assert.False(Shown("page0"));
        Assert.False(Shown("hrfHide"));
        Assert.True(Shown("TehataDoll/doll"));
        Assert.True(Shown("mdlCtrl/model"));
        Assert.Equal("Start", Model.state);
        Assert.True(Shown("keyGuide"));
        Assert.Equal("(-180, -70)", Pos("keyGuide"));

        // A single Right_Up is a listed pose for slot 2. It lights the picture and its frame and
        // plays the success trigger, which returns to Idle within a second with the joy weight
        // back to 0.
        Assert.Equal(new[] { "gui_04", "hata_01", "fstOK_01" }, Sign("Right_Up"));
        Assert.Equal(1f, ImageOf("imgGg2").color.a);
        Assert.True(Shown("pnlGgWk2"));
        Assert.Equal("trig_FOK", Model.state);
        Assert.Equal(60f, Joy);
        Run("wait 1");
        Assert.Equal("Idle", Model.state);
        Assert.Equal(0f, Joy);

        // Both arms down clears it.
        Assert.Equal(new[] { "hata_02" }, Sign("Right_Down"));
        Assert.Equal(0.5f, ImageOf("imgGg2").color.a);
        Assert.False(Shown("pnlGgWk2"));

        // The erase signal changes nothing; an unlisted pair clears.
        Sign("Right_Up");
        Assert.DoesNotContain("gui_04", Run("key Erase_Signal", "wait 1.2"));
        Assert.True(Shown("pnlGgWk2"));
        Sign("Left_TiltDown");
        Assert.False(Shown("pnlGgWk2"));
        Assert.Equal(0.5f, ImageOf("imgGg2").color.a);
    }

    [Fact]
    public void KanaChartShowsAKanaAndChecksItsPicturesInOrder()
    {
        Open(2);
        Assert.Equal("カナ50音表", TextOf("txtTitle"));
        Assert.True(Shown("page2"));
        Assert.False(Shown("hrfHide"));
        Assert.False(Obj("keyGuide").activeSelf);
        Assert.Equal("(320, -200)", Pos("keyGuide"));
        // The kana list appears between 3.3 and 3.6 s after the page opens.
        Run("wait 3.3");
        Assert.False(Shown("Canvas/baseKana"));
        Run("wait 0.3");
        Assert.True(Shown("Canvas/baseKana"));
        // A picture signalled on the list, before any kana is shown, is passed over without an error.
        int errors = Debug.errorCount;
        Sign("Right_Up");
        Assert.Equal(errors, Debug.errorCount);

        // カ takes two pictures, so slots 0 and 1 are filled, slot 2 is hidden and the panel sits
        // at x 580. Compare 815 for one picture.
        Assert.Equal(new[] { "gui_01" }, Run("press baseKana/カ"));
        Assert.False(Shown("Canvas/baseKana"));
        Assert.Equal("オカキ", Kanas());
        Assert.Equal("r_genga07", ImageOf("gg0/imgGg").sprite.name);
        Assert.Equal("r_genga03", ImageOf("gg1/imgGg").sprite.name);
        Assert.False(Shown("gg2"));
        Assert.Equal("(580, 0)", Pos("Genga/pnlBase"));
        Assert.True(Shown("pnlBtn"));

        // 7 is the pair 4-2, 3 the pair 1-3.
        Assert.Contains("gui_04", Sign("Right_Up", "Left_Side"));
        Assert.True(Lit(0));
        Assert.False(Lit(1));
        // Lowering only the left arm breaks the pair. Raising it again relights slot 0 because the
        // right arm is still up.
        Sign("Left_Down");
        Assert.False(Lit(0));
        Sign("Left_Side");
        Assert.True(Lit(0));
        Sign("Right_Down", "Left_Down");
        Assert.False(Lit(0));

        Sign("Right_Up", "Left_Side");
        // The second pair lights slot 1 and, being the last picture, plays the answer sound. The
        // model's success trigger only shows after a further 0.5 s.
        var s = Sign("Right_TiltDown", "Left_TiltUp");
        Assert.Contains("gui_04", s);
        Assert.Contains("ans_01", s);
        Assert.True(Lit(0) && Lit(1));
        Assert.NotEqual("trig_FOK", Model.state);
        Run("wait 0.5");
        Assert.Equal("trig_FOK", Model.state);

        // After the last picture a signal that is not both-down starts over, and the kana can be signalled again.
        Sign("Right_Down");
        Assert.False(Lit(0));
        Sign("Right_Up", "Left_Side");
        Assert.True(Lit(0));
        Assert.Contains("ans_01", Sign("Right_TiltDown", "Left_TiltUp"));
    }

    [Fact]
    public void KanaChartStepsToNeighboursAndReturnsToTheList()
    {
        Open(2);
        Run("wait 3.6", "press baseKana/カ");
        // The next button and the down key step forward one kana, and the previous button and the
        // up key step back, each with the same click sound.
        Assert.Equal(new[] { "gui_01" }, Run("press btnNext"));
        Assert.Equal("カキク", Kanas());
        Assert.Equal("r_genga09", ImageOf("gg1/imgGg").sprite.name);
        Run("press btnPrev");
        Assert.Equal("オカキ", Kanas());
        Assert.Equal(new[] { "gui_01" }, Run("key OnDownKey"));
        Assert.Equal("カキク", Kanas());
        Run("key OnUpKey");
        Assert.Equal("オカキ", Kanas());

        // Hovering one arrow shows only its own glow and sets its alpha to 0.2, while the other
        // arrow drops to alpha 0.
        Run("hover btnNext");
        Assert.True(Shown("lightNext"));
        Assert.Equal(0.2f, ImageOf("btnNext").color.a);
        Run("hover btnPrev");
        Assert.True(Shown("lightPrev"));
        Assert.False(Shown("lightNext"));
        Assert.Equal(0f, ImageOf("btnNext").color.a);

        // The list returns within 0.2 s with the button and motion panels closed. The last kana
        // stays in the labels.
        Assert.Equal(new[] { "gui_01" }, Run("press btnReturn"));
        Assert.False(Shown("Canvas/baseKana"));
        Run("wait 0.2");
        Assert.True(Shown("Canvas/baseKana"));
        Assert.False(Shown("pnlBtn"));
        Assert.False(Shown("pnlMtn"));
        // Without the button panel the up and down keys do nothing.
        Assert.Empty(Run("key OnDownKey"));
        Assert.Equal("カ", TextOf("kanaNow"));
    }

    [Fact]
    public void KeyGuideButtonAndSwitchFlipTheGuide()
    {
        Open(2);
        Run("wait 0.6");
        Assert.False(Obj("keyGuide").activeSelf);
        Assert.Equal("keyBtn_0", ImageOf("btnKeyDisp").sprite.name);
        Assert.Equal(new[] { "gui_03" }, Run("press btnKeyDisp"));
        Assert.True(Shown("keyGuide"));
        Assert.Equal("keyBtn_1", ImageOf("btnKeyDisp").sprite.name);

        // Each switch press moves the ball between x -35 and 35, toggling disp1 and the bar sprite
        // together.
        Assert.Equal(new[] { "gui_04" }, Run("press btnSwitch", "wait 0.2"));
        Assert.Equal("(-35, 0)", Pos("ball"));
        Assert.False(Shown("disp1"));
        Assert.Equal("bar_0", ImageOf("bar").sprite.name);
        Run("press btnSwitch", "wait 0.2");
        Assert.Equal("(35, 0)", Pos("ball"));
        Assert.True(Shown("disp1"));
        Assert.Equal("bar_1", ImageOf("bar").sprite.name);

        Run("press btnKeyDisp");
        Assert.False(Obj("keyGuide").activeSelf);
        Assert.Equal("keyBtn_0", ImageOf("btnKeyDisp").sprite.name);
    }

    [Fact]
    public void SpaceKeyDropsBothArms()
    {
        Open(1);
        Sign("Right_Up", "Left_Up");
        Assert.True(Shown("pnlGgWk13"));
        // The space key drops both raised arms, playing one drop sound per arm, and clears the
        // both-up pose frame.
        Assert.Equal(new[] { "hata_02", "hata_02" }, Run("key OnSpaceKey", "wait 0.3"));
        Assert.False(Shown("pnlGgWk13"));
    }

    [Fact]
    public void TopButtonReturnsHomeAndClosesThePages()
    {
        Open(2);
        Run("wait 3.6", "press btnKeyDisp", "press baseKana/カ");
        // The rules screen stays up for 0.4 s and home is back by 0.5 s with the home music. The
        // kana list, panels, guide, doll and model are all off, so a later visit starts clean.
        Assert.Equal(new[] { "gui_05" }, Run("press btnTop", "wait 0.4"));
        Assert.True(Shown("Canvas/baseRule"));
        Run("wait 0.1");
        Assert.True(Shown("Canvas/baseHome"));
        Assert.True(Shown("baseHome/bbRule"));
        Assert.False(Shown("Canvas/baseRule"));
        Assert.Equal("00_home", Channels[0].clip.name);
        Assert.False(Shown("Canvas/baseKana"));
        Assert.False(Obj("pnlBtn").activeSelf);
        Assert.False(Obj("pnlMtn").activeSelf);
        Assert.False(Obj("keyGuide").activeSelf);
        Assert.False(Shown("TehataDoll/doll"));
        Assert.False(Shown("mdlCtrl/model"));
    }

    [Fact]
    public void DollGivesOneCodeAPairWith99ForUnlistedAnd20ForErase()
    {
        var codes = Record();
        Sign("Right_Up", "Left_Side");
        Sign("Left_TiltDown");
        Run("key Erase_Signal", "wait 1.2");
        // Right_Up and Left_Side sent before one wait give the single pair code 7 and no separate
        // code for the right arm. The unlisted pair then gives 99, and the erase signal 20.
        Assert.Equal(new[] { 7, 99, 20 }, codes);
    }

    [Fact]
    public void DollSendsNothingForAMovingOrAlreadyPosedArm()
    {
        var codes = Record();
        // Right_Side sent while the right arm is still rising is dropped, so only code 2 and one
        // flag sound come out. A repeated Right_Up on the posed arm emits nothing.
        Assert.Equal(new[] { "hata_01" }, Sign("Right_Up", "Right_Side"));
        Assert.Equal(new[] { 2 }, codes);
        Assert.Empty(Sign("Right_Up"));
        Assert.Equal(new[] { 2 }, codes);
    }

    [Fact]
    public void NeighbourRingWrapsAtBothEnds()
    {
        Open(2);
        Run("wait 3.6", "press baseKana/ア");
        // ア is ring row 0, so its previous neighbour wraps to the last row ゜. Stepping back from ア
        // puts ゜ in the middle with ゛ before it.
        Assert.Equal("゜アイ", Kanas());
        Run("press btnPrev");
        Assert.Equal("゛゜ア", Kanas());
    }

    [Fact]
    public void PicturePanelSitsByThePictureCount()
    {
        Open(2);
        Run("wait 3.6", "press baseKana/ク");
        // One picture places the panel at x 815. ネ fills at least four slots and moves it to x
        // 110.
        Assert.Equal("(815, 0)", Pos("Genga/pnlBase"));
        Assert.True(Shown("gg0"));
        Assert.False(Shown("gg1"));
        Run("press btnReturn", "wait 0.3", "press baseKana/ネ");
        Assert.Equal("(110, 0)", Pos("Genga/pnlBase"));
        Assert.True(Shown("gg3"));
    }

    [Fact]
    public void KanaTableHas49RingRowsAndSplitsMarkedKana()
    {
        // Reads every ring row by index, 0 through 48.
        var rows = Enumerable.Range(0, 49).Select(i => Gc.kr.Ret_KanaByIdxV2(i)).ToList();
        Assert.Equal("ア", rows[0].KName);
        Assert.Equal("゜", rows[48].KName);
        Assert.Equal(49, rows.Select(r => r.KName).Distinct().Count());
        // No ring row's code starts with B or P, and "Z2" maps to the last index, 48.
        Assert.DoesNotContain(rows, r => r.KCode.StartsWith("B") || r.KCode.StartsWith("P"));
        Assert.Equal(48, Gc.kr.Ret_IdxByKana("Z2"));
        // A marked kana such as ガ splits into its base kana カ followed by the mark ゛.
        Assert.Equal(new[] { "ア", "カ", "゛" }, Gc.kr.Chg_MojiToKanaDat("アガ").Select(k => k.KName));
    }
}
