/*
 * Builds a coroutine wait that ends once the given seconds of scaled time have passed or the
 * interrupt callback returns true, whichever comes first.
 */
using System;
using System.Collections;
using UnityEngine;

public class WaitForSecondsOrInterrupt : IEnumerator
{
    private float seconds;
    private Func<bool> interrupt;
    private float time;

    public WaitForSecondsOrInterrupt(float seconds, Func<bool> interrupt)
    {
        this.interrupt = interrupt;
        this.seconds = seconds;
    }

    public object Current
    {
        // Returning null makes a Unity coroutine resume on the next frame, so MoveNext is checked
        // once per frame.
        get { return null; }
    }

    public bool MoveNext()
    {
        time += Time.deltaTime;
        return time < seconds && !interrupt();
    }
   
    public void Reset()
    {
        // Clears the elapsed time so the same instance can be waited on again.
        time = 0;
    }
}
