/*
 * Three selector codes 0 to 2: two rule entries and Game.
 */
namespace CommDef
{
  public static class GgSend
  {
    public const int Rule2 = 0;
    public const int Rule3 = 1;
    public const int Game = 2;
  }
}
