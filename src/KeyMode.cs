/// <summary>
/// Key guide modes as KeyDisp.SetMode takes them: 0 question (shown), 1 kana (placed, starting
/// hidden), 2 rule (hidden).
/// </summary>
public enum KeyMode
{
  question = 0,
  kana = 1,
  rule = 2
}
