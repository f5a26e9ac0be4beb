using UnityEngine;
using DG.Tweening;

public class procTween {
  public procTween() {
  }
  //*************************************
  //Tweenポーズ
  //Tween tgt:対象Tween
  //bool flg:ポーズフラグ
  //*************************************
  public void TweenPause(Tween tgt, bool flg) {
    // true pauses and false resumes, so one flag drives both directions.
    if (flg) {
      tgt.Pause();
    } else {
      tgt.Play();
    }
  }
  //*************************************
  //Tweenポーズ一括
  //Tween[] twnPara:対象Tween
  //bool flg:ポーズフラグ
  //*************************************
  public void TweenPauseAll(Tween[] twnPara, bool flg) {
    foreach (Tween twn in twnPara) {
      TweenPause(twn, flg);
    }
  }

  //*************************************
  //Tweenストップ
  //Tween tgt:対象Tween
  //bool DoComp:終了時に指定値に戻すか
  //*************************************
  public void TweenStop(Tween tgt, bool DoComp = false) {
    // Only a tween that is both alive and playing is touched; a paused or finished tween is left
    // as it is.
    if (TweenCheck(tgt)) {
      if (DoComp == true) {
        // Complete jumps to the end values, while Kill stops it where it currently is.
        tgt.Complete();
      } else {
        tgt.Kill();
      }
    }
  }
  //*************************************
  //Tweenストップ
  //Tween tgt:対象Tween
  //bool DoComp:終了時に指定値に戻すか
  //*************************************
  public void TweenStop(Sequence tgt, bool DoComp = false) {
    if (TweenCheck(tgt)) {
      if (DoComp == true) {
        tgt.Complete();
      } else {
        tgt.Kill();
      }
    }
  }
  //*************************************
  //Tweenストップ一括
  //Tween[] twnPara:対象Tween
  //*************************************
  public void TweenStopAll(Tween[] twnPara) {
    // Always kills without completing, so targets stay at their current position.
    foreach (Tween twn in twnPara) {
      TweenStop(twn, false);
    }
  }

  //*************************************
  //Tweenチェック
  //Tween tgt:対象Tween
  //*************************************
  public bool TweenCheck(Tween tgt) {
    bool f = false;
    if (tgt.IsActive() && tgt.IsPlaying()) {
      f = true;
    }
    return f;
  }
  //*************************************
  //Tweenチェック
  //Tween tgt:対象Tween
  //*************************************
  public bool TweenCheck(Sequence tgt) {
    bool f = false;
    if (tgt.IsActive() && tgt.IsPlaying()) {
      f = true;
    }
    return f;
  }

  //*************************************
  //Tweenループ(X)
  //Tween twn:格納用
  //Transform tran:対象
  //float fVal:基本値
  //float eVal:変動値
  //float spd:速さ
  //*************************************
  public void TweenCycleX(ref Tween twn, Transform tran, float fVal, float eVal, float spd) {
    // A zero-duration move snaps the object to the base value first, so each loop starts from the
    // same place.
    tran.DOMoveX(fVal, 0);
    // -1 loops with Yoyo swings between the base and the target forever, until it is stopped
    // through the stored tween.
    twn = tran.DOMoveX(eVal, spd).SetLoops(-1, LoopType.Yoyo);
  }
  //*************************************
  //Tweenループ(Y)
  //Tween twn:格納用
  //Transform tran:対象
  //float fVal:基本値
  //float eVal:変動値
  //float spd:速さ
  //*************************************
  public void TweenCycleY(ref Tween twn, Transform tran, float fVal, float eVal, float spd) {
    tran.DOMoveY(fVal, 0);
    twn = tran.DOMoveY(eVal, spd).SetLoops(-1, LoopType.Yoyo);
  }
  //*************************************
  //Tweenループ(Z)
  //Tween twn:格納用
  //Transform tran:対象
  //float fVal:基本値
  //float eVal:変動値
  //float spd:速さ
  //*************************************
  public void TweenCycleZ(ref Tween twn, Transform tran, float fVal, float eVal, float spd) {
    tran.DOMoveZ(fVal, 0);
    twn = tran.DOMoveZ(eVal, spd).SetLoops(-1, LoopType.Yoyo);
  }
}
