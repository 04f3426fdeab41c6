/*
 * Plays the inspector-chosen active animation once on start, then waits for its duration and loops
 * the idle animation on the same track.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class MedalControl : MonoBehaviour
{
    public SkeletonAnimation allAnim;
    [SpineAnimation]public string active;
    [SpineAnimation]public string idle;
    void Start()
    {
        allAnim.state.SetAnimation(0,active, false);
        // Duration of the entry just set, so the wait matches one play-through.
        float time=allAnim.AnimationState.GetCurrent(0).Animation.Duration;
        StartCoroutine(DellayAnim(time));
    }
    IEnumerator DellayAnim(float timer)
    {
        yield return new WaitForSeconds(timer);
        allAnim.state.SetAnimation(0,idle, true);
    }
}
