/*
 * Shared helper object. Its constructor finds the scene's Canvas and the pnlHide image under it,
 * which serves as a fade curtain, and builds the normal and selected button colors. It therefore
 * has to be constructed after the Canvas exists. Its methods cover curtain fades, hex-to-Color
 * conversion, button highlighting, frame timers, random values, string parsing and slicing, UI
 * raycasts, array helpers, CSV reading and quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using DG.Tweening;

public class procUty {
  /// <summary>
  /// About 1/255; it scales a 0..255 channel value to Unity's 0..1 range.
  /// </summary>
  public const float COLBASE = 0.003921569f;
  public const string HIDENAME = "pnlHide";

  private const string TAGNM_UI = "Ctrl";
  private const string CVS_NAME = "Canvas";
  GameObject objCvs;
  Image emp;

  Color colBtnNml;
  Color colBtnSel;

  public bool dispBlack;

  public procUty() {
    objCvs = GameObject.Find(CVS_NAME);
    emp = Get_Object(HIDENAME).GetComponent<Image>();
    colBtnNml = ChangeRgbToColor("D1B8F5",180);
    colBtnSel = ChangeRgbToColor("0EDD75",180);
  }

  //*************************************
  //指定物体取得
  //*************************************
  public GameObject Get_Object(string tgtName) {
    // Transform.Find looks among the Canvas's children by name or slash path; a missing object
    // yields null, and .gameObject then throws.
    return objCvs.transform.Find(tgtName).gameObject;
  }
  public GameObject Get_Object(string tgtName,GameObject oya) {
    return oya.transform.Find(tgtName).gameObject;
  }
  //*****************************************
  // 指定部分の暗幕
  // mode 0:暗転 1:明転 
  //*****************************************
  public void OnOff_Right(int mode,float delay) {
    if (mode == 1) {
      emp.DOFade(0, delay);
    } else {
      emp.DOFade(1, delay);
    }
    // The flag changes as soon as the fade starts, not when it finishes.
    dispBlack = (mode == 1) ? false : true;
  }
  //*****************************************
  // シーン暗転 
  //*****************************************
  public void Scene_Anten(float valDark = 0.3f,float toDark = 2f,float toLight = 2f){
    Scene_Anten_Hontai(valDark,toDark,toLight);
  }
  //*****************************************
  // シーン暗転本体 
  //*****************************************
  public void Scene_Anten_Hontai(float valDark = 0.3f,float toDark = 2f,float toLight = 2f){
    // Darkens over toDark, holds for valDark, then lightens over toLight; the defaults start the
    // lighten at 2.3 s and end it at 4.3 s.
    OnOff_Right(0,toDark);
    DOVirtual.DelayedCall(toDark + valDark, () => {
      OnOff_Right(1, toLight);
    });
  }
  //*****************************************
  //RGBでの指定をColorに変換する
  //string code  RGBコード
  //float alpha  透明度
  //*****************************************
  public Color ChangeRgbToColor(string code,float alpha = 255){
    // The code needs at least six hex digits and no leading #, and alpha uses the same 0..255
    // scale, e.g. ("FF8000", 255) gives about (1, 0.502, 0, 1).
    int red = System.Convert.ToInt32(code.Substring(0,2),16);
    int gre = System.Convert.ToInt32(code.Substring(2,2),16);
    int blu = System.Convert.ToInt32(code.Substring(4,2),16);
    return new Color(COLBASE*red,COLBASE*gre,COLBASE*blu,COLBASE*alpha);
  }

  //*****************************************
  //対象以外黒にする
  //Button[] btn ボタン郡
  //int idx 対象ボタンのIndex
  //*****************************************
  public void ButtonColorChange(Button[] btn,int idx) {
    foreach(Button vs in btn) {
      // Gray buttons keep their color, and every other button is reset to the normal color; the
      // comparison is an exact Color match.
      if (vs.image.color.Equals(Color.gray)) {
      } else {
        vs.image.color = colBtnNml;
      }
    }
    // A negative idx leaves every button unselected.
    if (idx >= 0) {
      btn[idx].image.color = colBtnSel;
    }
  }
  //*****************************************
  //時間計測
  //float cntTime 計数用
  //float CheckTime 時間
  //*****************************************
  public bool TimeCheck(ref float cntTime,float CheckTime) {
    bool rsltFlg = false;
    // Adds this frame's time and resets to 0 on success, dropping any overshoot, e.g. CheckTime 1
    // with frames of 0.6 s fires at 1.2 s and restarts from 0.
    cntTime += Time.deltaTime;
    if (cntTime >= CheckTime) {
      rsltFlg = true;
      cntTime = 0;
    }
    return rsltFlg;
  }
  //*****************************************
  //ランダム発動
  //int rdmVal  判定用数値
  //*****************************************
  public bool RandomBoot(int rdmVal) {
    bool rltFlg = false;
    // The integer Random.Range excludes its upper bound, so the chance is 1/rdmVal, e.g. 4 gives
    // 25%, and 1 always returns true.
    int rdVal = Random.Range(0, rdmVal);
    if (rdVal == 0) {
      rltFlg = true;
    }
    return rltFlg;
  }
  //*****************************************
  //指定範囲のランダム数値を取得
  //int edVal  指定数
  //int stVal  始まり位置
  //*****************************************
  public int RandomValue(int edVal, int stVal = 0) {
    // stVal is inclusive and edVal is exclusive.
    return Random.Range(stVal, edVal);
  }

  //*****************************************
  //string用変換
  //string para  変換前文字
  //*****************************************
  public float StrToFloat(string para) {
    float fVal;
    // An "m" marks a negative value, and the first character is dropped, e.g. "m2.5" gives -2.5;
    // float.Parse throws on text it cannot read.
    if (para.Contains("m")) {
      fVal = float.Parse(para.Remove(0, 1));
      fVal = fVal * -1;
    } else {
      fVal = float.Parse(para);
    }

    return fVal;
  }

  //*****************************************
  //画面内範囲内かチェック
  //Vector2 mPos  タップ位置
  //*****************************************
  public bool IsPointerOverUIObject(Vector2 mPos, string tgtNm = TAGNM_UI) {
    bool cFlg = false;
    PointerEventData eventData = new PointerEventData(EventSystem.current);
    List<RaycastResult> results = new List<RaycastResult>();

    eventData.position = mPos;
    EventSystem.current.RaycastAll(eventData, results);
    foreach (var cc in results) {
      // Only a hit whose tag equals tgtNm counts; untagged UI under the pointer is ignored.
      if (cc.gameObject.tag.Equals(tgtNm)) {
        cFlg = true;
        break;
      }
    }
    return cFlg;
  }

  //*****************************************
  //Strの一部を返す
  //string orgStr  対象用
  //string chkStr  チェック用
  //int num  指定数
  //*****************************************
  public string GetSubStr(string orgStr, string chkStr, int num) {
    // Takes num characters starting right after chkStr's length, without checking that orgStr
    // starts with chkStr, e.g. ("abc123", "abc", 2) gives "12".
    return orgStr.Substring(chkStr.Length, num);
  }

  //******************************
  // 配列シャッフル
  //******************************
  public void ShuffleArray<T>(T[] array) {
    // Fisher–Yates: each pass swaps position i with a random j in 0..i, which gives every ordering
    // equal odds.
    for (int i = array.Length - 1; i > 0; i--) {
      int j = Random.Range(0, i + 1);
      if (i != j) {
        T temp = array[i];
        array[i] = array[j];
        array[j] = temp;
      }
    }
  }
  //*****************************************
  // str指定Index部を置き換える
  //string str: 元文字
  //int idx   : 置き換え部分のINDEX
  //string newstr: 置き換える文
  //*****************************************
  public string Replace(string str, int idx, string newstr) {
    // Replaces the single character at idx with newstr, e.g. ("abcd", 1, "XY") gives "aXYcd"; at
    // the last index, rest is empty.
    string first = (idx != 0) ? str.Substring(0, idx) : "";
    string rest = (idx + 1 < str.Length) ? str.Substring(idx + 1) : "";
    return first + newstr + rest;
  }

  //max  : 指定総数
  //min  : 始まり数
  //小さい数値から順に格納した数値の配列
  public int[] MakeNumberArray(int max,int min = 0){
    // Enumerable.Range takes a start and a count, so max is how many numbers there are, e.g. (5,
    // 2) gives 2,3,4,5,6.
    return Enumerable.Range(min,max).ToArray();
  }
  //*********************************************************
  //文字を指定数に伸ばす
  //string mj : 対称文字
  //int num : 指定数
  //********************************************************
  public string MakeRepeatString(string mj, int num) {
    // Joins num copies, e.g. ("ab", 3) gives "ababab".
    return string.Concat(Enumerable.Repeat(mj, num).ToArray());
  }

  //**********************************************
  //タッチの軸変換
  //Vector2 vec2 変換前
  //**********************************************
  public Vector3 ChangeAxis_ScreenToWorld(Vector2 vec2) {
    Vector3 mPos = vec2;
    mPos.z = 1;    //カメラからの距離を指定

    // Camera.main must exist; the z of 1 places the point one unit in front of that camera.
    return Camera.main.ScreenToWorldPoint(mPos);
  }

  //**********************************************
  //CSV取得
  //TextAsset file 対象ファイル
  //**********************************************
  //データ読み込み
  public List<string> LoadCSV(TextAsset file) {
    StringReader reader = new StringReader(file.text);
    List<string> waveList = new List<string>();

    // Reads until Peek reports end of text, keeping empty lines as empty strings.
    while (reader.Peek() > -1) {
      string line = reader.ReadLine();
      waveList.Add(line);
    }
    return waveList;
  }

  public void gameEnd() {
    // Application.Quit has no effect while running inside the Unity editor.
    Application.Quit();
  }
}
