/*
 * Mute flags and integer volumes per audio category, both sized AKbn.SIZE (4).
 */
namespace SaveCtrlDef
{
  public class VOL_DAT
  {
    public bool[] mute = new bool[CommDef.AKbn.SIZE];
    public int[] vol = new int[CommDef.AKbn.SIZE];
  }
}
