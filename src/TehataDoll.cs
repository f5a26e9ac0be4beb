/*
 * Drives a two-armed doll whose right and left arms each rotate three transforms to stored poses,
 * then turns the finished pair of poses into a code for the current rule. SetUp loads the arm pose
 * data, fills amProc with pose handlers per side, binds the per-rule receivers in ggcProc, and
 * builds the pose-pair lookup. DoProc calls a handler, which starts a DOTween sequence for that
 * arm. When a sequence ends and the other arm is idle, OnPoseEndProc looks up the code for the
 * current right-left pair and passes it to the receiver chosen by Set_ToSend.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SaveCtrlDef;

public class TehataDoll : MonoBehaviour
{
  [SerializeField]
  private GameObject goP;
  [SerializeField]
  private Transform[] tranSmR = new Transform[3];
  [SerializeField]
  private Transform[] tranSmL = new Transform[3];

  /// <summary>
  /// Seconds for each arm rotation. The sequences wait the same span before the next step, so each
  /// rotation has had its full time before the pose is recorded.
  /// </summary>
  private const float thtSpd = 0.2f;
  private const float thtSpd_Ku = 0.2f;
  private const float thtSpd_Er = 0.2f;

  public delegate void iFunc();
  public struct ArmMoveProc
  {
    public iFunc Cut;
  }
  /// <summary>
  /// Indexed [side, pose], with side 0 right and 1 left. Only the entries assigned in SetUp have a
  /// handler; for example, the right side has no D_Nnm or Para entry, and its Cut stays null.
  /// </summary>
  public ArmMoveProc[,] amProc = new ArmMoveProc[2, CommDef.APose.Num];
  public struct ggCodeProc
  {
    public iFunc2 Cut;
  }
  public delegate void iFunc2(int ggCode);
  /// <summary>
  /// Indexed by CommDef.GgSend. SetUp fills only Rule2 and Rule3, so ToSend must name one of those
  /// when a pose ends.
  /// </summary>
  public ggCodeProc[] ggcProc = new ggCodeProc[3];


  private GameController gc;
  private svmArm svArm;

  private int nowPose_R, nowPose_L;
  private bool pDoing_R, pDoing_L;
  private Sequence seq_R, seq_L;

  /// <summary>
  /// Selects which ggcProc entry OnPoseEndProc calls.
  /// </summary>
  private int ToSend;
  /// <summary>
  /// Maps a right-left pose key from Make_ListKey to a result code; built once in SetUp.
  /// </summary>
  private Dictionary<string, int> dicGg;

  public void SetUp(GameController GC)
  {
    gc = GC;

    svArm = new svmArm();
    // Loads pose data before any handler runs, since every SetTehata method reads quaternions from
    // svArm.
    svArm.Data_Load();

    // アームポーズ初期化
    // 0: 右アーム / 1: 左アーム
    amProc = new ArmMoveProc[2, CommDef.APose.Num];
    amProc[0, CommDef.APose.Down].Cut = Right_Down;
    amProc[0, CommDef.APose.D_Side].Cut = Right_TiltDown;
    amProc[0, CommDef.APose.Side].Cut = Right_Side;
    amProc[0, CommDef.APose.U_Side].Cut = Right_TiltUp;
    amProc[0, CommDef.APose.Up].Cut = Right_Up;
    // Cross and Ku_1 use the same two-arm handler on both sides, so either side's request moves
    // both arms.
    amProc[0, CommDef.APose.Cross].Cut = LR_Cross;
    amProc[0, CommDef.APose.Ku_1].Cut = LR_Ku;
    amProc[1, CommDef.APose.Down].Cut = Left_Down;
    amProc[1, CommDef.APose.D_Side].Cut = Left_TiltDown;
    amProc[1, CommDef.APose.Side].Cut = Left_Side;
    amProc[1, CommDef.APose.U_Side].Cut = Left_TiltUp;
    amProc[1, CommDef.APose.Up].Cut = Left_Up;
    amProc[1, CommDef.APose.Cross].Cut = LR_Cross;
    amProc[1, CommDef.APose.Ku_1].Cut = LR_Ku;
    amProc[1, CommDef.APose.D_Nnm].Cut = Left_SpTiltDown;
    amProc[1, CommDef.APose.Para].Cut = Left_SpPara;

    // ゲーム毎の処理
    ggcProc = new ggCodeProc[3];
    // These read gc.main.rm, so the GameController's rule objects must already exist when SetUp
    // runs.
    ggcProc[CommDef.GgSend.Rule2].Cut = gc.main.rm.r2.Sel_GengaList;
    ggcProc[CommDef.GgSend.Rule3].Cut = gc.main.rm.r3.Genga_Progress;

    // 元画リストの作成
    Make_GengaList();

    // Init only resets the recorded poses to Down; it does not rotate the transforms.
    Init();
    Disp(false);
  }

  public void Init()
  {
    Init_PoseDat();
  }

  public void Disp(bool disp, int mode = 0)
  {
    goP.SetActive(disp);
  }

  public void Set_ToSend(int to_send)
  {
    ToSend = to_send;
  }

  public bool IsDisp()
  {
    return goP.activeSelf;
  }

  public void DoProc(int L_R, int pose)
  {
    // Throws NullReferenceException when the [L_R, pose] entry was never assigned.
    amProc[L_R, pose].Cut();
  }

  // 初期姿勢に戻す
  public void DoAllDown()
  {
    // Each side does nothing if it is already Down or still tweening.
    amProc[0, CommDef.APose.Down].Cut();
    amProc[1, CommDef.APose.Down].Cut();
  }

  private void SetTehata_R(int mode)
  {
    // 同じ指示の場合は何もしない
    if (mode.Equals(nowPose_R))
    {
      return;
    }

    // トゥイーン中は何もしない
    if (gc.tw.TweenCheck(seq_R))
    {
      return;
    }

    // クロスの場合はクロス処理へ
    if (mode.Equals(CommDef.APose.Ku_1))
    {
      SetTehata_KU_R();
      return;
    }

    // Three rotations, one per transform in tranSmR, in the same order.
    List<Quaternion> qut = svArm.Get_ArmDat(0, mode);
    // Marks the right arm busy so the left arm's OnPoseEndProc waits for this one to finish.
    pDoing_R = true;
    seq_R = DOTween.Sequence();
    seq_R
      .AppendCallback(() =>
      {
        tranSmR[0].DORotateQuaternion(qut[0], thtSpd);
        tranSmR[1].DORotateQuaternion(qut[1], thtSpd);
        tranSmR[2].DORotateQuaternion(qut[2], thtSpd);
      })
      .AppendInterval(thtSpd)
      .AppendCallback(() =>
      {
        // The pose is recorded only after the 0.2 s interval, so Judge_Genga never sees a pose the
        // arm has not reached.
        nowPose_R = mode;
        pDoing_R = false;
        OnPoseEndProc(0);
      });
    // Plays at once rather than inside the sequence: sound 2 for Down, sound 1 for any other pose.
    var sound_num = mode.Equals(CommDef.APose.Down) ? 2 : 1;
    gc.sp.PlayEffect_Eff("hata", sound_num);
  }
  
  /// <summary>
  /// Mirrors SetTehata_R for the left arm, using side 1 of the pose data and the left-side state
  /// fields.
  /// </summary>
  private void SetTehata_L(int mode)
  {
    if (mode.Equals(nowPose_L))
    {
      return;
    }
    if (gc.tw.TweenCheck(seq_L))
    {
      return;
    }
    if (mode.Equals(CommDef.APose.Ku_1))
    {
      SetTehata_KU_L();
      return;
    }
    List<Quaternion> qut = svArm.Get_ArmDat(1, mode);
    pDoing_L = true;
    seq_L = DOTween.Sequence();
    seq_L
      .AppendCallback(() =>
      {
        tranSmL[0].DORotateQuaternion(qut[0], thtSpd);
        tranSmL[1].DORotateQuaternion(qut[1], thtSpd);
        tranSmL[2].DORotateQuaternion(qut[2], thtSpd);
      })
      .AppendInterval(thtSpd)
      .AppendCallback(() =>
      {
        nowPose_L = mode;
        pDoing_L = false;
        OnPoseEndProc(1);
      });
    var sound_num = mode.Equals(CommDef.APose.Down) ? 2 : 1;
    gc.sp.PlayEffect_Eff("hata", sound_num);
  }

  private void SetTehata_KU_R()
  {
    // Ku_1 and Ku_2 play back to back: Ku_1 over 0.2 s, a 0.25 s wait, Ku_2 over 0.2 s, then a 0.2
    // s wait, about 0.65 s in all.
    List<Quaternion> qut_1 = svArm.Get_ArmDat(0, CommDef.APose.Ku_1);
    List<Quaternion> qut_2 = svArm.Get_ArmDat(0, CommDef.APose.Ku_2);
    pDoing_R = true;
    seq_R = DOTween.Sequence();
    seq_R
      .AppendCallback(() =>
      {
        gc.sp.PlayEffect_Eff("hata", 1);
        tranSmR[0].DORotateQuaternion(qut_1[0], thtSpd_Ku);
        tranSmR[1].DORotateQuaternion(qut_1[1], thtSpd_Ku);
        tranSmR[2].DORotateQuaternion(qut_1[2], thtSpd_Ku);
      })
      .AppendInterval(thtSpd_Ku + 0.05f)
      .AppendCallback(() =>
      {
        gc.sp.PlayEffect_Eff("hata", 1);
        tranSmR[0].DORotateQuaternion(qut_2[0], thtSpd_Ku);
        tranSmR[1].DORotateQuaternion(qut_2[1], thtSpd_Ku);
        tranSmR[2].DORotateQuaternion(qut_2[2], thtSpd_Ku);
      })
      .AppendInterval(thtSpd_Ku)
      .AppendCallback(() =>
      {
        // Recorded as Ku_1 even though the arm ends at Ku_2, so the pair key matches the Ku_1-Ku_1
        // entry in dicGg.
        nowPose_R = CommDef.APose.Ku_1;
        pDoing_R = false;
        OnPoseEndProc(0);
      });
  }
  
  private void SetTehata_KU_L()
  {
    List<Quaternion> qut_1 = svArm.Get_ArmDat(1, CommDef.APose.Ku_1);
    List<Quaternion> qut_2 = svArm.Get_ArmDat(1, CommDef.APose.Ku_2);
    pDoing_L = true;
    seq_L = DOTween.Sequence();
    seq_L
      .AppendCallback(() =>
      {
        gc.sp.PlayEffect_Eff("hata", 1);
        tranSmL[0].DORotateQuaternion(qut_1[0], thtSpd_Ku);
        tranSmL[1].DORotateQuaternion(qut_1[1], thtSpd_Ku);
        tranSmL[2].DORotateQuaternion(qut_1[2], thtSpd_Ku);
      })
      .AppendInterval(thtSpd_Ku + 0.05f)
      .AppendCallback(() =>
      {
        gc.sp.PlayEffect_Eff("hata", 1);
        tranSmL[0].DORotateQuaternion(qut_2[0], thtSpd_Ku);
        tranSmL[1].DORotateQuaternion(qut_2[1], thtSpd_Ku);
        tranSmL[2].DORotateQuaternion(qut_2[2], thtSpd_Ku);
      })
      .AppendInterval(thtSpd_Ku)
      .AppendCallback(() =>
      {
        nowPose_L = CommDef.APose.Ku_1;
        pDoing_L = false;
        OnPoseEndProc(1);
      });
  }

  public void Erase_Signal()
  {
    // The right arm runs the erase motion while the left goes to Down, which does nothing if the
    // left arm is already there.
    SetTehata_ER_R();
    SetTehata_L(CommDef.APose.Down);
  }

  /// <summary>
  /// Unlike SetTehata_R, there is no same-pose check, so repeated erase signals replay the motion
  /// whenever the arm is not tweening.
  /// </summary>
  private void SetTehata_ER_R()
  {
    // トゥイーン中は何もしない
    if (gc.tw.TweenCheck(seq_R))
    {
      return;
    }
    // Extra hold after the second raise. Step waits are 0.2, 0.2, 0.4 and 0.2 s, so the right arm
    // settles about 1.0 s after the call.
    float et = 0.2f;
    
    // Moves Up, to Side, back Up, then Down. Sounds play on the last three steps, with sound 2 on
    // the drop to Down.
    List<Quaternion> qut_1 = svArm.Get_ArmDat(0, CommDef.APose.Up);
    List<Quaternion> qut_2 = svArm.Get_ArmDat(0, CommDef.APose.Side);
    List<Quaternion> qut_3 = svArm.Get_ArmDat(0, CommDef.APose.Down);
    pDoing_R = true;
    seq_R = DOTween.Sequence();
    seq_R
      .AppendCallback(() =>
      {
        tranSmR[0].DORotateQuaternion(qut_1[0], thtSpd_Er);
        tranSmR[1].DORotateQuaternion(qut_1[1], thtSpd_Er);
        tranSmR[2].DORotateQuaternion(qut_1[2], thtSpd_Er);
      })
      .AppendInterval(thtSpd_Er)
      .AppendCallback(() =>
      {
        gc.sp.PlayEffect_Eff("hata", 1);
        tranSmR[0].DORotateQuaternion(qut_2[0], thtSpd_Er);
        tranSmR[1].DORotateQuaternion(qut_2[1], thtSpd_Er);
        tranSmR[2].DORotateQuaternion(qut_2[2], thtSpd_Er);
      })
      .AppendInterval(thtSpd_Er)
      .AppendCallback(() =>
      {
        gc.sp.PlayEffect_Eff("hata", 1);
        tranSmR[0].DORotateQuaternion(qut_1[0], thtSpd_Er);
        tranSmR[1].DORotateQuaternion(qut_1[1], thtSpd_Er);
        tranSmR[2].DORotateQuaternion(qut_1[2], thtSpd_Er);
      })
      .AppendInterval(thtSpd_Er + et)
      .AppendCallback(() =>
      {
        gc.sp.PlayEffect_Eff("hata", 2);
        tranSmR[0].DORotateQuaternion(qut_3[0], thtSpd_Er);
        tranSmR[1].DORotateQuaternion(qut_3[1], thtSpd_Er);
        tranSmR[2].DORotateQuaternion(qut_3[2], thtSpd_Er);
      })
      .AppendInterval(thtSpd_Er)
      .AppendCallback(() =>
      {
        // Erase is not a real arm pose; it exists only so the erase signal maps to its own code in
        // dicGg.
        nowPose_R = CommDef.APoseAdd.Erase;
        pDoing_R = false;
        OnPoseEndProc(0);
      });
  }
  
  private void OnPoseEndProc(int R_L)
  {
    // Fires only when the other arm is not mid-move. For a two-arm move such as LR_Cross, both
    // flags are set at the start, so only the arm that finishes second triggers the lookup. If the
    // other arm's request did nothing, the finishing arm fires alone.
    if (R_L.Equals(0) && !pDoing_L ||
        R_L.Equals(1) && !pDoing_R)
    {
      int ggCode = Judge_Genga(nowPose_R, nowPose_L);
      // Example: after Erase_Signal with the left arm already Down, the key is Erase-Down and the
      // receiver gets Gg.Erase.
      ggcProc[ToSend].Cut(ggCode);
    }
  }

  private string Make_ListKey(int pose_R, int pose_L)
  {
    // Right pose first, then left, so (Up, Down) and (Down, Up) are distinct keys giving No2 and
    // No2R.
    return string.Format("{0}-{1}", pose_R, pose_L);
  }

  private int Judge_Genga(int pose_R, int pose_L)
  {
    string tk = Make_ListKey(pose_R, pose_L);
    int ggCode;
    if (!dicGg.TryGetValue(tk, out ggCode))
    {
      // Unlisted combinations give the Empty code instead of failing.
      ggCode = CommDef.Gg.Empty;
    }
    return ggCode;
  }

  private void Init_PoseDat()
  {
    // Down-Down matches the Def entry in dicGg, so the recorded state starts at the default code.
    nowPose_R = CommDef.APose.Down;
    nowPose_L = CommDef.APose.Down;
    pDoing_R = false;
    pDoing_L = false;
  }

  private void Make_GengaList()
  {
    // Dictionary.Add throws on a repeated key, so each right-left pair may appear only once.
    dicGg = new Dictionary<string, int>();
    dicGg.Add(Make_ListKey(CommDef.APose.Down, CommDef.APose.Down), CommDef.Gg.Def);
    dicGg.Add(Make_ListKey(CommDef.APose.Side, CommDef.APose.Side), CommDef.Gg.No1);
    dicGg.Add(Make_ListKey(CommDef.APose.Up, CommDef.APose.Down), CommDef.Gg.No2);
    dicGg.Add(Make_ListKey(CommDef.APose.Down, CommDef.APose.Up), CommDef.Gg.No2R);
    dicGg.Add(Make_ListKey(CommDef.APose.D_Side, CommDef.APose.U_Side), CommDef.Gg.No3);
    dicGg.Add(Make_ListKey(CommDef.APose.U_Side, CommDef.APose.D_Side), CommDef.Gg.No4);
    dicGg.Add(Make_ListKey(CommDef.APose.Cross, CommDef.APose.Cross), CommDef.Gg.No5);
    dicGg.Add(Make_ListKey(CommDef.APose.Side, CommDef.APose.Para), CommDef.Gg.No6);
    dicGg.Add(Make_ListKey(CommDef.APose.Up, CommDef.APose.Side), CommDef.Gg.No7);
    dicGg.Add(Make_ListKey(CommDef.APose.Side, CommDef.APose.Down), CommDef.Gg.No8);
    dicGg.Add(Make_ListKey(CommDef.APose.Side, CommDef.APose.D_Nnm), CommDef.Gg.No9);
    dicGg.Add(Make_ListKey(CommDef.APose.U_Side, CommDef.APose.U_Side), CommDef.Gg.No10);
    dicGg.Add(Make_ListKey(CommDef.APose.Ku_1, CommDef.APose.Ku_1), CommDef.Gg.No11);
    dicGg.Add(Make_ListKey(CommDef.APose.Up, CommDef.APose.Up), CommDef.Gg.No12);
    dicGg.Add(Make_ListKey(CommDef.APose.Down, CommDef.APose.U_Side), CommDef.Gg.No13);
    dicGg.Add(Make_ListKey(CommDef.APose.U_Side, CommDef.APose.Down), CommDef.Gg.No14);
    // Erase on the right side is reachable only through Erase_Signal.
    dicGg.Add(Make_ListKey(CommDef.APoseAdd.Erase, CommDef.APose.Down), CommDef.Gg.Erase);
  }

  #region アームポーズ処理
  // 0
  private void Left_Down ()
  {
    SetTehata_L(CommDef.APose.Down);
  }
  // 1
  private void Left_TiltDown()
  {
    SetTehata_L(CommDef.APose.D_Side);
  }
  // 2
  private void Left_Side ()
  {
    SetTehata_L(CommDef.APose.Side);
  }
  // 3
  private void Left_TiltUp()
  {
    SetTehata_L(CommDef.APose.U_Side);
  }
  // 4
  private void Left_Up()
  {
    SetTehata_L(CommDef.APose.Up);
  }
  // 8
  private void Left_SpTiltDown()
  {
    SetTehata_L(CommDef.APose.D_Nnm);
  }
  // 9
  private void Left_SpPara()
  {
    SetTehata_L(CommDef.APose.Para);
  }

  // 0
  private void Right_Down()
  {
    SetTehata_R(CommDef.APose.Down);
  }
  // 1
  private void Right_TiltDown()
  {
    SetTehata_R(CommDef.APose.D_Side);
  }
  // 2
  private void Right_Side()
  {
    SetTehata_R(CommDef.APose.Side);
  }
  // 3
  private void Right_TiltUp()
  {
    SetTehata_R(CommDef.APose.U_Side);
  }
  // 4
  private void Right_Up()
  {
    SetTehata_R(CommDef.APose.Up);
  }
  // 5 & 5
  private void LR_Cross()
  {
    // Each call checks its own arm, so one side may move while the other stays put if it is
    // already crossed or tweening.
    SetTehata_R(CommDef.APose.Cross);
    SetTehata_L(CommDef.APose.Cross);
  }
  // 6 & 6
  private void LR_Ku()
  {
    SetTehata_R(CommDef.APose.Ku_1);
    SetTehata_L(CommDef.APose.Ku_1);
  }
  #endregion
}
