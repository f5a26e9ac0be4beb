/*
 * Activates the base screen matching the current game state and hides the others, toggles one
 * extra element for the rule screen, then picks background music. Init must supply the
 * GameController first, since both methods read its state, GUI objects and sound player.
 */
using UnityEngine;

/* 画面遷移制御 */
public class DispChange : MonoBehaviour
{
    private GameController gc;

    ////////////////////////////////////
    /* 初期化 */
    public void Init(GameController GC)
    {
        gc = GC;
    }


    //////////////////////////////////////////
    /* 画面Object表示制御 */
    public void Chg_UI()
    {
        int gmMode = gc.GetGameState();
        // Pause and anything unknown map to -1, which hides all four base screens.
        int dispMode = (gmMode).Equals(CommDef.Gstat.None) ? -1 :
                       (gmMode).Equals(CommDef.Gstat.Home) ? 0 :
                       (gmMode).Equals(CommDef.Gstat.Play) ? 1 :
                       (gmMode).Equals(CommDef.Gstat.Rule) ? 2 :
                       (gmMode).Equals(CommDef.Gstat.Jsk) ? 3 :
                       (gmMode).Equals(CommDef.Gstat.Pause) ? -1 :
                                -1;

        // Index i lines up with dispMode, so Play gives 1 and activates BaseObj[1] while 0, 2 and
        // 3 are hidden; -1 hides all four.
        for (int i = 0; i < 4; i++)
        {
            bool b = (i).Equals(dispMode);
            gc.guicm.BaseObj[i].SetActive(b);
        }

        /* ルール画面ＡＯＮの時は画面基本要素に決定ボタン表示を付け加える */
        bool bFlg = gc.main.kp.Is_KanaListDisp();
        gc.guicm.BaseObj[4].SetActive(bFlg);

        Chg_Bgm();
    }

    /******************************
     BGM 変更 */
    public void Chg_Bgm()
    {
        int gmState = gc.GetGameState();
        string playBgmName;
        switch (gmState)
        {
            case CommDef.Gstat.None: playBgmName = ""; break;
            case CommDef.Gstat.Home: playBgmName = "00_home"; break;
            case CommDef.Gstat.Play:
                gc.GetGameMode();
                playBgmName = "01_mode1";
                break;
            case CommDef.Gstat.Rule:
            // Play, Rule and Jsk share one track, and PlayBgm skips a name equal to the current
            // one, so moving among these states does not restart it.
            case CommDef.Gstat.Jsk: playBgmName = "01_mode1"; break;
            case CommDef.Gstat.Pause: playBgmName = ""; break;
            default: playBgmName = "00_home"; break;
        }

        // None and Pause give an empty name and return here, so the track already playing keeps
        // running.
        if (playBgmName.Length.Equals(0)) return;
        gc.sp.Snd.PlayBgm(playBgmName);
    }
}
