/*
 * Makes a Spine skeleton blink forever: a coroutine started in Awake waits a random 0.5 to 4
 * seconds, then plays a one-shot blink on track 4, apart from track 0.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class Blinker : MonoBehaviour
{
    private SkeletonAnimation _skeletonAnimation;

    private void Awake()
    {
        _skeletonAnimation = GetComponent<SkeletonAnimation>();
        StartCoroutine(Blink());
    }
    
    private IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(.5f, 4f));
            _skeletonAnimation.state.SetAnimation(4, "blink", false);
        }
    }
}
