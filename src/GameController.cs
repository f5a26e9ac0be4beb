/*
 * Central MonoBehaviour that creates or looks up every shared helper and controller in Awake,
 * hands itself to each through SetUp or Init, and then acts as the hub they use to reach one
 * another. It keeps the current and previous game state, a mode value and an end flag, which other
 * classes read and write. Start shows the home screen and Update forwards each frame to procMain.
 * Screen moves such as home, pause, resume and achievements set the state first and then call
 * Change_UI. Several of them wait 0.5 s through DOTween before acting.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameController : MonoBehaviour {
	//=================================
	//パブリック変数
	//=================================
    //---------------------------------------------------|
    [System.NonSerialized] public GUI_Cm guicm;
    [System.NonSerialized] public procUty uty;
    [System.NonSerialized] public procTween tw;    
    [System.NonSerialized] public SoundPlay sp;
    [System.NonSerialized] public SaveManager1 sv1;
    [System.NonSerialized] public svmJsk svJ;
    [System.NonSerialized] public mdlCtrl mdlc;                       //動的モジュレイションのクラスの参照
    [System.NonSerialized] public homeCtrl home;
    [System.NonSerialized] public DispChange dc;
    [System.NonSerialized] public procMain main;
    [System.NonSerialized] public menuCtrl menu;
    [System.NonSerialized] public KanaRead kr;
    [System.NonSerialized] public Jisseki jsk;
    [System.NonSerialized] public svmArm svArm;
    [System.NonSerialized] public TehataDoll td;
    [System.NonSerialized] public GengaList gList;
    //---------------------------------------------------|
    private int gmState;						        //プロセスの参照
	/// <summary>
	/// Previous state. GamePause writes it, and RuleMain.ReturnTop sets it through SetGameStateMae.
	/// GameResume restores it, and procMain.CleanUpProc reads it to decide which pages to close.
	/// </summary>
	private int gmState_Mae;					        //直前のプロセスの参照
    /// <summary>
    /// While true, procMain ignores space-key and left-click input. RuleMain.Init clears it.
    /// </summary>
    private bool gameEndFlg;
    private int gmMode;
    //***************************************************************************
    //初期化するメソッド
    //***************************************************************************        
    //=================================
    //初期化
    //=================================
    #region Awake
    private void Awake() {
        //-----------------------|
        guicm = GetComponent<GUI_Cm>();
        uty = new procUty();
        tw = new procTween();
        sp = new SoundPlay(this);
        sv1 = new SaveManager1();
        svJ = new svmJsk();
        svArm = new svmArm();
        mdlc = GameObject.Find("mdlCtrl").GetComponent<mdlCtrl>();
        home = GameObject.Find("Ctrls").GetComponent<homeCtrl>();
        dc = GetComponent<DispChange>();
        main = new procMain();
        menu = uty.Get_Object("pnlMenu").GetComponent<menuCtrl>();
        kr = new KanaRead();
        jsk = GameObject.Find("Jisseki").GetComponent<Jisseki>();
        td = GameObject.Find("TehataDoll").GetComponent<TehataDoll>();
        gList = new GengaList();
        // Init runs only after every field above is assigned, because each SetUp receives this
        // controller and may read its other fields. For example, Rule_3.SetUp reads gc.td, gc.kr
        // and gc.main.kp.
        Init();
    }

    /// <summary>
    /// main.SetUp runs before kr.SetUp, so components set up under procMain can store the KanaRead
    /// reference, but its dictionaries are still empty at that point.
    /// </summary>
    private void Init() {
        mdlc.SetUp(this);
        home.Init(this);
        dc.Init(this);
        main.SetUp(this);
        menu.Init(this);
        kr.SetUp(this);
        jsk.Init(this);
        td.SetUp(this);
        gList.SetUp(this);
    }
    #endregion
    #region Start
    private void Start() {
        // Start runs after Awake, so the home screen is built only after Init has set up every
        // controller.
        HomeDispMain(true);
    }
	#endregion
	//***************************************************************************
	//毎フレーム実行
	//***************************************************************************
	#region Update
	private void Update() {
        // procMain.EveryProc forwards this frame to mdlCtrl.EveryProc.
        main.EveryProc();
	}
    #endregion
	//***************************************************************************
	//独自メソッド
	//***************************************************************************
	#region OriginalMethods
	//***************************************************************************
	//状態管理
	//***************************************************************************
	//=================================
	//ゲーム状態の操作
	//=================================
	#region SetGameState
	public void SetGameState(int state) {
		gmState = state;
	}
	#endregion
	#region GetGameState
	public int GetGameState() {
		return gmState;
	}
	#endregion
	#region SetGlgameState_Mae
	public void SetGameStateMae(int state) {
		gmState_Mae = state;
	}
	#endregion
	#region GetGlgameState_Mae
	public int GetGameStateMae() {
		return gmState_Mae;
	}
	#endregion
	#region SetGameMode
	public void SetGameMode(int mode) {
		gmMode = mode;
	}
	#endregion
	public int GetGameMode() {
		return gmMode;
	}
	//---------------------------------------------------|
	//---------------------------------------------------|
    public void SetGameEnd(bool flg) {
        gameEndFlg = flg;
    }
    public bool ChkGameEnd() {
        return gameEndFlg;
    }
	//***************************************************************************
	//画面推移処理
	//***************************************************************************
	#region POPUP MAIN
	//=================================
	//バーがクリックされたら、ポーズメニューが表示される
	//=================================
	public void MenuBtn() {
		// A second press while paused is ignored. Otherwise GamePause would copy Pause into
		// gmState_Mae, and GameResume would return to Pause.
		if(GetGameState().Equals(CommDef.Gstat.Pause)) {
			return;
		}
		sp.PlayEffect_Gui("gui",5);
		GamePause();
	}
	//=================================
	//ホーム画面へ戻る
	//=================================
	public void HomeDisp() {
		// After 0.5 s the Scene_Anten transition starts, home is rebuilt, and the menu is hidden.
		DOVirtual.DelayedCall(0.5f, () => {
			uty.Scene_Anten(0.5f,0f,2f);
			HomeDispMain(true);
			menu.HideMenu();
		});
	}
    public void HomeDispMain(bool defDisp) {
        // CleanUpProc acts on gmState_Mae. When home is reached from a pause taken on the rules
        // screen, that value is Rule, so the rule pages are closed.
        main.CleanUpProc();
		SetGameState(CommDef.Gstat.Home);
		Change_UI();
        // main.Init resets mdlCtrl and calls RuleMain.Init, which also clears the game-end flag.
        main.Init();
        home.DispHome(defDisp);
    }
    #endregion
    //***************************************************************************
    //UI要素の切り替え
    //***************************************************************************
    #region Change_UI
    public void Change_UI() {
		dc.Chg_UI();
	}
	#endregion
	//***************************************************************************
	//ポーズ
	//***************************************************************************
	#region GmaePause
	public void GamePause() {
		// The state is saved before being replaced by Pause, so GameResume can restore the screen
		// that was paused.
		gmState_Mae = gmState;
        gmState = CommDef.Gstat.Pause;
		menu.DispMenu();
		sp.PlayEffect_Gui("gui",2);
	}
	public void GameRestart() {
        // BGM stops at once. The transition and the menu hide follow 0.5 s later, and gmState is
        // not changed here.
        sp.Snd.StopSound(CommDef.AKbn.BGM);
        DOVirtual.DelayedCall(0.5f,() => {
			uty.Scene_Anten(0.5f,0f,2f);
			menu.HideMenu();
		});
	}
	//=================================
	//ポーズ前の画面に戻る
	//=================================
	public void GameResume() {
		// Restores the state saved by GamePause and reapplies the UI for it.
		gmState = gmState_Mae;
		Change_UI();
		menu.HideMenu();
	}
	#endregion
	//***************************************************************************
	//ボタン
	//***************************************************************************
	#region JskBtn
	//=================================
	//実績ボタンの切り替え
	//=================================
	public void JskBtn() {
		sp.PlayEffect_Gui("gui",8);
		// The effect sound plays immediately; the achievements screen switches after 0.5 s.
		DOVirtual.DelayedCall(0.5f,()=>{
			SetGameState(CommDef.Gstat.Jsk);
			Change_UI();
			jsk.DispInit();
		});
	}
	#endregion
	#endregion
}
