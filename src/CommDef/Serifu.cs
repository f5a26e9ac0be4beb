/*
 * Mutable reference type holding a Word string, Paku flag and float delay.
 */
namespace CommDef
{
  public class Serifu
  {
    public string Word;
    public bool Paku;
    public float delay;
  }
}
