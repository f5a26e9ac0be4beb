/*
 * Loads the game's numbered sound clips into per-category tables at construction and plays them
 * through the procSound component found in the scene. Each category (effects, voices, GUI) has
 * three parts: a dictionary from a short key to a group index, a File_List of path patterns whose
 * fileCnt counts the clips found, and a Sound_List holding the clips. Play calls take a key and
 * either a 1-based clip number or 0 for a random clip. The cycle methods repeat such random plays
 * on a looping tween that the caller keeps.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/* サウンド再生 */
public class SoundPlay
{
    /* 一種類のサウンドの最大ファイル数 */
    public const int MAX_FSIZE = 50;

    /// <summary>
    /// dirName is a format pattern whose {0:D2} takes a two-digit clip number, so "Ans/ans_{0:D2}"
    /// with 1 gives "Ans/ans_01".
    /// </summary>
    public struct File_List
    {
        public string dirName;
        public int fileCnt;
        public File_List(string p1, int p2)
        {
            dirName = p1;
            fileCnt = p2;
        }

    };

    public struct Sound_List
    {
        public string[] fName;   //ファイル名
        public AudioClip[] adName;  //ファイル
    };

    /* 線・面 */
    public Dictionary<string, int> dicE;
    /// <summary>
    /// Max_E, Max_V and Max_G size both the File_List and the Sound_List arrays, so each must equal
    /// the number of entries in its dictionary and its list.
    /// </summary>
    public const int Max_E = 4;     //ここで音の最大数を制御する
    public File_List[] fList_E;
    public procSound Snd;
    public procTween tw;

    /* ボイス */
    /* 命名規制　①大文字始まり  ②接頭語 un:未設定  fs:First st:Start qs:Question as:AllSeikai ds:DanSeikai jj:OtajjSeikai rs:Result ng:Mitoushitei se:kakushitei ex:expert */
    public Dictionary<string, int> dicV;
    public const int Max_V = 10;     //ここで音の最大数を制御する
    public File_List[] fList_V;

    /* ＧＵＩ */
    public Dictionary<string, int> dicG;
    public const int Max_G = 1;     //ここで音の最大数を制御する
    public File_List[] fList_G;

    public Sound_List[] eList;
    public Sound_List[] vList;
    public Sound_List[] gList;

    public bool voicePlaying = false;
    private GameController gc;
    public Tween twnCycle;

    public SoundPlay(GameController GC)
    {
        /* 音の分類 */
        dicE = new Dictionary<string, int>()
        {
            {"ans", 0}, {"ans2", 1}, {"hata", 2}, {"oth", 3}
        };
        fList_E = new File_List[Max_E]{
            new File_List(@"Ans/ans_{0:D2}",0),
            new File_List(@"Ans2/ans2_{0:D2}",0),
            new File_List(@"Hata/hata_{0:D2}",0),
            new File_List(@"Other/other_{0:D2}",0)
        };

        /* セリフの分類 大文字始まり f:First s:Start q:Question a:AllSeikai d:DanSeikai j:OtajjSeikai r:ResultO n:NgMsg e:Expert     */
        dicV = new Dictionary<string, int>()
        {
            {"fSt", 0}, {"fOK", 1}, {"sta", 2}, {"qst", 3},
            {"aOK", 4}, {"aNG", 5}, {"rOK", 6}, {"rNG", 7},
            {"ng1", 8}, {"ng2", 9}
        };

        fList_V = new File_List[Max_V]{
            new File_List(@"01First_S/fstS_{0:D2}",0),  //最初の触るな指定
            new File_List(@"02First_OK/fstOK_{0:D2}",0),    //桃色指定
            new File_List(@"03Start/start_{0:D2}",0),  //開始１秒前
            new File_List(@"04Ques_S/QuesS_{0:D2}",0),  //問題提示
            new File_List(@"05Ans_OK/ansOK_{0:D2}",0),  //回答する
            new File_List(@"06Ans_NG/ansNG_{0:D2}",0),
            new File_List(@"07Res_OK/resOK_{0:D2}",0),
            new File_List(@"08Res_NG/resNG_{0:D2}",0),
            new File_List(@"09NgMsg1/ngm1_{0:D2}",0),
            new File_List(@"10NgMsg2/ngm2_{0:D2}",0)
        };

        /* GUI */
        dicG = new Dictionary<string, int>()
        {
            {"gui",0}
        };
        fList_G = new File_List[Max_G]{
            new File_List(@"gui_{0:D2}",0)
        };

        /* サウンド格納 */
        eList = new Sound_List[Max_E];
        vList = new Sound_List[Max_V];
        gList = new Sound_List[Max_G];
        // Requires a scene object named SndCtrl that carries procSound. InitData runs before any
        // clip is loaded or played.
        Snd = GameObject.Find("SndCtrl").GetComponent<procSound>();
        Snd.InitData();
        gc = GC;
        tw = new procTween();

        /* サウンドファイルを読み込んで格納する */
        acStorage(CommDef.AKbn.EFF, Max_E, fList_E, eList);
        acStorage(CommDef.AKbn.VOI1, Max_V, fList_V, vList);
        acStorage(CommDef.AKbn.GUI, Max_G, fList_G, gList);

        /* デフォのボリューム調整 */
        Snd.defVolume(CommDef.AKbn.BGM, 0.2f);
        Snd.defVolume(CommDef.AKbn.GUI, 0.6f);
        Snd.defVolume(CommDef.AKbn.EFF, 0.6f);
        Snd.defVolume(CommDef.AKbn.VOI1, 0.6f);
    }

