/*
 * Runs the home screen: a title and three sub-panels (top, game, rule) held as homeSub objects.
 * Presses in a homeSub come back through BtnProc or RetBtnProc. These play a GUI sound and run
 * DOTween sequences that move the title and swap which panel is visible; choices on the rule panel
 * start play through procMain. Init must run first to fetch the title and panels from the home
 * base screen and to initialize each homeSub.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class homeCtrl : MonoBehaviour
{
    /// <summary>
    /// These values index hSub and match the baseKbn that each homeSub passes back, so the two must
    /// agree.
    /// </summary>
    private class hs
    {
        public const int Top = 0;
        public const int Game = 1;
        public const int Rule = 2;
    }

    const float TMove_Delay = 0.5f;     //Title移動の時間
    GameController gc;      //ゲームコントローラ
    procMain pm;
    RectTransform rectTitle;    //タイトル位置制御
    /// <summary>
    /// Index 0 centers the title at full size; index 1 moves it to (-300, 250) at 70% scale while a
    /// sub-panel is open.
    /// </summary>
    Vector2[] titlePos = { new Vector2(0f, 50f),       //シンプルの時
                            new Vector2(-300f, 400f - 150f), }; //メニューの時(タイトルがでかすぎるので左上にずらす)
    Vector3[] titleScl = { Vector3.one,                 //シンプルの時
                            Vector3.one * 0.7f }; //メニューの時
    RectTransform[] rectCap = new RectTransform[2]; //exp&bestscore表示用枠
    Tween[] twnCap = new Tween[2];                  //exp&bestscore表示用枠
    const int hsNum = 3;    //ホーム（トップ）画面Ｓｕｂ数
    homeSub[] hSub = new homeSub[hsNum];    //回数追加
    int btmIdx = 0;         //ボトムレベル
    int gMode;         //ゲームモード 
    /******************************************************************/
    /* 初期化 */
    public void Init(GameController GC)
    {
        gc = GC;
        pm = gc.main;

        /* Scriptから宛がうのを回避（同一Object内に持っていてもエラーある）*/
        GameObject myObj = gc.guicm.BaseObj[0];
        rectTitle = gc.uty.Get_Object("baseTitle", myObj).GetComponent<RectTransform>();
        rectTitle.gameObject.SetActive(true);

        /* Ｈｏｍｅ画面３ */
        hSub[hs.Top] = gc.uty.Get_Object("bbTop", myObj).GetComponent<homeSub>();
        hSub[hs.Game] = gc.uty.Get_Object("bbGame", myObj).GetComponent<homeSub>();
        hSub[hs.Rule] = gc.uty.Get_Object("bbRule", myObj).GetComponent<homeSub>();
        hSub[hs.Top].Init(gc);
        hSub[hs.Game].Init(gc);
        hSub[hs.Rule].Init(gc);
    }
    ///////////////////////////////////
    /* Home画面（ Modeの選択 ） */
    public void DispHome(bool defDisp)
    {
        // With defDisp false, the title and panel layout are left as they are and only the button
        // looks are reset.
        if (defDisp)
        {
            /* Title、ボタンの表示 */
            Disp_Title(0, false);
			for (int i = 0; i < hSub.Length; i++)
			{
                bool b = i.Equals(hs.Top);
                hSub[i].Disp(b);
			}
        }
        /* ボタン初期化 */
        Def_Button();
    }
	
	private void Def_Button(){
		/* ボタン初期化 */
		for (int i = 0; i < hSub.Length; i++){
			hSub[i].Def_Button();
		}
	}	

    /**********************************************
    Title位置調整 */
    private void Disp_Title(int mode, bool DoMove)
    {
        /* 位置移動時間 */
        float tDelay = (DoMove) ? TMove_Delay : 0f;
        // DoMove false gives a duration of 0, so the title jumps into place instead of animating.
        DOTweenModuleUI.DOAnchorPos(rectTitle, titlePos[mode], tDelay);
        rectTitle.DOScale(titleScl[mode], tDelay);

    }
	/////////////////////////////////////////////
    /* ボタンのイベント処理 */
    public void BtnProc(int kbn, int idx)
    {
        switch (kbn)
        {
            /* Ｔｏｐ画面からのボタン処理 */
            case hs.Top: OnTopBtn(idx); break;
            /* Ｇａｍｅ画面からのボタン処理 */
            case hs.Game: OnGameBtn(idx); break;
            /* ルール画面からのボタン処理 */
            case hs.Rule: OnRuleBtn(idx); break;
        }
    }

	//////////////////////////////////
    /* 画面詳細表示 */
    private void OnTopBtn(int idx){
		gc.sp.PlayEffect_Gui("gui",7);
        btmIdx = idx;
        // Button 0 opens the game panel; any other index opens the rule panel.
        int dispTgt = (idx.Equals(0)) ? hs.Game : hs.Rule;
		
		Sequence Seq = DOTween.Sequence();
		// After 0.3s the title starts its 0.5s move and the top panel hides. The second 0.5s wait
		// lets that move finish, so the new panel appears at 0.8s.
		Seq.AppendInterval(0.3f);
		Seq.AppendCallback(()=>{
			Disp_Title(1, true);
			hSub[hs.Top].Disp(false);
		});		
		Seq.AppendInterval(0.5f);
		Seq.AppendCallback(()=>{
			Def_Button();
			hSub[dispTgt].Disp(true);
		});
		
    }
    /* 戻るボタンの処理 */
    public void RetBtnProc(int kbn){
        gc.sp.PlayEffect_Gui("gui",5);
		Sequence Seq = DOTween.Sequence();
		// Going back runs the steps in reverse without the first wait. The panel hides and the
		// title starts returning at once, and the top panel reappears 0.5s later.
		Seq.AppendCallback(()=>{
            hSub[kbn].Disp(false);
			Disp_Title(0, true);
		});		
		Seq.AppendInterval(0.5f);
		Seq.AppendCallback(()=>{
			Def_Button();
			hSub[hs.Top].Disp(true);
		});	
	}
    /* ゲーム画面詳細表示 */
    private void OnGameBtn(int idx)
    {
		gc.sp.PlayEffect_Gui("gui",8);
    }

    /* ルール画面詳細表示 */
   private void OnRuleBtn(int idx)
    {
		gc.sp.PlayEffect_Gui("gui",8);
		pm.Start_Rule(idx);
    }
}
