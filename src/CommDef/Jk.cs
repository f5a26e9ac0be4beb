/*
 * Process-wide flag that starts false; Set_Doing raises it, Rel_Doing clears it, Chk_Doing reads
 * it.
 */
namespace CommDef
{
  public static class Jk
  {
    static bool JkFlg;

    public static void Set_Doing()
    {
      JkFlg = true;
    }

    public static void Rel_Doing()
    {
      JkFlg = false;
    }

    public static bool Chk_Doing()
    {
      return JkFlg;
    }
  }
}