    public void acStorage(int akbn, int maxSize, File_List[] fList, Sound_List[] sList)
    {
        /* サウンドファイル格納 */
        for (int i = 0; i < maxSize; i++)
        {
            // Every group gets fixed arrays of MAX_FSIZE slots, and numbers 01 to 50 are each
            // tried. A clip found for number j+1 lands at index j and raises fileCnt by one.
            sList[i].fName = new string[MAX_FSIZE];
            sList[i].adName = new AudioClip[MAX_FSIZE];
            for (int j = 0; j < MAX_FSIZE; j++)
            {
                string tName = string.Format(fList[i].dirName, j + 1);
                AudioClip adn = Snd.GetAudioClip(akbn, tName);
                if (adn)
                {
                    fList[i].fileCnt++;
                    sList[i].fName[j] = tName;
                    sList[i].adName[j] = adn;
                }
            }
        }
    }

    ///////////////////////////////////
    /* （about Effect）サウンド再生条件制御 */

    /* エフェクト */
    public void PlayEffect_Eff(string strE, int tgt)
    {
        int kbn = dicE[strE];
        // A tgt of 0 draws a random index below fileCnt, because Range excludes its upper bound: 3
        // found clips give 0, 1 or 2. This reaches the stored clips only when they are numbered
        // from 01 without gaps. Any other tgt is a 1-based clip number, so 7 plays index 6.
        int tgtCnt = (tgt.Equals(0)) ? UnityEngine.Random.Range(0, fList_E[kbn].fileCnt) : tgt - 1;
        Snd.PlayEffect(CommDef.AKbn.EFF, eList[kbn].adName[tgtCnt]);
    }

    /* ボイス */
    public void PlayEffect_Voi(string strV, int tgt)
    {
        int kbn = dicV[strV];
        int tgtCnt = (tgt.Equals(0)) ? UnityEngine.Random.Range(0, fList_V[kbn].fileCnt) : tgt - 1;
        Snd.PlayEffect(CommDef.AKbn.VOI1, vList[kbn].adName[tgtCnt]);
    }

    ///格納している枚数を取得
    public int Ret_VoiceNum(string strV){
		// Raises KeyNotFoundException for a key missing from dicV, as the play methods do.
		return fList_V[dicV[strV]].fileCnt;
	}
    /* ＧＵＩ */
    public void PlayEffect_Gui(string strG, int tgt)
    {
        int kbn = dicG[strG];
        int tgtCnt = (tgt.Equals(0)) ? UnityEngine.Random.Range(0, fList_G[kbn].fileCnt) : tgt - 1;
        Snd.PlayEffect(CommDef.AKbn.GUI, gList[kbn].adName[tgtCnt]);
    }

    /* ============ Game系 ============ */
    #region// SE再生をループさせる

    /* サウンドセット */
    public void CyclePlay_Start(ref Tween twn, int adsKbn, string eKbn, float delay)
    {
        if (adsKbn.Equals(CommDef.AKbn.EFF))
        {
            // SetLoops(-1) repeats the delayed call without end, so a random clip plays every
            // delay seconds until CyclePlay_End stops the tween handed back through twn. Any
            // adsKbn other than EFF selects the voice table.
            twn = DOVirtual.DelayedCall(delay, () => PlayEffect_Eff(eKbn, 0)).SetLoops(-1);
        }
        else
        {
            twn = DOVirtual.DelayedCall(delay, () => PlayEffect_Voi(eKbn, 0)).SetLoops(-1);
        }
    }

    /* シークエンス破棄 */
    public void CyclePlay_End(Tween twn)
    {
        tw.TweenStop(twn, false);
    }
    #endregion

    /* 文字列が空でなければTrue */
    private bool CheckKPaku(string fname)
    {
        // Null is not equal to "", so only the empty string gives false.
        bool b = true;
        if (fname == "") b = false;
        return b;
    }
}
