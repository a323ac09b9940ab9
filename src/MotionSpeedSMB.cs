using UnityEngine;

/// <summary>
/// While in this state, animator speed follows the Speed parameter. Leaving resets it to 1 so other
/// states play normally.
/// </summary>
public class MotionSpeedSMB : StateMachineBehaviour {

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = animator.GetFloat("Speed");
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1f;
    }
}
