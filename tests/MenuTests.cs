/*
 * Tests the in-game menu, the volume window, the achievements screen, the arm pose tool, model
 * blinking, and the save and answer-scoring classes. Most tests drive a GamePlayer through Run
 * commands, then check shown objects, texts, sprites, channel volumes and the sound names Run
 * returns. Some tests build bare objects and set private fields through Scene.Set before calling
 * game methods directly. Tests that save write files in the working directory, then make a new
 * GamePlayer to see the saved values come back on the next start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayerTest
{
    /// <summary>
    /// MenuShown returns visibility in this order, so expected arrays read home, restart, close,
    /// volume, end.
    /// </summary>
    static readonly string[] MenuBtns = { "btnHome", "btnRestart", "btnClose", "btnVol", "btnEnd" };

    bool[] MenuShown() => MenuBtns.Select(b => Shown("menuWin/" + b)).ToArray();

    /// <summary>
    /// Returns the label text, the slider value as text and the mute sprite name for panel i. The
    /// label is ten times the slider value, as slider 4 shown as "40".
    /// </summary>
    string[] Vol(int i) => new[] { TextOf("txtVol" + i), Obj("slider" + i).GetComponent<Slider>().value.ToString(), ImageOf("mute" + i).sprite.name };

    static void Near(Quaternion q, float x, float y, float z, float w)
    {
        // Each component must be within 0.001 of the expected value.
        Assert.Equal(new[] { x, y, z, w }, new[] { q.x, q.y, q.z, q.w }, (a, b) => Math.Abs(a - b) < 0.001f);
    }

    /// <summary>
    /// Presses through the home and rule screens into practice, waiting out each transition; later
    /// checks that need the doll or model in play start with it.
    /// </summary>
    void OpenPractice() => Run("press bbTop/btn1", "wait 1", "press bbRule/btn1", "wait 0.6");

    [Fact]
    public void MenuOpensOverTheScreenAndClosesBackToIt()
    {
        // Opening gives gui_05 then gui_02 and hides btnOpen and the home screen at once. The
        // window's scale animation ends between 0.1 s and 0.6 s.
        Assert.Equal(new[] { "gui_05", "gui_02" }, Run("press btnOpen"));
        Assert.False(Shown("btnOpen"));
        Assert.False(Shown("Canvas/baseHome"));
        Assert.True(Shown("menuWin"));
        Run("wait 0.1");
        Assert.NotEqual(Vector3.one, Obj("menuWin").transform.localScale);
        Run("wait 0.5");
        Assert.Equal(Vector3.one, Obj("menuWin").transform.localScale);

        // A click at (100, -200) keeps the window open and one at (500, 0) closes it, so the
        // window covers the first point and not the second.
        Run("click 100 -200");
        Assert.True(Shown("menuWin"));
        Run("click 500 0");
        Assert.False(Shown("menuWin"));
        Assert.True(Shown("btnOpen"));
        Assert.True(Shown("Canvas/baseHome"));

        Run("press btnOpen", "press btnClose");
        Assert.False(Shown("menuWin"));
        Assert.True(Shown("Canvas/baseHome"));

        Run("press btnOpen", "press btnEnd");
        // btnEnd goes through Application.Quit, which here only sets SceneRunner.QuitRequested.
        Assert.True(SceneRunner.QuitRequested);
    }

    [Fact]
    public void MenuButtonsFollowThePreviousStateAndHomeLeavesTheRules()
    {
        Run("press btnOpen");
        // From home only close, volume and end show; after practice, home shows too.
        Assert.Equal(new[] { false, false, true, true, true }, MenuShown());
        Run("press btnClose");

        OpenPractice();
        Run("press btnOpen");
        Assert.Equal(new[] { true, false, true, true, true }, MenuShown());
        Assert.False(Shown("Canvas/baseRule"));

        Run("press btnHome", "wait 0.55");
        // pnlHide is fully opaque at 0.55 s and still at 0.85 s, part-way at 2.05 s, and clear at
        // 3.55 s. The practice objects are gone from the start.
        Assert.Equal(1f, ImageOf("pnlHide").color.a);
        Assert.True(Shown("Canvas/baseHome"));
        Assert.True(Shown("bbTop"));
        Assert.False(Shown("bbRule"));
        Assert.False(Shown("Canvas/baseRule"));
        Assert.False(Shown("TehataDoll/doll"));
        Assert.False(Shown("mdlCtrl/model"));
        Assert.False(Shown("menuWin"));
        Assert.True(Shown("btnOpen"));
        Run("wait 0.3");
        Assert.Equal(1f, ImageOf("pnlHide").color.a);
        Run("wait 1.2");
        Assert.InRange(ImageOf("pnlHide").color.a, 0.1f, 0.9f);
        Run("wait 1.5");
        Assert.Equal(0f, ImageOf("pnlHide").color.a);

        // After a play that has ended only home and restart remain.
        Gc.SetGameState(CommDef.Gstat.Play);
        Gc.SetGameEnd(true);
        Run("press btnOpen");
        Assert.Equal(new[] { true, true, false, false, true }, MenuShown());
    }

    [Fact]
    public void VolumeWindowShowsSavedValuesAndOkKeepsThemForTheNextStart()
    {
        Run("press btnOpen", "press btnVol");
        Assert.False(Shown("menuWin"));
        Assert.True(Shown("volWin"));
        // Defaults are 10 on the first channel and 60 on the others, shown as labels and held as
        // volumes of label / 100.
        Assert.Equal(new[] { "10", "60", "60", "60" }, Enumerable.Range(0, 4).Select(i => TextOf("txtVol" + i)));
        Assert.Equal(new[] { 0.1f, 0.6f, 0.6f, 0.6f }, Channels.Select(a => a.volume));

        // Slider value 4 gives label 40 and volume 0.4, so one slider step is ten label units and
        // 0.1 of volume.
        Run("slide slider0 4");
        Assert.Equal(0.4f, Channels[0].volume, 5);
        Assert.Equal("40", TextOf("txtVol0"));
        Run("press btnOK");
        // OK writes SaveData1.bytes. The new GamePlayer reads it back, so channel 0 starts at 0.4
        // and the panel shows 40, 4 and vol_on.
        Assert.True(File.Exists("SaveData1.bytes"));
        Assert.False(Shown("volWin"));
        Assert.True(Shown("Canvas/baseHome"));
        Assert.True(Shown("btnOpen"));

        p = new GamePlayer();
        Assert.Equal(0.4f, Channels[0].volume, 5);
        Run("press btnOpen", "press btnVol");
        Assert.Equal(new[] { "40", "4", "vol_on" }, Vol(0));
    }

    [Fact]
    public void VolumePanelsMapToTheirChannelsAndMuteSilences()
    {
        Run("press btnOpen", "press btnVol", "slide slider1 3", "slide slider2 2");
        // The result shows slider1 at 3 setting channel 2 and slider2 at 2 setting channel 1, so
        // panels do not map to channels index for index.
        Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.6f }, Channels.Select(a => (float)Math.Round(a.volume, 5)));

        Assert.Equal(new[] { "gui_02" }, Run("press mute3"));
        Assert.Equal("vol_mute", ImageOf("mute3").sprite.name);
        Assert.Equal(0f, Channels[3].volume);
        // Moving a muted panel's slider unmutes it: the sprite returns to vol_on and the volume
        // follows the slider, here 0.8.
        Run("slide slider3 8");
        Assert.Equal(new[] { "80", "8", "vol_on" }, Vol(3));
        Assert.Equal(0.8f, Channels[3].volume, 5);

        Run("press mute0");
        Assert.Equal(0f, Channels[0].volume);
        // btnDefault gives gui_03, restores 10 and 60, and clears channel 0's mute.
        Assert.Equal(new[] { "gui_03" }, Run("press btnDefault"));
        Assert.Equal(new[] { "10", "1", "vol_on" }, Vol(0));
        Assert.Equal(new[] { "60", "6", "vol_on" }, Vol(1));
        Assert.Equal(new[] { 0.1f, 0.6f, 0.6f, 0.6f }, Channels.Select(a => (float)Math.Round(a.volume, 5)));
    }

    [Fact]
    public void AchievementsCountUpToTheSavedValues()
    {
        // The first argument is the value and the second the slot, so slot 0 holds 100 and slot 4
        // holds 40. Both are saved before the screen opens, and the other slots stay 0.
        Gc.svJ.Set_JskDat(100, 0);
        Gc.svJ.Set_JskDat(40, 4);
        Gc.svJ.Data_Save();

        Assert.Equal(new[] { "gui_08" }, Run("press btnJsk"));
        Assert.True(Shown("Canvas/baseHome"));
        // The screen switches between 0.5 s and 0.8 s after the press; by then slot 0 has begun
        // counting while slot 4 has not.
        var sounds = Run("wait 0.5", "wait 0.3");
        Assert.True(Shown("Canvas/baseJsk"));
        Assert.False(Shown("Canvas/baseHome"));
        Assert.NotEqual("0", TextOf("jsk0/txtPer"));
        Assert.Equal("0", TextOf("jsk4/txtPer"));

        sounds.AddRange(Run("wait 3"));
        Assert.Equal(new[] { "100", "0", "0", "0", "40" }, Enumerable.Range(0, 5).Select(i => TextOf($"jsk{i}/txtPer")));
        Assert.True(Shown("jsk0/imgAll"));
        Assert.False(Shown("jsk4/imgAll"));
        Assert.Equal(0.4f, ImageOf("jsk4/imgOk").fillAmount, 5);
        // Sorted so the check does not depend on the order the slots play their sounds in.
        Assert.Equal(new[] { "other_02", "other_02", "other_03" }, sounds.OrderBy(s => s));

        Assert.Equal(new[] { "gui_05" }, Run("press btnReturn"));
        Run("wait 0.5");
        Assert.True(Shown("Canvas/baseHome"));
        Assert.False(Shown("Canvas/baseJsk"));
    }

    [Fact]
    public void AchievementSlotStopsAtItsValueAndCelebrates100Once()
    {
        var sub = Obj("jsk1").GetComponent<JissekiSub>();
        Run("press btnJsk", "wait 3");
        // Counts slot 1 up to 30. The 150 samples of 0.0166 s, about 2.5 s in all, show it never
        // passes 30 and ends there.
        sub.DoProc(1, 30);
        var seen = new List<int>();
        for (int i = 0; i < 150; i++) { Run("wait 0.0166"); seen.Add(int.Parse(TextOf("jsk1/txtPer"))); }
        Assert.Equal(30, seen.Max());
        Assert.Equal(30, seen.Last());

        // Each round resets the slot with DoProc(0) and counts to 100, which must give exactly one
        // other_03 every time, the second round included.
        for (int round = 0; round < 2; round++)
        {
            sub.DoProc(0);
            Assert.Equal("0", TextOf("jsk1/txtPer"));
            Assert.False(Shown("jsk1/imgAll"));
            sub.DoProc(1, 100);
            var sounds = Run("wait 2.5");
            Assert.Single(sounds, "other_03");
            Assert.True(Shown("jsk1/imgAll"));
        }
    }

    [Fact]
    public void ArmToolSavesPosesThatTheDollUses()
    {
        dbgArm dbg = null;
        var parts = new Transform[3];
        // The callback builds a dbgArm with three parts during scene set-up. pose is given the
        // value 4 of its field's enum type, read by reflection.
        p = new GamePlayer(() =>
        {
            dbg = new GameObject("dbg", typeof(dbgArm)).GetComponent<dbgArm>();
            for (int i = 0; i < 3; i++) parts[i] = new GameObject("part" + i).transform;
            Scene.Set(dbg, "tranSm", parts);
            Scene.Set(dbg, "R_L", 0);
            var pose = typeof(dbgArm).GetField("pose", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            Scene.Set(dbg, "pose", Enum.ToObject(pose.FieldType, 4));
        });
        parts[0].rotation = new Quaternion(0.7071f, 0, 0, 0.7071f);
        parts[1].rotation = new Quaternion(0, 0.3827f, 0, 0.9239f);
        parts[2].rotation = new Quaternion(0, 0, -0.2588f, 0.9659f);
        // SaveProc writes ArmMove.bytes. The parts are then reset so LoadProc must turn them back:
        // part-way at 0.25 s and arrived by 0.55 s.
        dbg.SaveProc();
        Assert.True(File.Exists("ArmMove.bytes"));

        foreach (var t in parts) t.rotation = Quaternion.identity;
        dbg.LoadProc();
        Run("wait 0.25");
        Assert.InRange(parts[0].rotation.x, 0.1f, 0.6f);
        Run("wait 0.3");
        // The expected values are the saved ones at two decimals: 0.7071 becomes 0.71 and 0.9659
        // becomes 0.97.
        Near(parts[0].rotation, 0.71f, 0, 0, 0.71f);
        Near(parts[1].rotation, 0, 0.38f, 0, 0.92f);
        Near(parts[2].rotation, 0, 0, -0.26f, 0.97f);

        // A fresh player uses the saved file. After Right_Up, the doll's right shoulder, arm and
        // hand reach the three saved rotations.
        p = new GamePlayer();
        OpenPractice();
        Run("key Right_Up", "wait 0.5");
        Near(Obj("doll/R_shoulder").transform.rotation, 0.71f, 0, 0, 0.71f);
        Near(Obj("doll/R_arm").transform.rotation, 0, 0.38f, 0, 0.92f);
        Near(Obj("doll/R_hand").transform.rotation, 0, 0, -0.26f, 0.97f);
    }

    [Fact]
    public void ShownModelBlinksNowAndThen()
    {
        var face = Obj("model/face").GetComponent<SkinnedMeshRenderer>();
        int eye = (int)MdlParaDef.FaceList.fEnum.eye_Close, brow = (int)MdlParaDef.FaceList.fEnum.brw_Fun;
        // Every sample must have the brow weight at half the eye weight. Before practice, 360
        // frames (about 6 s) stay fully open.
        List<float> Sample(int frames) => Enumerable.Range(0, frames).Select(_ =>
        {
            Run("wait 0.0166");
            Assert.Equal(face.GetBlendShapeWeight(eye) / 2, face.GetBlendShapeWeight(brow));
            return face.GetBlendShapeWeight(eye);
        }).ToList();

        Assert.All(Sample(360), w => Assert.Equal(0f, w));
        OpenPractice();
        var seen = Sample(1200);
        // A blink starts where one sample is 0 and the next is above 0. Over 1200 frames (about 20
        // s), between 1 and 9 blinks must start, at least one closing fully to 100, and the last
        // sample must be open.
        int blinks = seen.Zip(seen.Skip(1), (a, b) => a == 0 && b > 0).Count(x => x);
        Assert.InRange(blinks, 1, 9);
        Assert.Equal(0f, seen.Last());
        Assert.Equal(100f, seen.Max());
    }

    [Fact]
    public void ArmPosesAreKeptToTwoDecimals()
    {
        var arm = new svmArm();
        arm.Data_Load();
        // Slots never set read as four zeros, not as identity.
        foreach (var q in arm.Get_ArmDat(1, 9)) Near(q, 0, 0, 0, 0);

        arm.Set_ArmDat(new List<Quaternion> { new Quaternion(0.126f, -0.333f, 0.004f, 0.999f), Quaternion.identity, new Quaternion(-0.5f, 0.5f, 0.5f, 0.5f) }, 1, 9);
        var got = arm.Get_ArmDat(1, 9);
        // Components are rounded to two decimals: 0.126 gives 0.13, -0.333 gives -0.33, 0.004
        // gives 0 and 0.999 gives 1. Slot (0, 9) is left at zeros.
        Near(got[0], 0.13f, -0.33f, 0, 1f);
        Near(got[1], 0, 0, 0, 1);
        Near(got[2], -0.5f, 0.5f, 0.5f, 0.5f);
        foreach (var q in arm.Get_ArmDat(0, 9)) Near(q, 0, 0, 0, 0);
    }

    [Fact]
    public void SaveFilesRoundTripAndRefuseOtherTypes()
    {
        var su = new SaveUty();
        su.SetPath("SaveData1.bytes");
        object data = "untouched";
        // Loading a missing file returns false and leaves data unchanged.
        Assert.False(su.Load(ref data));
        Assert.Equal("untouched", data);

        su.Save(new SaveManager1.SaveData { mute = new[] { true, false, false, true }, vol = new[] { 3, 0, 10, 7 } });
        Assert.True(su.Load(ref data));
        var sv = Assert.IsType<SaveManager1.SaveData>(data);
        Assert.Equal(new[] { true, false, false, true }, sv.mute);
        Assert.Equal(new[] { 3, 0, 10, 7 }, sv.vol);

        // A file saved from another type makes Load throw SerializationException rather than
        // return false.
        su.Save(new List<int> { 1, 2 });
        Assert.Throws<SerializationException>(() => su.Load(ref data));
    }

    [Fact]
    public void AnswerPercentagesRoundDownExceptAFullChart()
    {
        GameObject Go(params Type[] t) => new GameObject("a", t);
        var ans = Go(typeof(AnsCtrl)).GetComponent<AnsCtrl>();
        var per = Go(typeof(Text)).GetComponent<Text>();
        // AnsCtrl gets bare objects for its private fields before SetUp.
        Scene.Set(ans, "goAns", new[] { Go(), Go() });
        Scene.Set(ans, "grphBase", Go());
        Scene.Set(ans, "imgMtr", new[] { Go(typeof(Image)).GetComponent<Image>(), Go(typeof(Image)).GetComponent<Image>() });
        Scene.Set(ans, "txtPer", per);
        Scene.Set(ans, "txtANum", Go(typeof(Text)).GetComponent<Text>());
        ans.SetUp(Gc);

        // Sets the count, marks the first right answers as correct, then requires the quiz to be
        // over and the shown text to equal Get_AnsPer.
        int Score(int num, int right)
        {
            ans.Set_QuestNum(num);
            ans.Init();
            for (int i = 0; i < num; i++) ans.Meter_Upd(i < right);
            Assert.True(ans.IsQuestEnd());
            Assert.Equal(ans.Get_AnsPer().ToString(), per.text);
            return ans.Get_AnsPer();
        }
        // The results fit floor(100 / num) for each right answer. 100 / 49 floors to 2, so 48
        // right gives 96; 100 / 3 floors to 33, so 3 right give 99 and 2 give 66. Here only 49 of
        // 49 reaches 100.
        Assert.Equal(100, Score(49, 49));
        Assert.Equal(96, Score(49, 48));
        Assert.Equal(99, Score(3, 3));
        Assert.Equal(66, Score(3, 2));
    }
}
