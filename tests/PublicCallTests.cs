/*
 * Checks WaitForSecondsOrInterrupt through a coroutine on a host object and checks StimAnimator's
 * triggers and effect, driving time with Engine.Frame. Engine.Reset clears the shared engine state
 * before each test.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PublicCallTests
{
    /// <summary>
    /// Set only when the coroutine gets past its wait; xUnit builds a new instance for each test,
    /// so it starts false each time.
    /// </summary>
    bool resumed;

    IEnumerator WaitThenResume(float seconds, Func<bool> interrupt)
    {
        yield return new WaitForSecondsOrInterrupt(seconds, interrupt);
        resumed = true;
    }

    /// <summary>
    /// Any MonoBehaviour can run the coroutine; a Score on a new object serves as the host.
    /// </summary>
    MonoBehaviour Host()
    {
        Engine.Reset();
        return new GameObject("host").AddComponent<Score>();
    }

    [Fact]
    public void WaitForSecondsOrInterruptResumesAfterItsSecondsOfScaledTime()
    {
        Host().StartCoroutine(WaitThenResume(1f, () => false));
        Time.timeScale = 0.5f;
        // Seven frames of 0.25 s at scale 0.5 add up to 0.875 scaled seconds, still under 1. The
        // eighth frame reaches 1.0 and resumes the coroutine.
        for (int frame = 1; frame <= 7; frame++)
        {
            Engine.Frame(0.25f);
        }
        Assert.False(resumed);
        Engine.Frame(0.25f);
        Assert.True(resumed);
    }

    [Fact]
    public void WaitForSecondsOrInterruptResumesOnTheFrameTheInterruptIsTrue()
    {
        bool interrupted = false;
        Host().StartCoroutine(WaitThenResume(10f, () => interrupted));
        Engine.Frame(0.25f);
        Assert.False(resumed);
        // The interrupt is checked each frame, so the coroutine resumes on the next frame, long
        // before the 10 s run out.
        interrupted = true;
        Engine.Frame(0.25f);
        Assert.True(resumed);
    }

    [Fact]
    public void StimAnimatorShowsAndClearsTheEffect()
    {
        Engine.Reset();
        var stim = new GameObject("MoveStim");
        var effect = new GameObject("Effect");
        effect.SetActive(false);
        StimAnimator animator = stim.AddComponent<StimAnimator>();
        animator.animator = stim.AddComponent<Animator>();
        animator.MyParticleSystem = effect;
        animator.SPEEEED_effect = effect.AddComponent<ParticleSystem>();
        Engine.Frame(0.02f);

        animator.Animate();
        animator.SPEEEED_effect.Play();
        Assert.Contains("Trigger", animator.animator.triggers);
        Assert.DoesNotContain("TriggerReset", animator.animator.triggers);
        Assert.True(effect.activeSelf);

        animator.StopAnimate();
        Assert.Contains("TriggerReset", animator.animator.triggers);
        Assert.DoesNotContain("Trigger", animator.animator.triggers);
        Assert.False(effect.activeSelf);
        Assert.Equal(0, animator.SPEEEED_effect.particleCount);
    }
}
