/*
 * Debug tool that saves the current rotations of three transforms into svmArm under a side and
 * pose index, and tweens the transforms back to a saved pose.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class dbgArm : MonoBehaviour
{
    [SerializeField] private Transform[] tranSm = new Transform[3];    //腕とかUI
    [SerializeField] private int R_L;       //右なら０、左なら１
    [SerializeField] private ArmPose pose;  //ポーズ 

    private GameController gc;  //ゲームコントローラ

    /// <summary>
    /// Its ten values match the second dimension of svmArm.SaveData.arm.
    /// </summary>
    enum ArmPose
    {
        下ろし,
        斜め下,
        横,
        斜め上,
        上,
        クロス,
        ク１,
        ク２,
        左特斜め,
        左特平行
    }

    void Start()
    {
        gc = GameObject.Find("GMC").GetComponent<GameController>();
    }

    /* セーブボタン */
    public void SaveProc()
    {
        // Loading first keeps the other stored poses, since Set_ArmDat changes only one slot
        // before the whole file is rewritten.
        gc.svArm.Data_Load();

        List<Quaternion> lstQt = new List<Quaternion>();
        for (int x = 0; x < 3; x++)
        {
            lstQt.Add(tranSm[x].rotation);  //現在角度
        }
        gc.svArm.Set_ArmDat(lstQt, R_L, (int)pose);
        gc.svArm.Data_Save();
    }

    /* ロードボタン */
    public void LoadProc()
    {
        gc.svArm.Data_Load();
        List<Quaternion> lstQt = gc.svArm.Get_ArmDat(R_L, (int)pose);
        for (int x = 0; x < 3; x++)
        {
            tranSm[x].DORotateQuaternion(lstQt[x], 0.5f);
        }
    }
}
