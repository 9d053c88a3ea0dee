/*
 * Plays the Spine "atk" or "move" clip once, without looping, on track 1 of the assigned skeleton.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class AnimationState : MonoBehaviour
{
    [SerializeField] private SkeletonAnimation spine;
    public void Attack()
    {
        spine.state.SetAnimation(1,"atk",false);
    }
    public void Move()
    {
        spine.state.SetAnimation(1, "move", false);
    }
}
