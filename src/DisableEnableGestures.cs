/*
 * Animator state behaviour that blocks gestures while its state plays, shows the sleep particle
 * for the Sleeping state, and on exit stops any leg-hop sound that is playing.
 */
using UnityEngine;

public class DisableEnableGestures : StateMachineBehaviour {
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Gestures.Instance.gesturesEnabled = false;

		if (stateInfo.IsName("Base Layer.Sleeping")) {
			VariablesManager.Instance.EnableDisableSleepParticle(true);	
		}
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Gestures come back only after the tutorial, or during it once happiness is exactly 20,
		// and only outside the wardrobe, off the treadmill and with cooldownFitness not at 1.
		if (VariablesManager.Instance.tutorialFinished >= 1 || 
		    (VariablesManager.Instance.tutorialFinished == 0 && VariablesManager.Instance.happiness == 20)) {
				if (!VariablesManager.Instance.wardrobeEntered && 
				    Gestures.Instance.cooldownFitness != 1  && 
				    Gestures.Instance.runOnThreadmill == 0) {
					Gestures.Instance.gesturesEnabled = true;	
				}
		}		

		if (SoundManager.Instance.legHop.isPlaying) {
			SoundManager.Instance.Stop_LegHop();	
		}
	}
}
