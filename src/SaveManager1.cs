/*
 * Keeps per-channel mute flags and volume levels and moves them between an encrypted file, through
 * SaveUty, and the VOL_DAT form the game uses. The constructor sets the file path and an empty
 * record. Data_Load either replaces that record with the file's contents or fills in defaults, and
 * Data_Save writes it back.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveManager1
{
    const string filePath = "SaveData1.bytes";  //２０２２年１月１４日

    private SaveUty su;
    public SaveData svData; //セーブして欲しいやつここ↓へ

    /*#########################################
     SaveData：セーブして欲しいやつここ↓へ*/
    [System.Serializable]
    public class SaveData
    {
        public bool[] mute = new bool[CommDef.AKbn.SIZE];
        public int[] vol = new int[CommDef.AKbn.SIZE];
    }
    //#########################################

    /* コンストラクタ(クラス生成時に最初に一回だけ実行される) */
    public SaveManager1()
    {
        su = new SaveUty();
        su.SetPath(filePath);
        svData = new SaveData();
    }

    /* Data保存 */
    public void Data_Save()
    {
        su.Save(svData);
    }

    /* Data読込 */
    public void Data_Load()
    {
        // This placeholder is only replaced when the file exists.
        object data = new object();

        if (su.Load(ref data)) //読めたとき
        {
            svData = data as SaveData;
        }
        else     //SaveData初期化
        {
            // With no file, the existing record is reset in place: nothing is muted, the first
            // channel gets volume 1 and the next three get 6.
            for (int i = 0; i < CommDef.AKbn.SIZE; i++)
            {
                svData.mute[i] = false;
            }
            svData.vol[0] = 1;
            svData.vol[1] = 6;
            svData.vol[2] = 6;
            svData.vol[3] = 6;
        }
    }

    //////////////////////////ここまで固定部分//////////////////////
    ////////音量//////
    /* voldatの形にしてゲーム画面に返す */
    public SaveCtrlDef.VOL_DAT Get_VolDat()
    {
        SaveCtrlDef.VOL_DAT vd = new SaveCtrlDef.VOL_DAT();
        for (int i = 0; i < CommDef.AKbn.SIZE; i++)
        {
            vd.mute[i] = svData.mute[i];    //初期値：false
            vd.vol[i] = svData.vol[i];      //初期値：６
        }
        return vd;
    }
    /* voldatを得てsaveDatに格納する */
    public void Set_VolDat(SaveCtrlDef.VOL_DAT vd)
    {
        // Set_VolDat only updates memory; Data_Save must follow for the change to reach the file.
        for (int i = 0; i < CommDef.AKbn.SIZE; i++)
        {
            svData.mute[i] = vd.mute[i];
            svData.vol[i] = vd.vol[i];
        }
    }


}
