/*
 * Shows saved progress for five modes, one JissekiSub panel per mode. Init must run first so that
 * each panel can find its child objects. DispInit reloads the save data, resets every panel, then
 * starts each panel's count-up 0.2 seconds after the previous one. On100Eff is called back by a
 * panel that reaches 100, and ReturnHome plays a sound and goes to the home screen after half a
 * second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Jisseki : MonoBehaviour {
  [SerializeField] JissekiSub[] jsks = new JissekiSub[5];

  GameController gc;

  //*************************************
  // 初期化
  //GameController GC:GameController
  //*************************************
  public void Init(GameController GC) {
    gc = GC;

    for (int i = 0; i < jsks.Length; i++) {
      jsks[i].Init(gc);
    }
  }
  //**************************************************
  //実績表示用データ
  //**************************************************
  public void DispInit() {
    // The data is reloaded on every display, so values saved since the last visit appear.
    gc.svJ.Data_Load();

    DataDisp();
  }

  //************************************
  //スプライトを非表示
  //************************************
  void DataInit() {
    foreach (JissekiSub js in jsks) {
      js.DoProc(0);
    }
  }

  //************************************
  //プレイの実績の演出
  //************************************
  void DataDisp() {
    DataInit();

    float dly = 0;
    float val = 0.2f;
    List<int> jskDt = gc.svJ.Get_JskDatGrp();

    for (int ii = 0; ii < jsks.Length; ii++) {
      // Panel ii shows mode ii's value; starts fall at 0, 0.2, 0.4, 0.6 and 0.8 seconds.
      DataDispSub(jsks[ii], dly, jskDt[ii]);
      dly += val;
    }
  }
  //************************************
  //プレイの実績の演出Sub
  //************************************
  void DataDispSub(JissekiSub tgt, float delay, int val) {
    // The lambda captures this method's parameters rather than the loop's ii and dly, which are
    // shared and keep changing, so each delayed call keeps its own panel, delay and value.
    DOVirtual.DelayedCall(delay, () => {
      tgt.DoProc(1, val);
    });
  }
  //************************************
  //１００％達成時エフェクト演出
  //************************************
  public void On100Eff() {
    gc.sp.PlayEffect_Eff("oth",3);
  }
  //**************************************************
  //ホーム画面へ戻る
  //**************************************************
  public void ReturnHome() {
    //SE再生
    gc.sp.PlayEffect_Gui("gui",5);

    //0.5秒後ホーム画面へ戻る
    DOVirtual.DelayedCall(0.5f, () => {
      gc.HomeDispMain(false);
    });
  }
}
