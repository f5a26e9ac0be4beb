/*
 * Plain class owned by GameController. It finds the Rule and Kana components, sets them up, and
 * routes per-frame work and input to them according to game state. The space key drops every block
 * through TehataDoll, but only in Rule state while the doll is shown and the game has not ended.
 * Up/down keys reach RuleMain only in Rule state. A left click during Pause resumes unless the
 * pointer check for "Ctrl" reports a hit. CleanUpProc closes the rule pages when the previous
 * state was Rule.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;
public class procMain
{
	//=================================
	//プライベート変数
	//=================================
	private GameController gc;
    public RuleMain rm;
    public kanaProc kp;
    
	//***************************************************************************
	//初期化処理
	//***************************************************************************
	#region SetUp
	public void SetUp(GameController GC) {
        gc = GC;
        rm = GameObject.Find("Rule").GetComponent<RuleMain>();
        // kp is assigned before rm.SetUp, because Rule_3.SetUp reads gc.main.kp.
        kp = GameObject.Find("Kana").GetComponent<kanaProc>();
        rm.SetUp(gc);
        kp.SetUp(gc);
    }
	#endregion
	//***************************************************************************
	//初期化メソッド
	//***************************************************************************
	#region Init
	public void Init() {
		// mdlCtrl is reset before RuleMain.Init resets its pages.
		gc.mdlc.mdlInit();
        rm.Init();
	}
	#endregion
	//***************************************************************************
	//毎フレームでの処理
	//***************************************************************************
	#region EveryProc
	public void EveryProc() {
		gc.mdlc.EveryProc();
	}
    #endregion
    //***************************************************************************
    //ルール表へ向かう
    //***************************************************************************
    #region Start_Rule
    public void Start_Rule(int idx) {
        // The page appears 0.5 s after the request.
        DOVirtual.DelayedCall(0.5f,()=>{
            rm.DispProc(idx);
        });
    }
    #endregion
	//***************************************************************************
	//ルールを閉じる時の処理
	//***************************************************************************
	#region CleanUp
	public void CleanUpProc() {
        // This reads the previous state, not the current one. Only Rule needs closing work; every
        // other case does nothing.
        switch(gc.GetGameStateMae()) {
            case CommDef.Gstat.Home:
				break;
			case CommDef.Gstat.Rule:
				rm.CloseProc();
				break;
			case CommDef.Gstat.Pause:
				break;
			case CommDef.Gstat.Jsk:
				break;
			default:
				break;
        }
    }
	#endregion
	//***************************************************************************
	//独自メソッド
	//***************************************************************************
	#region OriginalMethods
	
	//***************************************************************************
	//エンターキーが押された場合の処理
	//***************************************************************************
	#region OnEnterKeyPress
	public void OnEnterKeyPress() {
	}
	#endregion
	//***************************************************************************
	//スペースキーが押された場合の処理(動的モジュレイションにキーを送信)
	//***************************************************************************
	#region OnSpaceKeyPress
	public void OnSpaceKeyPress() {								//ブロック積みで全てのブロックを落とす処理
		// Checked in order: the doll must be shown, the game must not have ended, and the state
		// must be Rule.
		if(!gc.td.IsDisp()) {
			return;
		}
		if(gc.ChkGameEnd()) {
			return;
		}
		int state = gc.GetGameState();
		if(state.Equals(CommDef.Gstat.Rule)) {
			gc.td.DoAllDown();
		}
	}
	#endregion
	//***************************************************************************
	//左クリックがされた時の処理
	//***************************************************************************
	#region KeyDown_LeftBtn
	public void OnLeftBtnPress() {									//左クリック
		if(gc.ChkGameEnd()) {
			return;
		}
		if(gc.GetGameState().Equals(CommDef.Gstat.Pause)) {
			ResumeByClick();
		}
	}
	private void ResumeByClick() {
		var mouse = Mouse.current;
		// Mouse.current is null when no mouse is present, and click-to-resume is then skipped.
		if(mouse == null) {
			return;
		}
		// Resume happens only when this check returns false for the pointer's current position.
		bool bl = gc.uty.IsPointerOverUIObject(mouse.position.ReadValue(),"Ctrl");
		if(!bl) {
			gc.GameResume();
		}
	}
	#endregion
	//***************************************************************************
	//上下キーが押された時の処理
	//***************************************************************************
	#region OnUpDownKeyPress
	public void OnUpDownKeyPress(int mode) {
		if(!gc.GetGameState().Equals(CommDef.Gstat.Rule)) {
			return;
		}
        rm.OnUpDownKeyPress(mode);
	}
	#endregion
	#endregion
}
