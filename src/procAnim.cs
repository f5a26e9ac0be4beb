using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// procAnim.
/// アニメーション管理
/// </summary>
public class procAnim : MonoBehaviour
{
  public Animator anim;
  public Dictionary<string, int> dicL = new Dictionary<string, int>();

  public void Init()
  {
  }

  /// <summary>
  /// PlayByStateName.
  /// </summary>
  /// <param name="stateNm">State nm.</param>
  /// <param name="layerIdx">対象レイヤー(デフォルトは0)</param>
  public void PlayByStateName(string stateNm, int layerIdx=0)
  {
    // Skips the restart when layer 0 already plays that state; the layer argument is not used in
    // this check.
    if (!CurrentAnimStateIs(stateNm))
    {
      anim.Play(stateNm, layerIdx, 0);
    }
  }

  /// <summary>
  /// CurrentAnimStateIs.
  /// </summary>
  /// <returns><c>true</c>, if the current state of layer 0 has the given name, <c>false</c> otherwise.</returns>
  /// <param name="tgtnm">Tgtnm.</param>
  public bool CurrentAnimStateIs(string tgtnm)
  {
    return anim.GetCurrentAnimatorStateInfo(0).IsName(tgtnm);
  }

  /// <summary>
  /// SetPara_Trigger.
  /// </summary>
  /// <param name="name">トリガー名.</param>
  public void SetPara_Trigger(string name)
  {
    anim.SetTrigger(name);
  }

  /// <summary>
  /// Reset_Trigger.
  /// </summary>
  /// <param name="name">トリガー名.</param>
  public void Reset_Trigger(string name)
  {
    anim.ResetTrigger(name);
  }

  public void Reset_AllTrigger(string tgt)
  {
    string w;
    for (int i = 0; i < anim.parameters.Length; i++)
    {
      w = anim.parameters[i].name;
      // Resets every parameter whose name contains tgt, by substring, not exact match.
      if (w.Contains(tgt))
      {
        Reset_Trigger(w);
      }
    }
  }

  /// <summary>
  /// SetPara_Float.
  /// </summary>
  /// <param name="name">変数名.</param>
  /// <param name="val">値</param>
  public void SetPara_Float(string name, float val)
  {
    anim.SetFloat(name, val);
  }

  /// <summary>
  /// GetLayerList.
  /// </summary>
  private void GetLayerList()
  {
    for (int i = 0; i < anim.layerCount; i++)
    {
      dicL.Add(anim.GetLayerName(i), i);
    }
  }

  /// <summary>
  /// レイヤー有効／無効
  /// </summary>
  /// <param name="layerName">レイヤー名.</param>
  /// <param name="flg">有効(true) / 無効(false)</param>
  public void SetLayerValid(string layerName, bool flg)
  {
    float wFlg = flg ? 1f : 0f;
    // dicL is only filled by GetLayerList; an unknown name throws.
    anim.SetLayerWeight(dicL[layerName], wFlg);
  }

  public int GetLayerIdx(string layerName)
  {
    return dicL[layerName];
  }
}
