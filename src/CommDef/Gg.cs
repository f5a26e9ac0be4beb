/*
 * Integer codes, with No1 to No14 numbered in order and Def as 0.
 */
namespace CommDef
{
  public static class Gg
  {
    public const int Def = 0;
    public const int No1 = 1;
    public const int No2 = 2;
    /// <summary>
    /// No2R takes 15, the next free value after No14, rather than sitting beside No2.
    /// </summary>
    public const int No2R = 15;
    public const int No3 = 3;
    public const int No4 = 4;
    public const int No5 = 5;
    public const int No6 = 6;
    public const int No7 = 7;
    public const int No8 = 8;
    public const int No9 = 9;
    public const int No10 = 10;
    public const int No11 = 11;
    public const int No12 = 12;
    public const int No13 = 13;
    public const int No14 = 14;
    /// <summary>
    /// Erase and Empty sit apart at 20 and 99, so they never clash with numbered codes.
    /// </summary>
    public const int Erase = 20;
    public const int Empty = 99;
  }
}
