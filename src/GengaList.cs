/*
 * Loads fifteen sprites from the Resources folder GengaR once, during SetUp, and hands them out by
 * numeric code. Three codes, CommDef.Gg.No1, No2 and No2R, map to slots 0, 1 and 2; every other
 * code is used directly as the array index. The string overload parses its argument with
 * int.Parse, so a non-numeric string throws a FormatException. Get_Genga returns null slots until
 * SetUp has run.
 */
using UnityEngine;
using DG.Tweening;

public class GengaList {
  private const string imgPath = "GengaR/";
  private const int GengaNum = 15;

  //原画リスト
  Sprite[] sprGg = new Sprite[GengaNum];

  string[] imgNm = new string[] {
    "r_genga01"
    ,"r_genga02_1"
    ,"r_genga02_2"
    ,"r_genga03"
    ,"r_genga04"
    ,"r_genga05"
    ,"r_genga06"
    ,"r_genga07"
    ,"r_genga08"
    ,"r_genga09"
    ,"r_genga10"
    ,"r_genga11"
    ,"r_genga12"
    ,"r_genga13"
    ,"r_genga14"
  };

  //WORK
  GameController gc;

  //*********************************
  //セットアップ
  //GameController gc:GameController
  //*********************************
  public void SetUp(GameController GC) {
    gc = GC;
    Set_GengaList();
  }
  //*********************************
  //初期化
  //*********************************
  public void Init() {
  }

  //*********************************
  //原画リスト作成
  //*********************************
  private void Set_GengaList(){
    string path;
    for (int i = 0; i < GengaNum; i++) { 
      path = imgPath + imgNm[i];
      // Resources.Load returns null when no Sprite exists at the path, and that slot then stays
      // null.
      sprGg[i] = Resources.Load<Sprite>(path);
    }
  }
  //*********************************
  //原画取得（int用）
  //int gCode 原画コード
  //*********************************
  public Sprite Get_Genga(int gCode){
    return Get_GengaMain(gCode);
  }
  //*********************************
  //原画取得（str用）
  //string gCode 原画コード
  //*********************************
  public Sprite Get_Genga(string gCode){
    return Get_GengaMain(int.Parse(gCode));
  }

  //*******************************
  //原画取得（本体）
  //int gCode 原画番号
  //*******************************
  private Sprite Get_GengaMain(int gCode){
    // Any code that is not one of the three mapped values must lie in 0..14, or the array lookup
    // throws IndexOutOfRangeException.
    int idx = (gCode.Equals(CommDef.Gg.No1)) ? 0 :
              (gCode.Equals(CommDef.Gg.No2)) ? 1 :
              (gCode.Equals(CommDef.Gg.No2R)) ? 2 : gCode;      
    return sprGg[idx];
  }
}
