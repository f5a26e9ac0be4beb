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
        // States 4 and anything unknown map to -1, which hides all four base screens.
        int dispMode = (gmMode).Equals(-1) ? -1 :
                       (gmMode).Equals(0) ? 0 :
                       (gmMode).Equals(1) ? 1 :
                       (gmMode).Equals(2) ? 2 :
                       (gmMode).Equals(3) ? 3 :
                       (gmMode).Equals(4) ? -1 :
                                -1;

        // Exactly one base object is shown at a time; with -1 none are.
        for (int i = 0; i < 4; i++)
        {
            bool b = (i).Equals(dispMode);
            gc.guicm.BaseObj[i].SetActive(b);
        }

        /* ルール画面ＡＯＮの時は画面基本要素に決定ボタン表示を付け加える */
        bool bFlg = gc.main.kp.Is_KanaListDisp();
        // Slot 4 is toggled on its own after the loop, so it can be shown together with a base
        // screen.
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
            // An empty name means keep whatever music is already playing.
            case -1: playBgmName = ""; break;
            case 0: playBgmName = "00_home"; break;
            case 1:
                // The returned mode is not used; every in-game state plays the same track.
                gc.GetGameMode();
                playBgmName = "01_mode1";
                break;
            case 2:
            case 3: playBgmName = "01_mode1"; break;
            case 4: playBgmName = ""; break;
            default: playBgmName = "00_home"; break;
        }

        // Stops here so PlayBgm is never given an empty name.
        if (playBgmName.Length.Equals(0)) return;
        gc.sp.Snd.PlayBgm(playBgmName);
    }
}
