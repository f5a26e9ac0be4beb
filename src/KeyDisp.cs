/*
 * Positions and toggles a key-guide panel that has a two-state switch bar and a show/hide button.
 * SetMode hides the panel in rule mode. Otherwise it moves the panel to one of two positions and
 * resets the switch bar. In question mode the panel is then shown at once; in other modes it
 * starts hidden with the button ready to show it. ChgDisp and OnKeyDispBtn each apply the current
 * state and then flip it. Their onScript flag suppresses the click sound when code, not the
 * player, calls them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class KeyDisp : MonoBehaviour {
  [SerializeField] GameObject goBase;
  [SerializeField] GameObject[] goDisp = new GameObject[2];

  [SerializeField] RectTransform rectBall;
  [SerializeField] Image imgBar;
  [SerializeField] Sprite[] sprBar = new Sprite[2];
  [SerializeField] Sprite[] sprBtn = new Sprite[2];
  [SerializeField] GameObject btnDisp;

  const float mvSpd = 0.1f;

  //Work
  GameController gc;
  int nowDisp;
  bool baseDisp;
  int dispMode;
  //*************************************
  //セットアップ
  //GameController GC:GameController
  //*************************************
  public void SetUp(GameController GC) {
    gc = GC;
    // The panel starts hidden until SetMode picks a layout.
    Disp(false);
  }
  //*************************************
  //初期化
  //*************************************
  public void Init() {
    goBase.SetActive(false);
  }
  //*************************************
  //表示モード設定
  //int mode  0:ゲーム 1:ルーム 2:非表示
  //*************************************
  public void SetMode(int mode){
    dispMode = mode;
    if (dispMode.Equals((int)KeyMode.rule)){
      goBase.SetActive(false);
    } else {
      RectTransform rect = goBase.GetComponent<RectTransform>();
      // Question mode places the panel at (-180, -70); every other non-rule mode places it at
      // (320, -200).
      Vector2 vec2 = (mode.Equals((int)KeyMode.question)) ? new Vector2(-180,-70) : new Vector2(320,-200f);
      rect.anchoredPosition = vec2;
      
      //切替バーを初期化
      nowDisp = 1;
      ChgDisp(true);
      
      if (mode.Equals((int)KeyMode.question)){
        Disp(true);
      } else {
        // With baseDisp false, OnKeyDispBtn hides the panel, sets baseDisp to true and shows
        // sprBtn[0].
        baseDisp = false;
        OnKeyDispBtn(true);
      }
    }
  }

  //*************************************
  //表示制御
  //bool flg  flg 表示ON/OFF
  //*************************************
  void Disp(bool flg) {
    goBase.SetActive(flg);
  }
  //*************************************
  //表示切替ボタン
  //*************************************
  public void ChgDisp(bool onScript = false) {
    if (!onScript){
      gc.sp.PlayEffect_Gui("gui",4);  
    }
    // Uses the value from before the flip below, e.g. nowDisp 0 moves the ball to -35, hides
    // goDisp[1] and shows sprBar[0], then nowDisp becomes 1.
    rectBall.DOAnchorPosX(nowDisp.Equals(0) ? -35 : 35, mvSpd);
    goDisp[1].SetActive((nowDisp.Equals(0)) ? false : true);
    imgBar.sprite = sprBar[nowDisp];

    nowDisp = (nowDisp.Equals(0)) ? 1 : 0;
  }

  //*************************************
  //キー表示の閉じる
  //*************************************
  public void CloseProc() {
    Disp(false);
  }
  //*************************************
  //キー表示ボタン
  //*************************************

  public void OnKeyDispBtn(bool onScript = false) {
    if (!onScript){
      gc.sp.PlayEffect_Gui("gui",3);  
    }

    // Applies the stored flag before flipping it, so baseDisp always holds what the next press
    // will apply.
    Disp(baseDisp);
    baseDisp = !baseDisp;
    btnDisp.GetComponent<Image>().sprite = sprBtn[(baseDisp) ? 0 : 1];
  }
}
