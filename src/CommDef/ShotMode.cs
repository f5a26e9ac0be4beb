/*
 * Two shot-mode codes: Genga is 0 and Kana is 1.
 */
namespace CommDef
{
  public static class ShotMode
  {
    public const int Genga = 0;
    public const int Kana = 1;
  }
}
