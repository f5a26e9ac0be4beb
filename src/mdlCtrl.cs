/*
 * Sets up and drives the character model. SetUp picks a random pants material, places and scales
 * the model, and defines the voice and animation trigger for each reaction. DoMotionV2 plays a
 * reaction's voice line, fires its Animator trigger with a Row value, and swaps the face to joy or
 * sorrow through ParamCtrl; OnReactionEnd later resets the face. EveryProc runs the blink timer
 * only while the model is shown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MdlParaDef;
using SaveCtrlDef;

public class mdlCtrl : MonoBehaviour
{
  [SerializeField]
  private GameObject mdl;
  [SerializeField]
  private Renderer rd_body;
  
  public struct ReactionDef
  {
    public int[] Srf;
    public string[] Trig;
  }

  private GameController gc;
  private ParamCtrl pc;
  private procAnim anim;
  private blinkCtrl bc;
  private bool dispFlg;

  /// <summary>
  /// Voice keys by line number. DoSerifu throws KeyNotFoundException for any number outside 0 to 9.
  /// </summary>
  public Dictionary<int, string> dicV = new Dictionary<int, string>()
  {
    { 0, "fSt" },
    { 1, "fOK" },
    { 2, "sta" },
    { 3, "qst" },
    { 4, "aOK" },
    { 5, "aNG" },
    { 6, "rOK" },
    { 7, "rNG" },
    { 8, "ng1" },
    { 9, "ng2" },
  };
  private ReactionDef[] rDef;

  public void SetUp(GameController GC)
  {
    gc = GC;
    bc = new blinkCtrl();

    pc = GetComponent<ParamCtrl>();
    anim = GetComponent<procAnim>();

    bc.SetUp(gc);

    Pants pan = GetComponent<Pants>();
    int[] mat_no = Enumerable.Range(0, 5).ToArray();
    // ランダム順の配列を取得
    gc.uty.ShuffleArray(mat_no);
    // 決定したランダム配列の上からパンツのマテリアルを設定
    Material[] wm = rd_body.materials;
    // Only the first shuffled index is used, so this picks one of the five materials at random.
    wm[0] = pan.matPants[mat_no[0]];
    // Renderer.materials returns a copy, so the edited array must be assigned back.
    rd_body.materials = wm;

    Set_MotionDefine();

    mdl.transform.position = new Vector3(2, -2, 0);
    mdl.transform.localScale = Vector3.one * 2;
  }

  /// <summary>
  /// モーデル部分Dispの初期化
  /// </summary>
  public void mdlInit()
  {
    mdlDisp(false);
  }

  public void EveryProc()
  {
    if (!dispFlg)
    {
      return;
    }
    bc.EveryProc();
  }

  public void mdlDisp(bool flg)
  {
    mdl.SetActive(flg);
    dispFlg = flg;
  }

  public void EyeBlink(float val)
  {
    pc.EyeBlink(val);
  }

  #region アニメーション系
  private void DoMotionMain(string trigName, float Row = -1)
  {
    // A negative Row, which is the default, means a random Row is picked; zero or more is used as
    // given.
    float wRow = (Row < 0) ? gc.uty.RandomValue(3, 0) : Row;
    anim.SetPara_Float("Row", wRow);
    anim.SetPara_Trigger(trigName);
  }

  public void DoMotionV2(int mKbn, bool flg)
  {
    // flg true takes column 0, and false takes column 1. Columns left unset in Set_MotionDefine
    // hold 0 and null; for example, Ng_1 with true gives voice 0 and a null trigger.
    int w_bs = rDef[mKbn].Srf[(flg) ? 0 : 1];
    DoSerifu(w_bs);

    string w_trg = rDef[mKbn].Trig[(flg) ? 0 : 1];
    DoMotionMain(w_trg);

    // 表情変更
    Face_Change(flg);
  }

  private void Set_MotionDefine()
  {
    // Each struct element gets its own two-slot arrays.
    rDef = new ReactionDef[CommDef.Mtn.Size];
    
    for (int i = 0; i < CommDef.Mtn.Size; i++)
    {
      rDef[i].Srf = new int[2];
      rDef[i].Trig = new string[2];
    }

    int w = CommDef.Mtn.Fst_OK;
    rDef[w].Srf[0] = 1;
    rDef[w].Trig[0] = "trig_FOK";

    w = CommDef.Mtn.Qst_St;
    rDef[w].Srf[0] = 3;
    rDef[w].Trig[0] = "trig_QST";

    w = CommDef.Mtn.Res_Ans;
    rDef[w].Srf[0] = 4;
    rDef[w].Srf[1] = 5;
    rDef[w].Trig[0] = "trig_OK";
    rDef[w].Trig[1] = "trig_NG";

    w = CommDef.Mtn.Res_End;
    rDef[w].Srf[0] = 6;
    rDef[w].Srf[1] = 7;
    rDef[w].Trig[0] = "trig_ROK";
    rDef[w].Trig[1] = "trig_RNG";

    w = CommDef.Mtn.Ng_1;
    rDef[w].Srf[1] = 8;
    rDef[w].Trig[1] = "trig_NGW";

    w = CommDef.Mtn.Ng_2;
    rDef[w].Srf[1] = 9;
    rDef[w].Trig[1] = "trig_NGW";
  }
  #endregion

  /// <summary>
  /// DoStart.
  /// 開始時の動作
  /// </summary>
  public void DoStart()
  {
    // Home plays voice 0, and any other state plays voice 2.
    int wSbn = (gc.GetGameState().Equals(CommDef.Gstat.Home)) ? 0 : 2;
    DoSerifu(wSbn);
    DoStartPose();
  }

  /// <summary>
  /// DoSerifu.
  /// セリフ発声
  /// </summary>
  /// <param name="kbn">Kbn.</param>
  public void DoSerifu(int kbn)
  {
    gc.sp.PlayEffect_Voi(dicV[kbn], 0);
  }

  #region アニメーションイベント
  /// <summary>
  /// OnReactionEnd.
  /// mdlNo
  ///   0 : タイトルからのFinishOK
  ///   1 : GameReaction
  ///   2 : RuleReaction
  ///   3 : OK
  ///   4 : NG
  /// </summary>
  /// <param name="mdlNo">Mdl no.</param>
  public void OnReactionEnd(int mdlNo)
  {
    Face_Default();
  }
  #endregion

  /// <summary>
  /// Face_Change.
  /// 表情変更（反応時）
  /// </summary>
  /// <param name="flg">If set to <c>true</c> is ok.</param>
  private void Face_Change(bool flg)
  {
    // Clearing first drops the previous expression, so only joy at 60 or sorrow at 100 is left
    // non-zero.
    pc.ClearFaceData();
    if (flg)
    {
      pc.SetFaceData(FaceList.fEnum.all_Joy, 60f);
    }
    else
    {
      pc.SetFaceData(FaceList.fEnum.all_Sorrow, 100f);
    }
    pc.ChgBlendShape();
  }

  /// <summary>
  /// Face_Default.
  /// 表情元に戻し
  /// </summary>
  private void Face_Default()
  {
    pc.ClearFaceData();
    pc.ChgBlendShape();
  }
  
  /// <summary>
  /// DoStartPose.
  /// スタート時のポーズ
  /// </summary>
  private void DoStartPose()
  {
    float wRow = gc.uty.RandomValue(3, 0);
    anim.SetPara_Float("Row", wRow);
    // PlayByStateName skips the restart if layer 0 is already in Start.
    anim.PlayByStateName("Start");

    Face_Default();
  }
}
