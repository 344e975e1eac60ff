using UnityEngine;

/// <summary>
/// Base for Animator state-machine behaviours; caches the animator's GameObject, Transform and
/// Animator for subclasses.
/// </summary>
public class DDFSM : StateMachineBehaviour {
    protected GameObject m_gameObject;
    protected Transform m_transform;
    protected Animator m_animator;

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {
	}
	
	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // Cached on every state entry, so the fields are unset until the first OnStateEnter has
        // run.
        m_gameObject = animator.gameObject;
        m_transform = animator.transform;
        m_animator = animator;
	}

	// OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}

	// OnStateExit is called before OnStateExit is called on any state inside this state machine
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}
}
