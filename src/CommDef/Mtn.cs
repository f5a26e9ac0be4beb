/*
 * Six motion codes 0 to 5; Size equals their count, usable as an array length.
 */
namespace CommDef
{
  public static class Mtn
  {
    public const int Fst_OK  = 0;
    public const int Qst_St  = 1;
    public const int Res_Ans = 2;
    public const int Res_End = 3;
    public const int Ng_1    = 4;
    public const int Ng_2    = 5;
    public const int Size    = 6;
  }
}
