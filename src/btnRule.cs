/*
 * Plays a GUI sound and asks the RuleMain on the same object to return to the top.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// btnRule.
/// </summary>
public class btnRule : MonoBehaviour
{
  private GameController gc;
  private RuleMain rMain;

  void Start ()
  {
    gc = GameObject.Find("GMC").GetComponent<GameController>();
    rMain = this.GetComponent<RuleMain>();
  }
  
  public void TopBtn()
  {
    gc.sp.PlayEffect_Gui("gui", 5);
    rMain.ReturnTop();
  }
}
