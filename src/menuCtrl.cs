/*
 * Controls the in-game menu panel and its volume sub-panel: opening and closing them, choosing
 * which buttons show, and dispatching button codes from btnMenu. menuDisp and the volume panel's
 * vSetDisp together report whether any panel is up.
 */
using UnityEngine;
using DG.Tweening;

public class menuCtrl : MonoBehaviour
{
    GameController gc;
    GUI_Menu gui;
    VolSetting vol;
    bool menuDisp;

    /* 初期化　全ての親から */
    public void Init(GameController GC)
    {
        gc = GC;
        gui = gameObject.GetComponent<GUI_Menu>();
        // Requires a scene object named volCtrl with VolSetting. Stored volumes are applied, and
        // the menu starts hidden.
        vol = GameObject.Find("volCtrl").GetComponent<VolSetting>();
        vol.Init(gc);
        vol.VolumeSetAll();
        HideMenu();
    }

    /* メニューの中身 */
    public void BtnFunc(int mode)
    {
		gc.sp.PlayEffect_Gui("gui",2);
        switch (mode)
        {
            case 0: gc.HomeDisp(); break;
            case 1: gc.GameRestart(); break;
            case 2: gc.GameResume(); break;
            case 3: DispVolMenu(); break;
            case 4:
                /* 画面下のgui_Result内の終了ボタン */
                gc.uty.gameEnd();
                break;
            default:
                break;
        }
    }

    /* メニュー表示 */
    public void DispMenu()
    {
        MenuBtnDisp(false);

        gui.pnlMenu.SetActive(true);
        gui.pnlMenu.transform.DOPunchScale(Vector2.one * 0.2f, 0.5f, 3,1f);
        gc.Change_UI();

        DispBtn();
        menuDisp = true;
    }

    /* メニューを開くボタン 表示・非表示 */
    public void MenuBtnDisp(bool flg)
    {
        gui.btnMenu.SetActive(flg);
    }

    /* Modeによって表示ボタンを変える */
    private void DispBtn()
    {
        // Buttons follow the state read by GetGameStateMae. Home is hidden when that state is
        // Home, restart shows only in Play, and close and volume are hidden only in Play once
        // ChkGameEnd is true.
        int gameStateKbn = gc.GetGameStateMae();
        bool b = (gameStateKbn).Equals(CommDef.Gstat.Home);
        gui.btns[0].SetActive((!b));    //ホーム画面に戻る

        b = (gameStateKbn).Equals(CommDef.Gstat.Play);
        gui.btns[1].SetActive(b);       //リスタート

        b = ((gameStateKbn).Equals(CommDef.Gstat.Play) && gc.ChkGameEnd()) ? false : true;
        gui.btns[2].SetActive(b);       //戻る

        b = ((gameStateKbn).Equals(CommDef.Gstat.Play) && gc.ChkGameEnd()) ? false : true;
        gui.btns[3].SetActive(b);       //音量設定

    }

    /* メニューを閉じる */
    public void HideMenu()
    {
        MenuBtnDisp(true);

        gui.pnlMenu.SetActive(false);
        menuDisp = false;

        // panelClose is called on every hide and is told whether the volume panel was showing.
        bool closeFlg = (NowVolPanelDisp()) ? true : false;
        /* 音量設定の窓が表示されているなら先に消す */
        vol.panelClose(closeFlg);
    }

    /* 音量設定メニュー表示 */
    public void DispVolMenu()
    {
        // menuDisp stays true here, so NowPanelDisp still reports a panel while only the volume
        // window is open.
        gui.pnlMenu.SetActive(false);
        vol.panelDisp();
    }

    /* 音量設定金土なにかしらが表示されているならTrue */
    public bool NowPanelDisp()
    {
        return (vol.vSetDisp || menuDisp) ? true : false;
    }

    /* 音量設定だけ */
    public bool NowVolPanelDisp()
    {
        return (vol.vSetDisp) ? true : false;
    }
}
