/*
 * Holds inspector-assigned references to five base UI objects and two button sprites; kanaProc
 * toggles BaseObj[4].
 */
using UnityEngine;
public class GUI_Cm : MonoBehaviour
{
    //=================================
    //パブリック変数
    //=================================
    [SerializeField] public GameObject[] BaseObj = new GameObject[5];
    [SerializeField] public Sprite[] sprBtn = new Sprite[2];
}
