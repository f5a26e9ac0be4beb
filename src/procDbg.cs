/*
 * Debug input hooks for Input System actions; Start finds the GameController on the object named
 * GMC.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.InputSystem;

public class procDbg : MonoBehaviour
{
    /* ＵＩのFocus */
    [SerializeField] private int srfKbn;
    /* テスト実行 */
    [SerializeField] private string trig;
    [SerializeField] private int mtnIdx;


    private GameController gc;

    // Start is called before the first frame update
    void Start()
    {
        gc = GameObject.Find("GMC").GetComponent<GameController>();
    }

    /* テスト実行Ｋｅｙ */
    public void DbgProc(InputAction.CallbackContext context)
    {
        // Started and canceled callbacks also arrive here; only the performed phase gets past this
        // check.
        if (!context.performed) return;

       
    }

    /* テスト実行Ｋｅｙ２ */
    public void DbgProc2(InputAction.CallbackContext context)
    {
        if (!context.performed) return;
    }

}
