/*
 * Controls whether the kana list panel, GUI_Cm.BaseObj[4], is shown and remembers the last
 * request. KanaBtn takes a kana code, plays a sound, and passes the code to Rule_3 through
 * procMain's RuleMain.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class kanaProc : MonoBehaviour
{
	//=================================
	//プライベート変数
	//=================================
    private GameController gc;
	/// <summary>
	/// Stored by SetBootMode; nothing in this class reads it.
	/// </summary>
	private int bootMode;
	private bool kanaDispFlg = false;
	//***************************************************************************
	//初期化処理
	//***************************************************************************
	#region SetUp
	public void SetUp(GameController GC) {					//初期化
        gc = GC;
	}
	#endregion
	//***************************************************************************
	//初期化メソッド
	//***************************************************************************
	#region Init
	public void Init() {									//初期化メソッド
		Disp_KanaList(false);								//五十音リストを見えなくする
	}
	#endregion
	//***************************************************************************
	//独自メソッド
	//***************************************************************************
	#region OriginalMethods
	//***************************************************************************
	//起動モードの設定
	//***************************************************************************
	#region SetBootMode
	public void SetBootMode(int mode) {
		bootMode = mode;
	}
	#endregion
	//***************************************************************************
	//カナリストの表示切り替え
	//***************************************************************************
	#region Disp_KanaList
	public void Disp_KanaList(bool disp) {					//五十音リスト表示領域
		// The flag is set along with the panel, so Is_KanaListDisp reports the last requested
		// visibility.
		kanaDispFlg = disp;									//リストの表示切り替え
        // GUI_Cm.BaseObj must hold at least five entries.
        gc.guicm.BaseObj[4].SetActive(kanaDispFlg);
    }
	#endregion
	//***************************************************************************
	//フラグ状態を返す
	//***************************************************************************
	#region Is_KanaListDisp
	public bool Is_KanaListDisp() {
		return kanaDispFlg;
	}
	#endregion
	//***************************************************************************
	//カナ列をクリックしたら発火する処理
	//***************************************************************************
	#region KanaBtn
	public void KanaBtn(string code) {
		gc.sp.PlayEffect_Gui("gui",1);
        // Reaches Rule_3 through gc.main.rm, so procMain.SetUp must have run.
        gc.main.rm.r3.OnKanaSelect(code);
    }
	#endregion
	#endregion
}
