/*
 * Animator state behaviour that, when its state exits, tells mdlCtrl that reaction number mdlNo
 * has ended. It looks up the GameController on the object named "GMC" at state entry, so the exit
 * callback depends on entry having run first.
 */
using UnityEngine;
public class smbAns : StateMachineBehaviour {
	//=================================
	//プロパティ
	//=================================
	[SerializeField] private int mdlNo;									//モジュレイションの番号
	private GameController gc;
	//***************************************************************************
	//入ったときの処理
	//***************************************************************************
	#region OnStateEnter
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		gc = GameObject.Find("GMC").GetComponent<GameController>();
	}
	#endregion
	//***************************************************************************
	//抜けた時の処理
	//***************************************************************************
	#region OnStateExit
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		gc.mdlc.OnReactionEnd(mdlNo);
	}
	#endregion
}
