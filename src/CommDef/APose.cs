/*
 * Pose indexes 0 to 9, with Num counting them as 10.
 */
namespace CommDef
{
  public static class APose
  {
    public const int Down   = 0;
    public const int D_Side = 1;
    public const int Side   = 2;
    public const int U_Side = 3; 
    public const int Up     = 4;
    public const int Cross  = 5;
    public const int Ku_1   = 6;
    public const int Ku_2   = 7;  
    public const int D_Nnm  = 8;
    public const int Para   = 9;
    /// <summary>
    /// APoseAdd.Erase reuses 10, so Num is also a valid pose code elsewhere.
    /// </summary>
    public const int Num    = 10;
  }
}
