/*
 * Runs the volume panel for four sound channels, keeping a working copy of the saved volume data
 * in volDat. Init and panelDisp copy from the save object. The slider and mute handlers edit
 * volDat and push each change straight to the sound player, and panelClose(true) copies volDat
 * back and saves. Closing without saving leaves the edited volumes playing, and the next panelDisp
 * reloads and reapplies the saved values.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolSetting : MonoBehaviour
{
  [SerializeField]
  public GameObject pnlBase;
  [SerializeField]
  public GameObject[] pnlMute = new GameObject[4];
  [SerializeField]
  public Slider[] sldVol = new Slider[4];
  [SerializeField]
  public Text[] txtVol = new Text[4];
  [SerializeField]
  public Sprite[] sprMute = new Sprite[2];

  private GameController gc;
  /// <summary>
  /// Default slider steps per channel: index 0 is BGM, then EFF, GUI and voice. A step is 0.1
  /// volume and shows as 10, so 6 plays at 0.6 and reads 60.
  /// </summary>
  private int[] vDef = new int[]{1,6,6,6};
  private SaveCtrlDef.VOL_DAT volDat;
  [System.NonSerialized]
  public bool vSetDisp;
  /// <summary>
  /// Set while code moves a slider, so Chg_Volume ignores the change event that the assignment
  /// raises.
  /// </summary>
  private bool NoSld;

  public void Init(GameController GC)
  {
    gc = GC;
    vSetDisp = false;
    volDat = new SaveCtrlDef.VOL_DAT();
    gc.sv1.Data_Load();
    // Loads first so volDat starts from the stored settings rather than the empty new instance.
    CopyData(false);
  }

  /// <summary>
  /// panelDisp.
  /// パネル表示処理.
  /// </summary>
  public void panelDisp()
  {
    vSetDisp = true;
    CopyData(false);
    DataSet();
    pnlBase.SetActive(true);
  }

  /// <summary>
  /// panelClose.
  /// パネルを閉じる処理（引数がある場合はデータ保存）.
  /// </summary>
  /// <param name="dataSave">If set to <c>true</c> data save.</param>
  public void panelClose(bool dataSave = false)
  {
    if (dataSave)
    {
      CopyData(true);
      gc.sv1.Data_Save();
    }
    pnlBase.SetActive(false);
    vSetDisp = false;
  }

  /// <summary>
  /// OKボタン押下
  /// 設定総合完了(pausePnl：OnOKBtn)から呼ばれる.
  /// </summary>
  public void OnCloseProc()
  {
    panelClose(true);
    gc.GameResume();
  }

  private void VolumeSet(int idx)
  {
    // Any index from 3 up falls through to the voice channel.
    int gIdx = (idx.Equals(0)) ? CommDef.AKbn.BGM :
               (idx.Equals(1)) ? CommDef.AKbn.EFF :
               (idx.Equals(2)) ? CommDef.AKbn.GUI : CommDef.AKbn.VOI1;
    // Muted channels play at 0 but keep their stored step, so unmuting restores the old level.
    float sVol = (!volDat.mute[idx]) ? volDat.vol[idx] * 0.1f : 0;
    gc.sp.Snd.defVolume(gIdx, sVol);
  }

  /// <summary>
  /// CopyData.
  /// セーブデータとローカルデータの交換.
  /// </summary>
  /// <param name="ToSvData">If set to <c>true</c> データをセーブデータへ.</param>
  public void CopyData(bool ToSvData)
  {
    if (ToSvData)
    {
      gc.sv1.Set_VolDat(volDat);
    }
    else
    {
      volDat = gc.sv1.Get_VolDat();
    }
  }

  /// <summary>
  /// スライダー位置を変更する.
  /// </summary>
  /// <param name="idx">チャンネルIndex</param>
  /// <param name="val">値</param>
  public void Chg_SldVal(int idx,int val)
  {
    NoSld = true;
    sldVol[idx].value = val;
    txtVol[idx].text = string.Format("{0}", val * 10);
    NoSld = false;
  }

  /// <summary>
  /// スライダーでボリューム調整
  /// </summary>
  /// <param name="idx">Index.</param>
  public void Chg_Volume(int idx)
  {
    // スライダー変化時に実行
    if (NoSld)
    {
      return;
    }

    volDat.vol[idx] = (int)sldVol[idx].value;
    txtVol[idx].text = string.Format("{0}", volDat.vol[idx] * 10);
    // Moving a slider unmutes its channel and updates the icon.
    if (volDat.mute[idx])
    {
      volDat.mute[idx] = false;
      Chg_MuteIcon(idx);
    }
    VolumeSet(idx);
  }

  /// <summary>
  /// ミュートアイコン画像変更
  /// </summary>
  /// <param name="idx">Index.</param>
  public void Chg_MuteIcon(int idx)
  {
    // Sprite 1 means muted, and 0 means unmuted.
    int i = (volDat.mute[idx]) ? 1 : 0;
    pnlMute[idx].GetComponent<Image>().sprite = sprMute[i];
  }

  /// <summary>
  /// ミュートボタン
  /// </summary>
  /// <param name="idx">Index.</param>
  public void MuteBtn(int idx)
  {
    gc.sp.PlayEffect_Gui("gui", 2);
    volDat.mute[idx] = !volDat.mute[idx];
    Chg_MuteIcon(idx);
    VolumeSet(idx);
  }

  public void Def_Volume()
  {
    gc.sp.PlayEffect_Gui("gui", 3);
    // Resets every channel to vDef and unmuted and applies the change at once; nothing is saved
    // until panelClose(true).
    for (int i = 0; i < 4; i++)
    {
      volDat.mute[i] = false;
      volDat.vol[i] = vDef[i];
      Chg_MuteIcon(i);
      Chg_SldVal(i, vDef[i]);
      VolumeSet(i);
    }
  }

  /// <summary>
  /// 画面へ値設定
  /// </summary>
  private void DataSet()
  {
    for (int i = 0; i < 4; i++)
    {
      Chg_MuteIcon(i);
      Chg_SldVal(i, volDat.vol[i]);
      VolumeSet(i);
    }
  }

  /// <summary>
  /// Reapplies volDat to the player without touching the panel.
  /// </summary>
  public void VolumeSetAll()
  {
    for (int i = 0; i < 4; i++)
    {
      VolumeSet(i);
    }
  }
}
