/*
 * Five mode codes 0 to 4, starting with Genga and Moji.
 */
namespace CommDef
{
  public static class Gm
  {
    public const int Genga   = 0;
    public const int Moji    = 1;
    public const int AllM    = 2;
    public const int Word1   = 3;
    public const int Word2   = 4;
  }
}
