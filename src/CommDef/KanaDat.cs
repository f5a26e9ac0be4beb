/*
 * Value type with four strings and a float Row; assignment copies it.
 */
namespace CommDef
{
  public struct KanaDat
  {
    public string KCode;  //かな文字コード
    public string KName;  //かな文字
    public string GCode;  //画像コード
    public string trigName;
    public float Row;
  }
}
