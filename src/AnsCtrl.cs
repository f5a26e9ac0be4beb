/*
 * Tracks one quiz round: how many questions remain, the correct-answer percentage, and two fill
 * meters, one for correct answers and one for wrong answers. SetUp stores the controller used for
 * sound effects. Set_QuestNum must run before Init, because Init's reset copies qMax into the
 * remaining count. After each answer, Meter_Upd lowers the count, adds one question's share to the
 * percentage on a correct answer, and grows the matching meter. IsQuestEnd becomes true once every
 * question has been counted, and Get_AnsPer reads the final percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AnsCtrl : MonoBehaviour {
  [SerializeField] GameObject[] goAns = new GameObject[2];

  [SerializeField] GameObject grphBase;
  [SerializeField] Image[] imgMtr = new Image[2];
  [SerializeField] Text txtPer;
  [SerializeField] Text txtANum;

  //WORK
  GameController gc;
  int qMax; 
  int qNum;
  int perVal;
  float plusVal;

  bool allKanaFlg;

  //*********************************
  //セットアップ
  //GameController GC  ゲームコントローラ
  //*********************************
  public void SetUp(GameController GC){
    gc = GC;
  }
  
  //*********************************
  //初期化処理
  //*********************************
  public void Init() {
    goAns[0].SetActive(false);
    goAns[1].SetActive(false);

    SetDefault();
    Meter_Disp(false);
  }

  //------------------------
  //表示
  //------------------------
  //*********************************
  //正誤マークを表示
  //bool Okflg  表示するマーク
  //*********************************
  public void DispMark(bool Okflg){
    // Effect index 1 plays for a correct answer and 2 for a wrong one; the marks use slot 0 for
    // correct and slot 1 for wrong.
    gc.sp.PlayEffect_Eff("ans", Okflg ? 1 : 2);

    int idx = (Okflg) ? 0 : 1;
    goAns[idx].SetActive(true);
    // The mark hides itself one second later through a DOTween delayed call, so the caller never
    // has to clear it.
    DOVirtual.DelayedCall(1f,() => {
      goAns[idx].SetActive(false);
    });
  }

  //*********************************
  //グラフ表示
  //bool flg  trueを表示
  //*********************************
  public void Meter_Disp(bool flg){
    grphBase.SetActive(flg);
  }

  //*********************************
  //パラメータをセット
  //int num 問題総数 
  //*********************************
  public void Set_QuestNum(int num){
    qMax = num;
    // One question's share of a full meter, e.g. 10 questions give 0.1, so each answer adds a
    // tenth of a meter.
    plusVal = 1f / qMax;

    // Answers that fill the whole percentage are only corrected when the question total equals
    // KANA_MAX.
    allKanaFlg = (num == CommDef.Df.KANA_MAX)? true : false;
  }

  private void SetDefault() {
    qNum = qMax;
    perVal = 0;
    imgMtr[0].fillAmount = 0;
    imgMtr[1].fillAmount = 0;
    Disp_Count();
  }

  private void Disp_Count() {
    txtANum.text = qNum.ToString();

    // Truncation in Meter_Upd can leave an all-correct run short of 100; when the total is
    // KANA_MAX, a value of exactly 98 is written back as 100, so Get_AnsPer also returns 100.
    perVal = (allKanaFlg && perVal.Equals(98)) ? 100 : perVal;
    txtPer.text = perVal.ToString();
  }

  //*********************************
  //グラフ更新
  //bool q_Ok 分岐
  //*********************************
  public void Meter_Upd(bool q_Ok) {
    qNum--;
    if (q_Ok) {
      // The share is truncated on each answer, e.g. 3 questions give plusVal 0.333, (int)33.3 =
      // 33, and three correct answers total 99.
      perVal += (int)(plusVal * 100);
    }

    Disp_Count();

    //メータ起動
    int idx = (q_Ok) ? 0 : 1;
    Meter_Move(idx);
  }
  //*********************************
  //クエゲームの設問目が終わったらTrue
  //*********************************
  public bool IsQuestEnd() {
    if (qNum.Equals(0)) {
      return true;
    }
    return false;
  }

  //*********************************
  //正解率の%値
  //*********************************
  public int Get_AnsPer() {
    return perVal;
  }

  //*********************************
  //メータ演出
  //int idx 指定メーター
  //*********************************
  void Meter_Move(int idx) {
    float spd = 1;
    float from = imgMtr[idx].fillAmount;
    float to = from + plusVal;
    // The meter tweens over one second from its current fill to one more share, so each meter adds
    // up the answers of its own kind.
    DOVirtual.Float(from, to, spd, (value) => imgMtr[idx].fillAmount = value);
  }
}
