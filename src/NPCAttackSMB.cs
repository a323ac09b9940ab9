using UnityEngine;

/// <summary>
/// Entering sends HitPlayer to the animator's object. Exiting clears any DamageTaken trigger set
/// during the state.
/// </summary>
public class NPCAttackSMB : StateMachineBehaviour {

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SendMessage("HitPlayer");
    }

    //  OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("DamageTaken");
    }
}
