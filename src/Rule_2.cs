/*
 * Picture-practice page with fifteen picture buttons, each holding an image and a frame found by
 * numbered child names. DispChange_R2 shows the TehataDoll, sets it to send for Rule2, and starts
 * mdlCtrl. When a picture code comes in through Sel_GengaList, every button is dimmed, and the
 * button mapped from that code is highlighted with a sound and an OK motion. Erase and unknown
 * codes light nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class Rule_2 : MonoBehaviour
{
    /// <summary>
    /// Numeric picture codes 1 to 15 that Chg_GgCode maps to button slots.
    /// </summary>
    private enum GgCode {
        Wof = 1,
        Heart = 2,
        BlackSmith = 3,
        Yaiba = 4,
        Kamki = 5,
        Sparkle = 6,
        Smoke = 7,
        Wind = 8,
        Hikari = 9,
        Momiji = 10,
        Hyou = 11,
        IceAge = 12,
        Midori = 13,
        Mizu = 14,
        Neko = 15
    }
    [SerializeField] private GameObject pnlBase;					            //パネル全体のオブジェクト
    private GameController gc;
    private TehataDoll doll;											//出題されるテガタドールの参照
	private Image[] imgGg = new Image[15];                                  //原画オブジェクトの画像
	private GameObject[] goWaku = new GameObject[15];                       //枠線のオブジェクト
	/// <summary>
	/// The default is white at half alpha; the selected colour below is fully opaque.
	/// </summary>
	private Color col_Def;                                                  //初期表示される色
	private Color col_Sel;                                                  //クリックされた時に遷移される色
    //=================================

    //***************************************************************************
    //R2用の初期化処理
    //***************************************************************************
    #region SetUp
    public void SetUp(GameController GC) {
        gc = GC;
		doll = gc.td;
		col_Def = new Color(1f,1f,1f,0.5f);
		col_Sel = new Color(1f,1f,1f,1.0f);
		// Set_GengaObj fills the arrays that Init and Sel_GengaList dereference, so SetUp must run
		// first.
		Set_GengaObj();
    }
    #endregion
    //***************************************************************************
    //初期化
    //***************************************************************************
    #region Init
    public void Init() {
		Def_GengaList();
	}
    #endregion
    //***************************************************************************
    //表示ページを原画練習に切り替え
    //***************************************************************************
    #region DispChange_R2
    public void DispChange_R2() {
		doll.Disp(true,0);
        doll.Set_ToSend(CommDef.GgSend.Rule2);
		// The model display is shown and started after the doll is configured.
		gc.mdlc.mdlDisp(true);
		gc.mdlc.DoStart();
    }
    #endregion
    //***************************************************************************
    //ページを閉じる
    //***************************************************************************
    #region CloseProc
    public void CloseProc() {
		doll.Disp(false,0);
	}
    #endregion
    //***************************************************************************
    //クリックされた時に色を遷移する
    //***************************************************************************
    #region Sel_GengaList
	public void Sel_GengaList(int ggCode) {
		// Erase returns before Def_GengaList runs, so the current highlight stays as it is.
		if(ggCode.Equals(CommDef.Gg.Erase)) {
			return;
		}
		// All buttons are reset first, so at most one is lit at a time.
		Def_GengaList();
		int buf = Chg_GgCode(ggCode);
		// Codes outside 1 to 15 give -1 and return here. All buttons stay dimmed, and no sound or
		// motion plays.
		if(buf<0) {
			return;
		}
		gc.sp.PlayEffect_Gui("gui",4);
		imgGg[buf].color = col_Sel;
		goWaku[buf].SetActive(true);
		gc.mdlc.DoMotionV2(CommDef.Mtn.Fst_OK,true);
	}
    #endregion
	//***************************************************************************
	//独自メソッド
	//***************************************************************************
	#region OriginalMethods
	//***************************************************************************
	//初期色に変更する
	//***************************************************************************
	#region Def_GengaList
	//=================================
	//初期色に変更する
	//=================================
	private void Def_GengaList() {
		for(int i =0;i<imgGg.Length;i++) {
			imgGg[i].color = col_Def;
			goWaku[i].SetActive(false);
		}
	}
    #endregion
	//***************************************************************************
	//オブジェを取得しておく
	//***************************************************************************
	#region Set_GengaObj
	//=================================
	//オブジェを取得しておく
	//=================================
	private void Set_GengaObj() {
        GameObject wk;
		for(int i =0;i<15;i++) {
            // Child names are 1-based, so slot i uses btnGg{i+1}. The frame and image are searched
            // under that button.
            wk = gc.uty.Get_Object(string.Format("btnGg{0}",(i+1)),pnlBase);
			goWaku[i] = gc.uty.Get_Object(string.Format("pnlGgWk{0}",(i+1)),wk);
			imgGg[i] = gc.uty.Get_Object(string.Format("imgGg{0}",(i+1)),wk).GetComponent<Image>();
		}
	}
	#endregion
	//***************************************************************************
	//原画のコードを数値に変換
	//***************************************************************************
	#region Chg_GgCode
	//=================================
	//原画のコードを数値に変換
	//=================================
	private int Chg_GgCode(int ggCode) {
        // The slot index equals the code for codes 3 to 14, and is the code minus one for codes 1
        // and 2. Neko, code 15, takes slot 2. For example, Heart 2 goes to slot 1 and Mizu 14 goes
        // to slot 14.
        return ggCode switch {
            (int)GgCode.Wof          =>0,
            (int)GgCode.Heart        =>1,
            (int)GgCode.Neko         =>2,
            (int)GgCode.BlackSmith   =>3,
            (int)GgCode.Yaiba        =>4,
            (int)GgCode.Kamki        =>5,
            (int)GgCode.Sparkle      =>6,
            (int)GgCode.Smoke        =>7,
            (int)GgCode.Wind         =>8,
            (int)GgCode.Hikari       =>9,
            (int)GgCode.Momiji       =>10,
            (int)GgCode.Hyou         =>11,
            (int)GgCode.IceAge       =>12,
            (int)GgCode.Midori       =>13,
            (int)GgCode.Mizu         =>14,
            _                       =>-1
        };
	}
    #endregion
    #endregion
}
