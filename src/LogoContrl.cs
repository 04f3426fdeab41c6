/*
 * Plays the Spine Active animation once when the scene starts, then switches track 0 to a looping
 * Idle after a wait equal to that animation's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
public class LogoContrl : MonoBehaviour
{
    public SkeletonAnimation allAnim;
    [HideInInspector] public float time;
    void Start()
    {
        AnimLogo();
    }
    public void AnimLogo()
    {
        allAnim.state.SetAnimation(0, "Active", false);
        time=allAnim.AnimationState.GetCurrent(0).Animation.Duration;
        StartCoroutine(DellayAnim(time));
    }
    IEnumerator DellayAnim(float timer)
    {
        yield return new WaitForSeconds(timer);
        allAnim.state.SetAnimation(0, "Idle", true);
    }
}
