/*
 * Loads the kana table from a Resources text asset, one comma-separated line per kana. Each record
 * is indexed in four dictionaries: by kana code, by kana character, by picture code, and by row
 * number to kana code. The indexer lookups throw KeyNotFoundException on a missing key, while the
 * TryGetValue lookups return false instead. Random and shuffled access use row numbers 0 to 48, so
 * the file's first column must cover that range. Chg_MojiToKanaDat turns a string into records,
 * splitting any character whose code contains B or P into its base record followed by a marker
 * record.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
public class KanaRead
{
	//=================================
	//プロパティ
	//=================================
	private const string fname = @"Texts/aiueo";                            //カナ50音テキストファイルのパスを格納
    /// <summary>
    /// Number of rows used for random and shuffled access. Random.Range with int arguments excludes
    /// the maximum, so rows 0 to 48 are used.
    /// </summary>
    private const int RDM_MAX = 49;
    /// <summary>
    /// Codes of the two marker records that Chg_MojiToKanaDat appends after a split character.
    /// </summary>
    private const string code_B = "Z1";
    private const string code_P = "Z2";
    /// <summary>
    /// Letters that, when found in a kana code, make V3 and Chg_MojiToKanaDat redirect to the base
    /// record.
    /// </summary>
    private const string mark_B = "B";
	private const string mark_P = "P";
    //=================================
    //プライベート変数
    //=================================
	private GameController gc;
	//---------------------------------------------------|
	private Dictionary<string,CommDef.KanaDat> dicK;		//ディクショナリー型で読み込んだカナ50音を管理(カナのコードが添え字、カナ文字クラスを値とする)
	private Dictionary<string,CommDef.KanaDat> dicR;		//カナ文字をkeyに持ち、カナ文字クラスを値とする
	private Dictionary<string,CommDef.KanaDat> dicG;		    //原画のコードからカナクラスを引けるようにする
	private Dictionary<int,string> dicS;					//行の番号をkeyに持ち、カナのコードを値とする
    /// <summary>
    /// Filled by MakeAllKanaList; its entries stay null until that runs.
    /// </summary>
    private string[] allKanaList = new string[RDM_MAX];
	//***************************************************************************
	//初期化処理
	//***************************************************************************
	#region SetUp
	public void SetUp(GameController GC) {
        gc = GC;
        SetKanaData(fname);
	}
    #endregion
    //***************************************************************************
    //テキストファイルを読み込んでカナリストを作成する
    //***************************************************************************
    #region SetKanaData
    private void SetKanaData(string fname) {
		// If the asset is missing or is not a TextAsset, the `as` cast yields null and LoadCSV
		// throws when it reads file.text.
		TextAsset csv= Resources.Load(fname) as TextAsset;					    //カナ50音テキストファイルを読み込む
		List<string> mojiList = LoadCSV(csv);									//読み込んだastを分割して格納

		dicK = new Dictionary<string,CommDef.KanaDat>();
		dicR = new Dictionary<string,CommDef.KanaDat>();
		dicG = new Dictionary<string,CommDef.KanaDat>();
		dicS = new Dictionary<int,string>();

		// Each line needs at least six fields: row number, kana code, character, picture code,
		// trigger name and row value. A shorter or blank line throws IndexOutOfRangeException. Add
		// throws ArgumentException on a duplicate key, so codes, characters, picture codes and row
		// numbers must each be unique.
		foreach(string moji in mojiList) {										//csvリストごとに文字列を分割し、カナ50音のクラスに格納後、ディクショナリーへ格納
			string[] wk = moji.Split(',');										//カンマで区切って分割
            CommDef.KanaDat kDat;                                               //カナ50音のクラス
			kDat.KCode = wk[1];													//カナのコード
			kDat.KName = wk[2];													//カナ文字
			kDat.GCode = wk[3];													//カナの原画のトリガー
			kDat.trigName = wk[4];												//原画名のトリガー
			kDat.Row = float.Parse(wk[5]);										//所属する列
			//---------------------------------------|
			dicK.Add(wk[1],kDat);												//キーにkCodeを持ち、OBJにカナの文字列を持つように格納
			dicR.Add(wk[2],kDat);
			dicS.Add(int.Parse(wk[0]),wk[1]);									//キーに行の番号を持ち、OBJにkCodeを持つように格納
            dicG.Add(wk[3],kDat);
        }
    }
    #endregion
    //***************************************************************************
    //テキストファイルの読み込み
    //***************************************************************************
    #region LoadCSV
    public List<string> LoadCSV(TextAsset file) {							//テキストファイルの読み込み
		StringReader reader = new StringReader(file.text);
		List<string> buf = new List<string>();
		// Peek returns -1 only at the end of the text, so every line, including a blank one inside
		// the text, is kept.
		while(reader.Peek() > -1) {
			string wk = reader.ReadLine();
			buf.Add(wk);
		}
		return buf;
    }
    #endregion
    //***************************************************************************
    //独自メソッド
    //***************************************************************************
    #region key-values
    //***************************************************************************
    //カナのコードからクラスを参照する
    //***************************************************************************
    #region Ret_KanaData
    public CommDef.KanaDat Ret_KanaData(string code) {							//カナコードから対応したクラスを参照(存在しないコードを指定した場合はエラーになりうる)
		// Throws KeyNotFoundException for an unknown code.
		return dicK[code];
	}
    #endregion
    //***************************************************************************
    //***************************************************************************
    //存在しないコードを指定した際にエラーにならない参照メソッド
    //***************************************************************************
    #region Ret_KanaDataV4
    public bool Ret_KanaDataV4(string code,out CommDef.KanaDat kd) {
		// For a missing code, this returns false and kd is the default struct.
		return dicK.TryGetValue(code,out kd);
    }
    #endregion
    //***************************************************************************
    //カナ文字からクラスを参照する
    //***************************************************************************
    #region Ret_KanaDataV2
    public CommDef.KanaDat Ret_KanaDataV2(string kanaMj) {						//カナ文字からクラスを参照
		return dicR[kanaMj];
    }
    #endregion
    public CommDef.KanaDat Ret_KanaDataV3(string kanaMj) {
        CommDef.KanaDat kd = dicR[kanaMj];									    //カナ文字から対応したクラスを参照
        //+++++++++++++++++++++++++++++++++++|
        CommDef.KanaDat buf;
        // A code containing B or P is redirected to the record whose code is the two characters at
        // positions 1 and 2. For a code "B05", Substring(1,2) gives "05". Such a code must be at
        // least three characters long, or Substring throws.
        if(kd.KCode.Contains(mark_B)||kd.KCode.Contains(mark_P)) {
            buf = Ret_KanaData(kd.KCode.Substring(1,2));
        }
        else {
            buf = kd;
        }
        return buf;
    }
    #region Ret_KanaDataV3
    //=================================
    //原画のトリガーコードからカナクラスを参照する
    //=================================
    public bool Ret_KanaDataV3(string gCode,out CommDef.KanaDat kd) {			//存在しない場合はfalseを返す
        return dicG.TryGetValue(gCode,out kd);
    }
    #endregion
    //***************************************************************************
    //カナのランダムデータを参照する
    //***************************************************************************
    #region Ret_KanaRdm
    public CommDef.KanaDat Ret_KanaRdm() {
		// Gives 0 to 48. The row number is turned into a code through dicS, and the record is then
		// fetched through dicK.
		int rdm = Random.Range(0,RDM_MAX);									    //ランダム値を取得
		string ss = dicS[rdm];
		return dicK[ss];
    }
	#endregion
	#endregion
	#region allKanaList
	//***************************************************************************
	//カナ50音のランダムなリストの作成
	//***************************************************************************
	#region MakeAllKanaList
	public void MakeAllKanaList() {
		// The loop below writes allKanaList[i] for each number, so nums must not be longer than
		// RDM_MAX.
		int[] nums = gc.uty.MakeNumberArray(RDM_MAX,0);			//数値配列を作成
		gc.uty.ShuffleArray(nums);								//数値配列をシャッフル
		for(int i = 0;i<nums.Length;i++) {
			allKanaList[i] = dicS[nums[i]];						//数値配列を参照して、ランダム値をdicSのkeyに指定して値を取り出しておく
		}
	}
	#endregion
	//***************************************************************************
	//ランダム順に格納したカナ配列からクラスを返す
	//***************************************************************************
	#region Ret_KanaByIdx
	public CommDef.KanaDat Ret_KanaByIdx(int idx) {
		// Reads the shuffled order. Before MakeAllKanaList runs, the entry is null and the
		// dictionary indexer throws ArgumentNullException.
		return dicK[allKanaList[idx]];
    }
	#endregion
	public CommDef.KanaDat Ret_KanaByIdxV2(int idx) {
		// Uses table order: idx is the row number itself, so neighbouring indices are neighbouring
		// rows.
		return dicK[dicS[idx]];
    }
	//***************************************************************************
	//カナ文字のコードに対応したインデックスを返す
	//***************************************************************************
	#region Ret_IdxByKana
	public int Ret_IdxByKana(string kcode) {
		// Linear search over dicS. If no value matches, FirstOrDefault returns the default pair
		// with Key 0, so an unknown code looks the same as row 0.
		return dicS.FirstOrDefault(x=>x.Value.Equals(kcode)).Key;				//ディクショナリのvalueがkCodeと同条件を検索してkeyを返す
	}
	#endregion
	public List<CommDef.KanaDat> Chg_MojiToKanaDat(string moji) {
        List<string> buf = new List<string>();
        for(int i =0;i<moji.Length;i++) {
            // Splits the string into single UTF-16 characters. Each one must be a key in dicR, or
            // Ret_KanaDataV2 throws.
            buf.Add(moji.Substring(i,1));
        }
        CommDef.KanaDat kDat;
        List<CommDef.KanaDat> ans = new List<CommDef.KanaDat>();
        // The two marker records are fetched once before the loop; if either code is missing, this
        // throws.
        CommDef.KanaDat kBBuf = Ret_KanaData(code_B);
        CommDef.KanaDat kPBuf = Ret_KanaData(code_P);
        for(int i =0;i<buf.Count;i++) {
            kDat = Ret_KanaDataV2(buf[i]);
            // B is checked before P, so a code containing both takes the B path. A split character
            // adds two entries, for example base record then the Z1 record.
            if(kDat.KCode.Contains(mark_B)) {
                ans.Add(Ret_KanaData(kDat.KCode.Substring(1,2)));
                ans.Add(kBBuf);
            }
            else if(kDat.KCode.Contains(mark_P)) {
                ans.Add(Ret_KanaData(kDat.KCode.Substring(1,2)));
                ans.Add(kPBuf);
            }
            else {
                ans.Add(kDat);
            }
        }
        
        return ans;
    }
	#endregion
}
