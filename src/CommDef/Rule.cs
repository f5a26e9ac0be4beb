/*
 * Three rule codes, R1 to R3 mapped to 0 to 2.
 */
namespace CommDef
{
  public static class Rule
  {
    public const int R1 = 0;
    public const int R2 = 1;
    public const int R3 = 2;
  }
}
