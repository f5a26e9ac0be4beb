/*
 * Stores arm poses, each made of three rotations, for two sides and ten poses in an encrypted file
 * through SaveUty. Each slot is one string of twelve numbers, the x, y, z and w of three
 * quaternions, joined by ':'. Data_Load fills svData from the file or with all-zero strings.
 * Get_ArmDat and Set_ArmDat convert one slot to and from a list of three Quaternions, and
 * Data_Save writes every slot back.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

/* ポーズデータ */
public class svmArm
{
    const string filePath = "ArmMove.bytes";  //２０２２年１月１４日
    const string Sep_Moji = ":";
    
    private SaveUty su;
    public SaveData svData; //セーブして欲しいやつここ↓へ

    /*#########################################
     SaveData：セーブして欲しいやつここ↓へ*/
    [System.Serializable]
    public class SaveData
    {
        //肩、腕、手首の３つのQuaternion情報
        public string[,] arm = new string[2, 10];

    }
    //#########################################

    /* コンストラクタ(クラス生成時に最初に一回だけ実行される) */
    public svmArm()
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
        object data = new object();

        if (su.Load(ref data)) //読めたとき
        {
            svData = data as SaveData;
        }
        else     //SaveData初期化
        {
            string strStt="";
            // Builds twelve "0.00" fields with a ':' before each one except the first, the same
            // layout Set_ArmDat writes.
            for (int i = 0; i < 12; i++){
                if (!i.Equals(0)) strStt += Sep_Moji;
                strStt += "0.00";
            }
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    svData.arm[i,j] = strStt;
                }
            }
        }
    }

    //////////////////////////ここまで固定部分//////////////////////

    /* 左右、アーム番号からdatを取得 */
    public List<Quaternion> Get_ArmDat(int L_R, int aPose){
        List<Quaternion> lstQut = new List<Quaternion>();

        // Fields 0–3 make the first quaternion, 4–7 the second and 8–11 the third; a slot with
        // fewer than twelve fields throws.
        string[] strArray = svData.arm[L_R, aPose].Split(Sep_Moji);

        lstQut.Add(new Quaternion(float.Parse( strArray[ 0]), float.Parse( strArray[ 1]), float.Parse( strArray[ 2]), float.Parse( strArray[ 3])));
        lstQut.Add(new Quaternion(float.Parse( strArray[ 4]), float.Parse( strArray[ 5]), float.Parse( strArray[ 6]), float.Parse( strArray[ 7])));
        lstQut.Add(new Quaternion(float.Parse( strArray[ 8]), float.Parse( strArray[ 9]), float.Parse( strArray[10]), float.Parse( strArray[11])));

        return lstQut;
    }

    /* 左右、アーム番号からdatを設定 */
    public void Set_ArmDat(List<Quaternion> qut, int L_R, int aPose){
        // Twelve values plus eleven separators give 23 entries.
        string[] strArray = new string[23];
        // Each component is rounded to two decimals, so 0.7071 becomes "0.71" and a loaded
        // rotation can differ slightly from the one saved.
        strArray[ 0] = qut[0].x.ToString("0.00");
        strArray[ 1] = Sep_Moji;
        strArray[ 2] = qut[0].y.ToString("0.00");
        strArray[ 3] = Sep_Moji;
        strArray[ 4] = qut[0].z.ToString("0.00");
        strArray[ 5] = Sep_Moji;
        strArray[ 6] = qut[0].w.ToString("0.00");
        strArray[ 7] = Sep_Moji;
        strArray[ 8] = qut[1].x.ToString("0.00");
        strArray[ 9] = Sep_Moji;
        strArray[10] = qut[1].y.ToString("0.00");
        strArray[11] = Sep_Moji;
        strArray[12] = qut[1].z.ToString("0.00");
        strArray[13] = Sep_Moji;
        strArray[14] = qut[1].w.ToString("0.00");
        strArray[15] = Sep_Moji;
        strArray[16] = qut[2].x.ToString("0.00");
        strArray[17] = Sep_Moji;
        strArray[18] = qut[2].y.ToString("0.00");
        strArray[19] = Sep_Moji;
        strArray[20] = qut[2].z.ToString("0.00");
        strArray[21] = Sep_Moji;
        strArray[22] = qut[2].w.ToString("0.00");

        string strBuf = string.Concat(strArray);

        // Only memory changes here; Data_Save must follow to keep the slot.
        svData.arm[L_R, aPose] = strBuf;
    }
}
