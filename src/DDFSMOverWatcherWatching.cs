/*
 * Animator state behaviour that counts down the animator's remainWatchTime parameter while the
 * state is active.
 */
using UnityEngine;

public class DDFSMOverWatcherWatching : StateMachineBehaviour
{
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Subtracts the scaled frame time on each update, so the countdown stops while
		// Time.timeScale is 0. Nothing clamps it, so the value can fall below zero.
		animator.SetFloat ("remainWatchTime", animator.GetFloat("remainWatchTime") - Time.deltaTime);
	}
}
