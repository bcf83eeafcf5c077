/*
 * Plays the player's looping Spine animations on track 0: sitting, walking, and face-first for
 * game over. It uses the first skeleton found on this object or its children.
 */
using Spine.Unity;
using UnityEngine;

public class PlayerAnimation : AppBehaviour
{
    private SkeletonAnimation _tommy;
    
    private void Awake()
    {
        _tommy = transform.GetComponentInChildren<SkeletonAnimation>();
    }

    public void PlaySitAnimation()
    {
        _tommy.state.SetAnimation(0, "sitting", true);
    }

    public void PlayWalkingAnimation()
    {
        _tommy.state.SetAnimation(0, "walk", true);
    }

    public void GameOverAnimation()
    {
        _tommy.state.SetAnimation(0, "facefirst", true);
    }
}
