/*
 * One progress panel: it counts a number and a fill image from 0 up to a target percentage, and
 * shows a shaking "all" badge at 100. DoProc mode 1 stores the target and starts the count; mode 0
 * or any other value resets the panel. Init must run first to find the child objects imgOk, imgAll
 * and txtPer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;

public class JissekiSub : MonoBehaviour {
  GameController gc;
  Image imgMtr;
  GameObject goAll;
  Text txtPer;
  int intPer;

  int maxVal;
  Tween twn;

  bool done100per;
  //************************************
  //初期化
  //************************************
  public void Init(GameController GC) {
    gc = GC;
    imgMtr = transform.Find("imgOk").gameObject.GetComponent<Image>();
    goAll = transform.Find("imgAll").gameObject;
    txtPer = transform.Find("txtPer").gameObject.GetComponent<Text>();
  }
  //************************************
  //数値を初期化
  //************************************
  void InitData() {
    // Kills a count-up that is still playing, so it cannot keep writing over the reset values.
    gc.tw.TweenStop(twn);
    imgMtr.fillAmount = 0;
    // A zero-length scale tween restores the size that an earlier shake may have left.
    goAll.transform.DOScale(Vector3.one, 0);
    goAll.SetActive(false);
    intPer = 0;
    txtPer.text = intPer.ToString();
    done100per = false;
  }
  //************************************
  //表示
  //************************************
  void DispData() {
    // The sound plays only when there is progress to show.
    if (maxVal > 0){
      gc.sp.PlayEffect_Eff("oth",2);  
    }
    float spd = 2;
    // The tween always runs from 0 to 100 over two seconds; DispDataMain clamps each value to
    // maxVal, so a target of 40 rises quickly and then holds at 40 while the tween finishes.
    twn = DOVirtual.Int(0, 100, spd, (value) => {
      DispDataMain(value);
    } ).SetEase(Ease.OutSine);   // 2秒かけてdelegateメソッドで0から100まで更新してイージング指定
  }
  //************************************
  //% 表示
  //************************************
  void DispDataMain(int para) {
    int ans = (para >= maxVal) ? maxVal : para;
    if (ans > maxVal) { return; }

    intPer = ans;
    txtPer.text = intPer.ToString();
    // Maps 0..100 onto fill 0..1, e.g. 40 gives 0.4.
    imgMtr.fillAmount = 0.01f * ans;

    // The flag makes the badge and effect fire once, even if the tween delivers 100 on more than
    // one frame.
    if (ans.Equals(100) && !done100per){
      done100per = true;
      gc.jsk.On100Eff();
      goAll.SetActive(true);
      goAll.transform.DOShakeScale(2f, 0.5f, 5,90f);
    }
  }
  //************************************
  //機能管理
  //int mode:機能指示
  //int val:数値
  //************************************
  public void DoProc(int mode, int val = 0) {
    switch (mode) {
      //初期化
      case 0:
      // Unknown modes fall through to the reset.
      default:
        InitData();
        break;
      //表示
      case 1:
        maxVal = val;
        DispData();
        break;
    }

  }
}
