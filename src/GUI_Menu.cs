/*
 * Holds the menu's scene references, filled in the Inspector and read by menuCtrl.
 */
using UnityEngine;

public class GUI_Menu : MonoBehaviour
{
    public GameObject pnlMenu;      //背景＆ボタンの入っている窓
    public GameObject pnlVol;       //音量調整窓の大枠
    public GameObject btnMenu;      // 開くボタン 
    public GameObject[] btns = new GameObject[5];   //項目4つ分＋１
}
