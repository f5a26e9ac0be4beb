/*
 * Maps the face mesh's blend shapes to the FaceList expression slots and sets their weights. Awake
 * reads every blend-shape name from the shared mesh, looks up each FaceList name among them, and
 * caches the eye-close and brow indices used for blinking. An expression is staged with
 * ClearFaceData and SetFaceData, then ChgBlendShape writes all staged values in one pass. EyeBlink
 * and ChgBlendShapeUnit write single weights at once.
 */
using UnityEngine;
using DG.Tweening;
using MdlParaDef;

/// <summary>
/// ParamCtrl.
/// BlendShapeの管理を行う
/// </summary>
public class ParamCtrl : MonoBehaviour
{
  [SerializeField]
  private SkinnedMeshRenderer smrFace;

  private GameController gc;
  /// <summary>
  /// Name table filled from index 0. The face mesh may have at most 100 blend shapes, and slots
  /// past its count stay null.
  /// </summary>
  private string[] bsFace = new string[100];
  /// <summary>
  /// One entry per FaceList slot, pairing the mesh blend-shape index with the staged weight.
  /// </summary>
  private FaceList.faceDat[] fDat = new FaceList.faceDat[(int)FaceList.fEnum.MAX_NUM];

  private int idx_Eye, idx_Mayu;

  private void Awake()
  {
    gc = GameObject.Find("GMC").GetComponent<GameController>();
    GetBlendShapeList(smrFace, bsFace);
    // Must run after GetBlendShapeList and before the two lookups below, which read Idx from fDat.
    GetBlendShapeIndex(bsFace);

    idx_Eye = fDat[(int)FaceList.fEnum.eye_Close].Idx;
    idx_Mayu = fDat[(int)FaceList.fEnum.brw_Fun].Idx;
  }

  private void LateUpdate()
  {
  }

  /// <summary>
  /// GetBlendShapeList.
  /// bsList(out)に全てのBlendShapeのname一覧を出力する
  /// </summary>
  /// <param name="smr">Smr.</param>
  /// <param name="bsList">Bs list.</param>
  public void GetBlendShapeList(SkinnedMeshRenderer smr,string[] bsList)
  {
    var b = smr.sharedMesh;
    int N = b.blendShapeCount;
    for (int i = 0; i < N; i++)
    {
      bsList[i] = b.GetBlendShapeName(i);
    }
  }

  /// <summary>
  /// GetBlendShapeIndex.
  /// 各表情用のBlendShapeのIndex取得
  /// </summary>
  /// <param name="bsList">Bs list.</param>
  public void GetBlendShapeIndex(string[] bsList)
  {
    int cnt = (int)FaceList.fEnum.MAX_NUM;
    for (int i = 0; i < cnt; i++)
    {
      fDat[i] = new FaceList.faceDat();
      // IndexOf gives -1 when the FaceList name is not among the mesh's blend shapes.
      fDat[i].Idx = System.Array.IndexOf(bsList, FaceList.fName[i]);
    }
  }

  /// <summary>
  /// EyeBlink.
  /// 瞬きさせる
  /// </summary>
  /// <param name="val">0(閉じる)～100(開く(default))</param>
  public void EyeBlink(float val)
  {
    smrFace.SetBlendShapeWeight(idx_Eye, val);
    // The brow shape follows the eye at half weight: val 100 sets brow 50, and val 0 sets brow 0.
    smrFace.SetBlendShapeWeight(idx_Mayu, val / 2);
  }

  /// <summary>
  /// ClearFaceData.
  /// 表情データを初期化
  /// </summary>
  public void ClearFaceData()
  {
    foreach (var v in fDat)
    {
      // Only the values reset and Idx is kept, so a following ChgBlendShape writes 0 to every
      // slot.
      v.Val = 0;
    }
  }

  /// <summary>
  /// SetFaceData.
  /// 表情データの設定
  /// </summary>
  /// <param name="idx">Index.</param>
  /// <param name="val">Value.</param>
  public void SetFaceData(int idx,float val)
  {
    fDat[idx].Val = val;
  }

  public void SetFaceData(FaceList.fEnum fpIdx, float val)
  {
    fDat[(int)fpIdx].Val = val;
  }

  /// <summary>
  /// ChgBlendShape.
  /// 表情を変更（fDatに入っている一式を実行）
  /// </summary>
  public void ChgBlendShape()
  {
    foreach (var v in fDat)
    {
      ChgBlendShapeUnit(v.Idx, v.Val);
    }
  }

  public void ChgBlendShapeUnit(int idx,float val)
  {
    smrFace.SetBlendShapeWeight(idx, val);
  }

  public void ChgBlendShapeUnit(FaceList.fEnum fpIdx,float val)
  {
    int wIdx = fDat[(int)fpIdx].Idx;
    smrFace.SetBlendShapeWeight(wIdx, val);
  }
}
