using UnityEngine;

/// <summary>
/// What this is for: Setting a bool to true while a response animation state is playing.
/// </summary>
public class PlayingResponse : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AnimationTriggers.PlayingResponse = true;
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AnimationTriggers.PlayingResponse = false;
    }
}
