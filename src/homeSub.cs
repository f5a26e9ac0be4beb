/*
 * One home sub-panel. Its buttons change sprite and scale on focus, and presses are forwarded to
 * homeCtrl tagged with baseKbn. Init must run before any event, as it fetches the GameController
 * and homeCtrl.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class homeSub : MonoBehaviour
{
    [SerializeField] private int baseKbn;    //0:Top 1:Game 2:Rule
    [SerializeField] private int bNum;      //ボタンの数
    [SerializeField] private GameObject[] stBtn = new GameObject[10];   //ボタン


    GameController gc;
    homeCtrl home;

    ///////////////////////////
    /* 初期化 */
    public void Init(GameController GC)
    {
        gc = GC;
        home = gc.home;
    }    

    public void Btn_FocusIn(int idx){
		stBtn[idx].GetComponent<Image>().sprite =  gc.guicm.sprBtn[1];          //ボタンの表示
		gc.sp.PlayEffect_Gui("gui",6);
		// Only panels with baseKbn 0 enlarge the focused button; focus-out resets the scale to 1
		// on every panel.
		if (!baseKbn.Equals(0)) 	return;
		stBtn[idx].gameObject.transform.DOScale(1.1f,0.1f);
	}
    public void Btn_FocusOut(int idx){
		stBtn[idx].GetComponent<Image>().sprite =  gc.guicm.sprBtn[0];          //ボタンの表示
		stBtn[idx].gameObject.transform.DOScale(1f,0.1f);
	}

	/* ボタンのデフォ設定 */
    public void Def_Button(){
        // bNum must not exceed the number of buttons assigned in stBtn.
        for (int i = 0; i < bNum; i++){
            Btn_FocusOut(i);
        }
	}
	/* ある階層の表示・非表示を制御 */
	public void Disp(bool flg){
		this.gameObject.SetActive(flg);
	}

	/* Btnの処理をhomeCtrlから呼ぶ */
    public void OnBtn(int idx){
		home.BtnProc(baseKbn,idx);
    }

	/* Ｂａｃｋボタンの処理 */
	public void OnRetBtn(){
		home.RetBtnProc(baseKbn);
	}
}
