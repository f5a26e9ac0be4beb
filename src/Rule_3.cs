/*
 * Kana-table page. DispChange_R3 shows the TehataDoll for Rule3 and hides the kana list. Then a
 * DOTween sequence initialises kanaProc and shows the page and mdlCtrl after 0.5 s, and shows the
 * list 3 s later. Choosing a row hides the list and centres kdp on that kana, with its neighbours
 * wrapping over 49 rows. It then shows the three characters and the picture slots for the middle
 * kana, and opens the button panel. Up/down keys and the < and > buttons move to a neighbour.
 * Genga_Progress checks each entered picture code in order against genList.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
public class Rule_3 : MonoBehaviour {
	//=================================
	//プロパティ
	//=================================
	public struct KanaDatPlus {                         //カナのインデックスによる管理にするための構造体
        public int kIdx;
        public CommDef.KanaDat kDat;
    }
    
    //=================================
    //パブリック変数
    //=================================
    [SerializeField] public Text[] txtKana = new Text[3];                           //近傍の3つのカナの文字表示用
    /// <summary>
    /// [0] is the &lt; button and [1] is the &gt; button, matching goNear.
    /// </summary>
    [SerializeField] public Image[] imgNear = new Image[2];                         //ボタンのイメージ
	[SerializeField] public GameObject[] goNear = new GameObject[2];                //ボタンのオブジェクト
    [SerializeField] public GameObject pnlBtn;                                      //変更ボタンを包み込むパネルのオブジェクト
    [SerializeField] public GameObject pnlMtn;                                      //原画表示用のパネルオブジェクト
	[SerializeField] public GameObject goPage;					                    //ページオブジェ
    [SerializeField] public GameObject goBtnTop;                                    //トップへ戻るボタン
    //=================================
    //プライベート変数
    //=================================
    private GameController gc;
	private TehataDoll doll;									                    //テガタドールの参照
	private kanaProc kp;
	private KanaRead kr;
	private Genga gen;
	/// <summary>
	/// Buttons are fully transparent by default; the focus colour below is white at 0.2 alpha.
	/// </summary>
	private Color col_Def;										                    //初期状態のボタンの色
	private Color col_Sel;										                    //フォーカスしたときのボタンの色
	/// <summary>
	/// Picture codes of the current kana in order. The list is empty until a kana is chosen, and
	/// Genga_Progress checks for that.
	/// </summary>
	private List<int> genList;									                    //正解の原画のコードを格納
    /// <summary>
    /// Position in genList of the next expected picture, which is also the number already matched.
    /// </summary>
    private int gL_Idx;											                    //原画を見る位置
	/// <summary>
	/// True only while the button panel is shown. Disp_BtnPanel keeps the two in step.
	/// </summary>
	private bool udKeyOK = false;								                    //上下キーが押された時の判定フラグ
    /// <summary>
    /// [1] is the current kana; [0] and [2] are its wrapped previous and next rows.
    /// </summary>
    private KanaDatPlus[] kdp = new KanaDatPlus[3];                                 //カナのインデックスによる管理にするための構造体
	//***************************************************************************
	//初期化処理
	//***************************************************************************
	#region SetUp
	public void SetUp(GameController GC) {
        gc = GC;
        doll = gc.td;
		kr = gc.kr;
		kp = gc.main.kp;
		// The Genga component is set up here, so its methods depend on Rule_3.SetUp having run.
		gen = GameObject.Find("Genga").GetComponent<Genga>();			//原画クラスの参照
        gen.SetUp(gc);                                                  //原画クラスの中身を初期化

		col_Def = new Color(1f,1f,1f,0f);							    //ボタンの色変数に初期色を代入
        col_Sel = new Color(1f,1f,1f,0.2f);                             //ボタンの色変数にフォーカス時の色を代入

		genList = new List<int>();									    //原画のコードを格納するリストの初期化
		udKeyOK = false;
	}
	#endregion
	//***************************************************************************
	//初期化メソッド
	//***************************************************************************
	#region Init
	public void Init() {
		// Picture slots are hidden and dimmed first, then the panel and picture area are hidden.
		gen.Init();
		DispInit();
	}
	//=================================
	//表示周りの初期化
	//=================================
	private void DispInit() {
		// Hiding the panel also clears udKeyOK, so up/down keys stop acting.
		Disp_BtnPanel(false);
        Disp_Genga(false);
	}
	#endregion
	//***************************************************************************
	//五十音表の表示用メソッド
	//***************************************************************************
	#region DispChange_R3
	//***************************************************************************
	//表示ページを五十音表に切り替え
	//***************************************************************************
	public void DispChange_R3() {											//表示ページを五十音表に切り替え
        Chg_KanaList(false);                                                //五十音表のリストを見えなくする
        kp.SetBootMode(1);
        doll.Disp(true,0);						                            //テガタドールの表示
		doll.Set_ToSend(CommDef.GgSend.Rule3);			                    //テガタドールの種類を送信
        //-------------------------------------------|
        //DoTween
        var seq = DOTween.Sequence();
        seq.AppendInterval(0.5f);
        seq.AppendCallback(()=>{
            // kp.Init hides the list again, so it stays hidden until the second callback.
            kp.Init();
            goPage.SetActive(true);
            gc.mdlc.mdlDisp(true);								            //動的モジュレイションの表示
            gc.mdlc.DoStart();
        });
        seq.AppendInterval(3f);
        seq.AppendCallback(()=>{
            Chg_KanaList(true);
        });
    }
	#endregion
	//***************************************************************************
	//戻るボタンで発火した際の処理
	//***************************************************************************
	#region ReturnProc
	private void ReturnProc() {
        // After 0.2 s the list shows again and the panel and pictures hide. genList and gL_Idx
        // keep their values until the next kana is chosen.
        DOVirtual.DelayedCall(0.2f, ()=>{
            Chg_KanaList(true);                                                             //五十音リスト画面を表示する                              
            DispInit();                                                     //画面の初期化
        });
    }
    #endregion
    //***************************************************************************
    //カナ列を選択した時の処理
    //***************************************************************************
    #region OnKanaSelect
    public void OnKanaSelect(string kCode) {                      //カナ列を選択した時の処理
		kp.Disp_KanaList(false);                                        //五十音リスト画面を非表示にする
		// kdp must be filled before KanaDispComm reads it.
		Keep_KanaDatByKCode(kCode);
        KanaDispComm();                                                 //3つのカナの文字を更新する
		Disp_Genga(true);                                               //原画を表示する
		Disp_BtnPanel(true);                                            //ボタンのパネルを表示する
	}
    #endregion
    //***************************************************************************
    //五十音表の変更ボタンで発火した際の処理
    //***************************************************************************
    #region Chg_NearKana
    private void Chg_NearKana(int idx) {                          //チェンジボタンが押されたときの処理
        // The chosen side slot becomes the centre and its neighbours are recomputed. For example,
        // with centre row 10, idx 2 makes row 11 the centre, with rows 10 and 12 beside it.
        Keep_KanaDatOnChg(idx);
        KanaDispComm();
	}
	#endregion
    #region KanaDispComm
    //=================================
    //見た目の部分(共通)
    //=================================
    private void KanaDispComm() {
        Set_KanaMoji();                                                 //カナの文字を設定する
        // genList is rebuilt and gL_Idx goes back to 0, dropping progress on the previous kana.
        // Set_GengaInfo then clears the lit slots to match.
        Keep_GengaList(kdp[1].kDat.GCode);
        gen.Set_GengaInfo(kdp[1].kDat);                                 //原画作成の準備をする
    }
    #endregion
    //***************************************************************************
    //トップ画面へ戻るボタンの表示切り替え
    //***************************************************************************
    #region Disp_BtnTop
    private void Disp_BtnTop(bool flg) {
        goBtnTop.SetActive(flg);
    }
    #endregion
    //***************************************************************************
    //閉じる
    //***************************************************************************
    #region CloseProc
    public void CloseProc() {
        // RuleMain.CloseProc calls this when leaving the rules screen.
        Chg_KanaList(false);
        Disp_BtnPanel(false);
        Disp_Genga(false);
    }
    #endregion
	//***************************************************************************
	//独自メソッド
	//***************************************************************************
	//***************************************************************************
	//カナを管理する構造体周辺のメソッド
	//***************************************************************************
	#region KanaDatPlus
	//***************************************************************************
	//カナ列をクリックした時の処理
	//***************************************************************************
	#region Keep_KanaDatByKCode
	//=================================
	//カナ列をクリックした時の処理
	//=================================
	private void Keep_KanaDatByKCode(string kCode) {
		// Ret_IdxByKana returns 0 for an unknown code, so an unknown row opens the first kana.
		kdp[1].kIdx = kr.Ret_IdxByKana(kCode);                  //カナ50音表クラスを参照し、先頭文字の50音のインデックスを代入
		Keep_KanaDatMain();
	}
	#endregion
	//***************************************************************************
	//切り替えボタンを押した時の処理
	//***************************************************************************
	#region Keep_KanaDatOnChg
	//=================================
	//切り替えボタンを押した時の処理
	//=================================
	private void Keep_KanaDatOnChg(int idx) {
		// The side slot's row is copied into the centre before Keep_KanaDatMain overwrites kdp[0]
		// and kdp[2].
		kdp[1].kIdx = kdp[idx].kIdx;
		Keep_KanaDatMain();
	}
	#endregion
	//***************************************************************************
	//カナ構造体の情報を格納
	//***************************************************************************
	#region Keep_KanaDatMain
	//=================================
	//カナ構造体の情報を格納
	//=================================
	private void Keep_KanaDatMain() {
		// Mode 0 asks for the previous row and mode 1 for the next, both wrapping.
		kdp[0].kIdx = Get_NearIdx(0,kdp[1].kIdx);
        kdp[2].kIdx = Get_NearIdx(1,kdp[1].kIdx);
		for(int i = 0;i<kdp.Length;i++) {
			// Ret_KanaByIdxV2 uses table order, not the shuffled list, so neighbours follow row
			// numbering.
			kdp[i].kDat = kr.Ret_KanaByIdxV2(kdp[i].kIdx);
		}
	}
	#endregion
	#endregion
	//***************************************************************************
	//表示周りのメソッド
	//***************************************************************************
	#region DispComm
	//***************************************************************************
	//カナの文字を設定する
	//***************************************************************************
	#region Set_KanaMoji
	//=================================
	//カナの文字を設定する
	//=================================
	private void Set_KanaMoji() {
		for(int i =0;i<kdp.Length;i++) {
			txtKana[i].text = kdp[i].kDat.KName;
		}
	}
	#endregion
	//***************************************************************************
	//原画の表示切り替え
	//***************************************************************************
	#region Disp_Genga
	//=================================
	//原画の表示切り替え
	//=================================
	private void Disp_Genga(bool flg) {							    //原画を作成準備が完了したら表示する
		pnlMtn.SetActive(flg);
	}
	#endregion
	//***************************************************************************
	//五十音リストの表示切り替え
	//***************************************************************************
	#region Chg_KanaList
	//=================================
	//五十音リストの表示切り替え
	//=================================
	private void Chg_KanaList(bool flg) {
		kp.Disp_KanaList(flg);
	}
	#endregion
	//***************************************************************************
	//ボタンのパネルの表示切り替え
	//***************************************************************************
	#region Disp_BtnPanel
	//=================================
	//ボタンのパネルの表示切り替え
	//=================================
	private void Disp_BtnPanel(bool flg) {
		pnlBtn.SetActive(flg);										    //パネルのオブジェを表示切り替え
		udKeyOK = flg;													//↑↓キーのフラグを切り替え
		if(!flg) {
			return;
		}
		// Showing the panel starts both side buttons inactive and transparent.
		KanaBtnCtrl(0,false);
		KanaBtnCtrl(1,false);
	}
	#endregion
	#endregion
	//***************************************************************************
	//前後のカナのインデックスを取得する
	//***************************************************************************
	#region Get_NearIdx
	//=================================
	//前後のカナのインデックスを取得する
	//=================================
	private int Get_NearIdx(int mode,int idx) {
		// Wraps over rows 0 to 48. The previous row of 0 is 48 and the next row of 48 is 0. Any
		// mode other than 0 counts as next; for example, idx 5 with mode 0 gives 4.
		if(mode.Equals(0) && idx.Equals(0)) {
			return 48;
		}
		else if(mode.Equals(0)) {
			return idx -1;
		}
		else {
			if(mode.Equals(1) && idx.Equals(48)) {
				return 0;
			}
			else {
				return idx +1;
			}
		}
	}
    #endregion
    //***************************************************************************
    //ボタンを押された時のイメージカラー変更用
    //***************************************************************************
    #region KanaBtnCtrl
    public void KanaBtnCtrl(int idx, bool DoActive) {
		goNear[idx].SetActive(DoActive);
		imgNear[idx].color = (DoActive)?(col_Sel):(col_Def);
	}
	#endregion
	//***************************************************************************
	//Listへ格納
	//***************************************************************************
	#region KeepGengaList
	//=================================
	//原画の中身を数値化してリストへ格納
	//=================================
	public void Keep_GengaList(string genStr) {
		// For example, "3-12" gives [3, 12]. int.Parse throws on a piece that is not a number.
		string[] sw = genStr.Split('-');
		genList.Clear();
		for(int i =0;i<sw.Length;i++) {
			genList.Add(int.Parse(sw[i]));
		}
		gL_Idx = 0;
	}
	#endregion
	//***************************************************************************
	//動的モジュレイションにキーを送信できるかの判定
	//***************************************************************************
	#region OnUpDownKeyPress
	//=================================
	//動的モジュレイションにキーを送信できるかの判定
	//=================================
	public void OnUpDownKeyPress(int mode) {
		if(!udKeyOK) {
			return;
		}
        // The key's mode is used as the button index: 0 goes to the previous kana and any other
        // value to the next.
        OnNearClick(mode);
	}
	#endregion
	//***************************************************************************
	//原画が正解かの判定
	//***************************************************************************
	#region Genga_Progress
	//=================================
	//原画が正解かの判定
	//=================================
	public void Genga_Progress(int ggCode) {
		// Erase is ignored and leaves progress unchanged; Def or Empty means no input and resets
		// progress.
		if(ggCode.Equals(CommDef.Gg.Erase)) {						                //(flgOFF)
			return;
		}
		if(ggCode.Equals(CommDef.Gg.Def)||ggCode.Equals(CommDef.Gg.Empty)) {	                //(入力なし)
			gen.Clear_Prog();
			gL_Idx = 0;
			return;
		}
		if(genList.Count.Equals(0)) {				                //(no kana shown yet)
			return;
		}
		// Codes must arrive in order. With genList [3, 12], entering 3 then 12 lights slots 0 and
		// 1 and completes. Entering 3 then 5 clears all slots and restarts from the first picture.
		if(!ggCode.Equals(genList[gL_Idx])) {		                //(不正解)
			gen.Clear_Prog();
			gL_Idx = 0;
			return;
		}
		gc.sp.PlayEffect_Gui("gui",4);
		// The slot at the current position is lit before the position advances.
		gen.Genga_Progress(gL_Idx);
		gL_Idx++;
		// The correct-answer effect plays once the last picture matches; gL_Idx restarts at 0 so
		// the same kana can be signalled again.
		if(gL_Idx.Equals(genList.Count)) {			                //(正解)
			gL_Idx = 0;
			gc.sp.PlayEffect_Eff("ans",1); 
			// The motion starts 0.5 s after the answer effect.
			DOVirtual.DelayedCall(0.5f,()=>{
				gc.mdlc.DoMotionV2(CommDef.Mtn.Fst_OK,true);
			});
		}
	}
	#endregion
	//***************************************************************************
	//以下1行 トップへ戻るボタンが押された時の処理
	//***************************************************************************
	#region ReturnBtn
	public void ReturnBtn() {									    //戻るボタン(ボタンパネル)
		gc.sp.PlayEffect_Gui("gui",1);
		ReturnProc();
    }
    #endregion
    //***************************************************************************
    //前後のカナのボタンの有効状態切り替え
    //***************************************************************************
    #region OnFocus
    public void OnFocusIn(int idx) {
		KanaBtnCtrl(idx,true);
		// Focusing one side button turns the other off. idx 0 turns off button 1, and any other
		// idx turns off button 0.
		KanaBtnCtrl(((idx.Equals(0))?(1):(0)),false);
	}
	public void OnFocusOut(int idx) {
		KanaBtnCtrl(idx,false);
    }
	#endregion
	//***************************************************************************
	//<,>ボタンを押した時の処理
	//***************************************************************************
	#region OnNearClick
	public void OnNearClick(int idx) {
		gc.sp.PlayEffect_Gui("gui",1);
		// Button 0 moves to kdp[0], the previous kana; any other button moves to kdp[2], the next
		// kana.
		int wk = (idx.Equals(0))?(0):(2);							//押されたボタンが<なら0,>なら2
        Chg_NearKana(wk);
		
	}
	#endregion
}
