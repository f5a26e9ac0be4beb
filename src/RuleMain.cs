/*
 * Drives the rules screen, which has three pages: controls, picture practice and the kana table.
 * Rule_2, Rule_3 and KeyDisp components on the same object handle them. SetUp wires these
 * components once, and Init resets them and clears the game-end flag. DispProc sets the Rule
 * state, refreshes the UI, and shows the requested page, setting KeyDisp's key mode to match.
 * Up/down keys reach Rule_3 only while the kana key mode is active. ReturnTop records Rule as the
 * previous state so the home switch closes these pages.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.InputSystem;
public class RuleMain : MonoBehaviour {
    [SerializeField] private GameObject goTitle;                    //GO_画面名称
    /// <summary>
    /// Indexed by CommDef.Rule value; DispChange activates only the element whose index equals the
    /// requested mode.
    /// </summary>
    [SerializeField] private GameObject[] goPage = new GameObject[3];       //ページオブジェ
    /// <summary>
    /// Shown only on the R1 page and hidden on the others.
    /// </summary>
    [SerializeField] private GameObject hrfHide;
    [System.NonSerialized] public Rule_2 r2;
    [System.NonSerialized] public Rule_3 r3;
    [System.NonSerialized] public KeyDisp kd;
    //---------------------------------------------------|

    readonly private string[] strTitle= new string[]{
        "操作説明",
        "原画練習",
        "カナ50音表"
    };                                                      //各ページ名称
    private GameController gc;
    private Text txtTitle;

    /// <summary>
    /// KeyMode value for the shown page, checked by OnUpDownKeyPress.
    /// </summary>
    private int rlMode;

    //***************************************************************************
    //初期化処理
    //***************************************************************************
    #region SetUp
    public void SetUp(GameController GC) {
        gc = GC;
        r2 = GetComponent<Rule_2>();
        r3 = GetComponent<Rule_3>();
        kd = GetComponent<KeyDisp>();
        txtTitle = goTitle.GetComponentInChildren<Text>();
        r2.SetUp(gc);
        r3.SetUp(gc);
        kd.SetUp(gc);
    }
    #endregion
    //***************************************************************************
    //初期化
    //***************************************************************************
    #region Init
    public void Init() {
        gc.SetGameEnd(false);
        r2.Init();
        r3.Init();
        kd.Init();
    }
    #endregion
    //***************************************************************************
    //画面表示処理
    //***************************************************************************
    #region DispProc
    public void DispProc(int mode) {
        gc.SetGameState(CommDef.Gstat.Rule);
        gc.Change_UI();
        DispChange(mode);
    }
    #endregion
    //***************************************************************************
    //メイン画面へ戻る
    //***************************************************************************
    #region ReturnTop
    public void ReturnTop() {
        DOVirtual.DelayedCall(0.5f, () => {
            // Setting the previous state to Rule before HomeDispMain makes procMain.CleanUpProc
            // call CloseProc on the way home.
            gc.SetGameStateMae(CommDef.Gstat.Rule);
            gc.HomeDispMain(false);
        });
    }
    #endregion
    //***************************************************************************
    //表示ページを切り替え
    //***************************************************************************
    #region DispChange
    private void DispChange(int mode) {
        // Any mode other than R1 or R2 maps to the kana key mode. strTitle[mode] below still needs
        // mode within 0 to 2.
        rlMode = mode switch {
            CommDef.Rule.R1 => (int)KeyMode.rule,
            CommDef.Rule.R2 => (int)KeyMode.question,
            CommDef.Rule.R3 => (int)KeyMode.kana,
            _       => (int)KeyMode.kana
        };
        for(int i =0;i<goPage.Length;i++) {
            goPage[i].SetActive((i.Equals(mode))?true:false);
        }
        txtTitle.text = strTitle[mode];
        kd.SetMode(rlMode);
        // R1 only shows hrfHide. R2 starts the practice page, and the final else covers R3 and any
        // other mode.
        if(mode.Equals(CommDef.Rule.R1)) {
            hrfHide.SetActive(true);
        }
        else if(mode.Equals(CommDef.Rule.R2)) {
            hrfHide.SetActive(false);
            r2.DispChange_R2();
        }
        else {
            hrfHide.SetActive(false);
            r3.DispChange_R3();
        }
    }
    #endregion
    //***************************************************************************
    //上下キー検出時の処理
    //***************************************************************************
    #region OnUpDownKeyPress
    public void OnUpDownKeyPress(int mode) {
        // Ignored unless the kana page's key mode is active; Rule_3 applies its own panel check
        // after this.
        if(!rlMode.Equals((int)KeyMode.kana)) {
            return;
        }
        r3.OnUpDownKeyPress(mode);
    }
    #endregion
    //***************************************************************************
    //各ページ閉じる処理
    //***************************************************************************
    #region CloseProc
    public void CloseProc() {
        r2.CloseProc();
        r3.CloseProc();
        kd.CloseProc();
    }
    #endregion
}
