/*
 * Shows up to four picture slots for one kana. Each slot has a frame and an image, found by child
 * name under a slot panel. Rule_3 calls SetUp once and then calls Set_GengaInfo for each kana.
 * Set_GengaInfo parses the dash-separated picture code, hides every slot, shifts the panel
 * according to the count, and fills the first slots with sprites from GengaList. Genga_Progress
 * lights one slot (frame on, full alpha) as each picture is matched, and Clear_Prog dims them all
 * again without hiding them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Genga : MonoBehaviour {
	//=================================
	//プロパティ
	//=================================
	public struct GengaObj {
		public GameObject goBase;							        //原画の枠オブジェ
		public GameObject goWaku;							        //枠の線のオブジェ
		public Image imgGg;									        //原画の画像
	}
	//=================================
	//パブリック変数
	//=================================
    [SerializeField] private GameObject pnlBase;						    //パネル全体
    /// <summary>
    /// Four slot roots; index i becomes ggObj[i].
    /// </summary>
    [SerializeField] private GameObject[] pnlGg = new GameObject[4];        //pnlゲンガタグ
    //=================================
    //プライベート変数
    //=================================
    private GameController gc;
    private GengaObj[] ggObj = new GengaObj[4];				            //原画のオブジェ情報
	/// <summary>
	/// [0] is the half-alpha dim colour and [1] is the opaque lit colour.
	/// </summary>
	private Color[] colGg = new Color[2];					            //原画の点灯色用
	/// <summary>
	/// Indexed by picture count minus one. One picture puts the panel at x 815, two at 580, three
	/// at 345, and four at 110.
	/// </summary>
	private float[] POS_X = new float[4] {								//位置調整用
		815f,580f,345f,110f			 
	};											
	private const string NM_Waku = "wakuGg";				            //オブジェ名定数
	private const string NM_Img = "imgGg";					            //オブジェ名定数
    private CanvasGroup cvg;                                            //フェード用のコンポーネント
	//***************************************************************************
	//初期化
	//***************************************************************************
	#region SetUp
	public void SetUp(GameController GC) {
        gc = GC;
		// SetUp must run before any other method here, since they all dereference these slot
		// fields.
		for(int i = 0;i<ggObj.Length;i++) {                             //原画のオブジェの参照を取得する
			ggObj[i].goBase = pnlGg[i];						            //原画のオブジェを取得
			ggObj[i].goWaku = gc.uty.Get_Object(NM_Waku,ggObj[i].goBase);		    //原画の枠線のオブジェを取得
			ggObj[i].imgGg = gc.uty.Get_Object(NM_Img,ggObj[i].goBase).GetComponent<Image>();				//原画の画像を参照しておく
		}
        cvg = pnlBase.GetComponent<CanvasGroup>();                      //CanvasGroupを参照しておく
        colGg[0] = new Color(1f,1f,1f,0.5f);				            //原画点灯(消灯寄り)
		colGg[1] = new Color(1f,1f,1f,1.0f);				            //原画点灯
	}
	#endregion
	//***************************************************************************
	//オブジェの初期化
	//***************************************************************************
	//=================================
	//オブジェの初期化
	//=================================
	#region Init
	public void Init() {
        // Every slot is hidden and dimmed, so only the slots GengaSet reactivates are shown.
        for(int i = 0;i<4;i++) {
            ggObj[i].goWaku.SetActive(false);
		    ggObj[i].goBase.SetActive(false);
            ggObj[i].imgGg.color = colGg[0];
        }
	}
	#endregion
	//***************************************************************************
	//原画の準備
	//***************************************************************************
	//=================================
	//原画の準備
	//=================================
	#region Set_GengaInfo
	public void Set_GengaInfo(CommDef.KanaDat kd) {
		// For example, "3-12" becomes [3, 12]. int.Parse throws on a piece that is not a number.
		string[] sArr = kd.GCode.Split('-');								//原画のコードを分割して配列に格納
		List<int> ggList = new List<int>();
		for(int i = 0;i<sArr.Length;i++) {
			ggList.Add(int.Parse(sArr[i]));									//配列をList<int>に変換
		}
		Clear_Prog();
		// The count must be 1 to 4. Five pieces would index POS_X[4] and throw, and GengaSet has
		// only four slots.
		GengaPosAdjust(ggList.Count);										//原画の数で並びを変える
		GengaSet(ggList);										            //見えないオブジェの整理
	}
	#endregion
	//=================================
	//原画の数で並びを変える
	//=================================
	#region GengaPosAdjust
	private void GengaPosAdjust(int num) {
		RectTransform rt = pnlBase.GetComponent<RectTransform>();
		// Only x changes; the panel's current y is kept.
		Vector2 wk = new Vector2(POS_X[num-1],rt.anchoredPosition.y);
		rt.anchoredPosition = wk;
	}
	#endregion
	//***************************************************************************
	//進捗状況を表す
	//***************************************************************************
	//=================================
	//原画の進捗状況を表す
	//=================================
	#region Genga_Progress
	public void Genga_Progress(int idx) {
		// idx is the position in the picture sequence, not a picture code. Rule_3 passes its
		// gL_Idx here.
		ggObj[idx].goWaku.SetActive(true);
		ggObj[idx].imgGg.color = colGg[1];
	}
	//=================================
	//クリア用
	//=================================
	#region Clear_Prog
	public void Clear_Prog() {
		// Frames go off and images dim, but active slots stay visible.
		for(int i = 0;i<4;i++) {
			ggObj[i].goWaku.SetActive(false);
			ggObj[i].imgGg.color = colGg[0];
		}
	}
	#endregion
	#endregion
	//***************************************************************************
	//オブジェの整理
	//***************************************************************************
	#region GengaSet
	private void GengaSet(List<int> ggList) {								    
		// Init hides every slot first, so slots left over from a longer previous kana disappear.
		Init();
		for(int i = 0;i<ggList.Count;i++) {
			ggObj[i].goBase.SetActive(true);								//必要なオブジェを出す
			// The sprite comes from GengaList by picture code, while the slot index follows the
			// order in the code string.
			ggObj[i].imgGg.sprite = gc.gList.Get_Genga(ggList[i]);			//表示する画像の差し替え
		}
	}
	#endregion
}
