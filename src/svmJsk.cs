/*
 * Keeps five progress values, one per mode, and saves them to Jisseki.bytes through SaveUty.
 * Data_Load replaces the in-memory data when a load succeeds and zeroes all five values otherwise.
 * Set_JskDat only changes memory, so Data_Save must follow for a value to persist.
 */
using System.Collections.Generic;

public class svmJsk {
  [System.Serializable]
  public class SaveData {
    public int[] jsk = new int[MODE_MAX];
  }
  const string filePath = "Jisseki.bytes";
  const int MODE_MAX = 5;

  SaveUty su;
  public SaveData svData;

  public svmJsk() {
    su = new SaveUty();
    su.SetPath(filePath);
    svData = new SaveData();
  }
  public void Data_Save() {
    su.Save(svData);
  }
  public void Data_Load() {
    var resultData = new object();
    if(su.Load(ref resultData) == true) {
      // The as cast yields null if the loaded object is not a SaveData.
      svData = resultData as SaveData;
    } else {
      //初回     
      for (int i = 0; i < MODE_MAX; i++) {
        svData.jsk[i] = 0;
      }
    }
  }
  public int Get_JskDat(int mode){
    // mode must be 0..4, matching MODE_MAX.
    return svData.jsk[mode]; 
  }
  public List<int> Get_JskDatGrp(){
    // The five values are copied into a new list, so later changes to the list do not touch
    // svData.
    var w = new List<int>();
    w.Add(svData.jsk[0]);
    w.Add(svData.jsk[1]);
    w.Add(svData.jsk[2]);
    w.Add(svData.jsk[3]);
    w.Add(svData.jsk[4]);
    return w;
  }
  //************************************
  //実績保存
  //int val:進捗
  //int mode:進捗項目(モード)
  //************************************
  public void Set_JskDat(int val,int mode){
    svData.jsk[mode] = val;
  }
}
