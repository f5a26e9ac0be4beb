/*
 * Makes the face blink at random. Each EveryProc call checks a 2 second timer, and when it fires,
 * a random check decides whether to blink. A blink tweens the eye weight from eyeDef to 100 over
 * 0.1 s, then back to eyeDef over 0.3 s, passing each value through gc.mdlc.EyeBlink.
 */
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// blinkCtrl.
/// 瞬き制御
/// ランダムな間隔で瞬きをする
/// </summary>
public class blinkCtrl
{
  private GameController gc;
  private Sequence seqEvery;
  /// <summary>
  /// Resting eye weight; it stays 0 until SetDef is called.
  /// </summary>
  private float eyeDef;

  private float bTime;
  const float blinkTime = 2f;

  /// <summary>
  /// SetUp.
  /// </summary>
  /// <param name="GC">Gc.</param>
  public void SetUp(GameController GC)
  {
    gc = GC;
    bTime = 0;
  }

  /// <summary>
  /// EveryProc.
  /// </summary>
  public void EveryProc()
  {
    // 瞬き
    if (gc.uty.TimeCheck(ref bTime, blinkTime))
    {
      EyeBlink();
    }
  }

  /// <summary>
  /// SetDef.
  /// </summary>
  /// <param name="defVal">Def value.</param>
  public void SetDef(float defVal)
  {
    eyeDef = defVal;
  }

  #region BlinkEye

  private void EyeBlink()
  {
    if (!gc.uty.RandomBoot(2))
    {
      return;
    }
    seqEvery = DOTween.Sequence();
    seqEvery.AppendCallback(() =>
    {
      EyeBlink_Main(eyeDef, 100f, 0.1f);
    });

    seqEvery.AppendInterval(0.1f);
    seqEvery.AppendCallback(() =>
    {
      EyeBlink_Main(100f, eyeDef, 0.3f);
    });
  }
  
  private void EyeBlink_Main(float sVal, float eVal, float delay)
  {
    DOVirtual.Float(sVal, eVal, delay, (value) =>
    {
      gc.mdlc.EyeBlink(value);
    });
  }
  #endregion
}
