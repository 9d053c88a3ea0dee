/*
 * On entering an Animator state, loops the named Spine animation on track 0 at the given speed. A
 * SkeletonAnimation must sit on the same object as the Animator.
 */
using Spine.Unity;
using UnityEngine;

public class RunAnim : StateMachineBehaviour
{
    public string animation;
    public float speed;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var spine = animator.GetComponent<SkeletonAnimation>();
        var trackEntry = spine.state.SetAnimation(0, animation, true);
        trackEntry.timeScale = speed;
    }
}
