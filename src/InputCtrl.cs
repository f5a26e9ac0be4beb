/*
 * Holds Unity Input System action callbacks and forwards each one to the GameController found at
 * Awake. Every handler acts only in the performed phase and ignores the started and canceled
 * callbacks, so one press triggers one forward. Click, Enter, Space and Up/Down go to the main
 * screen's handlers. Pen-stroke actions go to gc.td.DoProc with a side index and a CommDef.APose
 * value: 1 for the Left_ handlers and 0 for the Right_ and LR_ handlers. The erase action goes to
 * its own method instead of DoProc.
 */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Each public method is meant to be bound to an action event in the PlayerInput inspector, and its
/// name must match that binding.
/// </summary>
public class InputCtrl : MonoBehaviour {
  GameController gc;
  void Awake() {
    // GameObject.Find only finds active objects; if no active object named GMC exists at Awake,
    // GetComponent is called on null and throws NullReferenceException.
    gc = GameObject.Find("GMC").GetComponent<GameController>();
  }
  //**************************************************
  //左クリック
  //**************************************************
  public void OnPress(InputAction.CallbackContext context) {
    // Without the performed check the handler would also run on the started and canceled phases of
    // the same press.
    if (context.performed) {
      gc.main.OnLeftBtnPress();
    }
  }
  //**************************************************
  //Enterキー
  //**************************************************
  public void OnEnterKey(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.main.OnEnterKeyPress();
    }
  }
  //**************************************************
  //Spaceキー
  //**************************************************
  public void OnSpaceKey(InputAction.CallbackContext context) {
    if (context.performed) { 
      gc.main.OnSpaceKeyPress();
    }
  }
  //**************************************************
  //上・下ボタン共用
  //Up:0 Down:1
  //**************************************************
  public void OnUpKey(InputAction.CallbackContext context) {
    if (context.performed) { 
      // Up and Down share one handler on the main screen, told apart by the argument: 0 for up, 1
      // for down.
      gc.main.OnUpDownKeyPress(0);
    }
  }

  public void OnDownKey(InputAction.CallbackContext context) {
    if (context.performed) { 
      // Down passes 1 to the same handler that Up calls with 0.
      gc.main.OnUpDownKeyPress(1);
    }
  }

  //**************************************************
  //左ペン：ADN
  //**************************************************
  public void Left_Down(InputAction.CallbackContext context) {
    if (context.performed) {
      // Side index 1 marks strokes from the left-hand actions; the pose value selects the stroke
      // shape.
      gc.td.DoProc(1, CommDef.APose.Down);
    }
  }
  //**************************************************
  //左ペン：ななめADN
  //**************************************************
  public void Left_TiltDown(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(1, CommDef.APose.D_Side);
    }
  }

  //**************************************************
  //左ペン：ｽ
  //**************************************************
  public void Left_Side(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(1, CommDef.APose.Side);
    }
  }
  //**************************************************
  //左ペン：ななめUP
  //**************************************************
  public void Left_TiltUp(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(1, CommDef.APose.U_Side);
    }
  }
  //**************************************************
  //左ペン：UP
  //**************************************************
  public void Left_Up(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(1, CommDef.APose.Up);
    }
  }
  //**************************************************
  //左ペン：Sp1
  //**************************************************
  public void Left_SpTiltDown(InputAction.CallbackContext context) {
    if (context.performed) {
      // D_Nnm and Para are left-side poses that have no counterpart among the right-side handlers.
      gc.td.DoProc(1, CommDef.APose.D_Nnm);
    }
  }
  //**************************************************
  //左ペン：ぱら Sp2
  //**************************************************
  public void Left_SpPara(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(1, CommDef.APose.Para);
    }
  }

  //右筆入力
  //**************************************************
  //右ペン：ADN
  //**************************************************
  public void Right_Down(InputAction.CallbackContext context) {
    if (context.performed) {
      // Side index 0 marks strokes from the right-hand actions, mirroring the left handlers.
      gc.td.DoProc(0, CommDef.APose.Down);
    }
  }

  //**************************************************
  //右ペン：ななめADN
  //**************************************************
  public void Right_TiltDown(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(0, CommDef.APose.D_Side);
    }
  }
  //**************************************************
  //右ペン：ｽ
  //**************************************************
  public void Right_Side(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(0, CommDef.APose.Side);
    }
  }

  //**************************************************
  //右ペン：ななめUP
  //**************************************************
  public void Right_TiltUp(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(0, CommDef.APose.U_Side);
    }
  }
  //**************************************************
  //右ペン：UP
  //**************************************************
  public void Right_Up(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(0, CommDef.APose.Up);
    }
  }

  //**************************************************
  //右ペン：LR
  //**************************************************
  public void LR_Cross(InputAction.CallbackContext context) {
    if (context.performed) {
      // Despite the LR prefix, this action and LR_Ku are sent with side index 0, the same index
      // the right-side handlers use.
      gc.td.DoProc(0, CommDef.APose.Cross);
    }
  }
  //**************************************************
  //右ペン：て
  //**************************************************
  public void LR_Ku(InputAction.CallbackContext context) {
    if (context.performed) {
      gc.td.DoProc(0, CommDef.APose.Ku_1);
    }
  }

  //**************************************************
  //消し
  //**************************************************
  public void Erase_Signal(InputAction.CallbackContext context) {
    if (context.performed) {
      // Erase does not pass through DoProc and carries no side index or pose.
      gc.td.Erase_Signal();
    }
  }
}
