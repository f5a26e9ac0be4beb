/*
 * Holds fifteen inspector-assigned picture sprites in a serialized array.
 */
using UnityEngine;
public class GUI_Gg : MonoBehaviour
{
    //=================================
    //パブリック変数
    //=================================
    [SerializeField] public Sprite[] ImgG = new Sprite[15];
}
