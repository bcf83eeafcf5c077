/*
 * Switches a mount's Spine skeleton between looping idle and walk animations on track 0; with no
 * skeleton assigned, both calls do nothing.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class MountAnimation : MonoBehaviour
{
    public SkeletonAnimation _mount;
    
    private void Awake()
    {
    }

    public void PlayIdle()
    {
        if (_mount != null)
        {
            _mount.state.SetAnimation(0, "idle", true);
        }
    }

    public void PlayWalk()
    {
        if (_mount != null)
        {
            _mount.state.SetAnimation(0, "walk", true);
        }
    }
}
