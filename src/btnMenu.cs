/*
 * Button handlers that forward a fixed code to menuCtrl.BtnFunc: 0 home, 1 restart, 2 close, 3
 * volume, 4 end.
 */
using UnityEngine;

/* メニューのボタン */
public class btnMenu : MonoBehaviour
{
    private menuCtrl mCtrl;

    void Start()
    {
        // menuCtrl must sit on the same GameObject.
        mCtrl = GetComponent<menuCtrl>();
    }

    /* ホーム画面に戻る */
    public void HomeBtn()
    {
        mCtrl.BtnFunc(0);
    }

    /* リスタート */
    public void RestartBtn()
    {
        mCtrl.BtnFunc(1);
    }

    /* メニューを閉じる */
    public void ClsMenuBtn()
    {
        mCtrl.BtnFunc(2);
    }

    /* 音量設定 */
    public void VolBtn()
    {
        mCtrl.BtnFunc(3);
    }

    /* 終了 */
    public void EndBtn()
    {
        mCtrl.BtnFunc(4);
    }
}
