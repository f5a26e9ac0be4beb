/*
 * Extra pose code placed just past APose's range, equal to APose.Num.
 */
namespace CommDef
{
  public static class APoseAdd
  {
    public const int Erase = 10;
  }
}
