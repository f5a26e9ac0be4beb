/*
 * Indexes for four audio categories; SIZE is their count.
 */
namespace CommDef
{
  public static class AKbn
  {
    public const int BGM = 0;
    public const int GUI = 1;
    public const int EFF = 2;
    public const int VOI1 = 3;
    public const int SIZE = 4;
  }
}
