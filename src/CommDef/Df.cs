namespace CommDef
{
  /// <summary>
  /// Define数集
  /// </summary>
  public static class Df
  {
    /// <summary>消去エフェクト種別 OFF</summary>
    public const int UTY_OFF = 0;

    /// <summary>消去エフェクト種別 消去</summary>
    public const int UTY_ON = 1;

    /// <summary>
    /// Multiplying a 0–255 byte by this gives a 0–1 colour value, so 255 gives 1.
    /// </summary>
    public const float COLBASE = 0.003921569f;  // 1/255

    /// <summary>答えチェック分割数</summary>
    public const int ANS_DIV = 50;

    /// <summary>かな最大数</summary>
    public const int KANA_MAX = 49;

    /// <summary>MJ最大数</summary>
    public const int MAX_MJ = 8;
  }
}
