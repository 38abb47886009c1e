/*
 * Tied to an animator state: on entry it blocks gestures and canvas buttons and enables the
 * gesture blocker. On exit it unblocks them, but gestures stay off while wardrobeEntered is set.
 */
using UnityEngine;

public class BlockUnblockCanvas : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Gestures.Instance.gesturesEnabled = false;
		VariablesManager.Instance.BlockOrUnblockCanvasButtons(true);
		VariablesManager.Instance.EnableDisableGestureBlocker(true);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!VariablesManager.Instance.wardrobeEntered)
			Gestures.Instance.gesturesEnabled = true;
		
		VariablesManager.Instance.BlockOrUnblockCanvasButtons(false);
		VariablesManager.Instance.EnableDisableGestureBlocker(false);
	}
}
