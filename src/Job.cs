/*
 * A coroutine that can be paused and killed from outside, run by the JobManager singleton. Make
 * starts it; it takes its first step on the frame after, so the caller already holds the Job by
 * the time the coroutine's body runs (ComboCounter's coroutine reads its own job's Paused). While
 * paused the coroutine is not stepped; Kill ends it before its next step.
 */
using System.Collections;
using UnityEngine;

public class Job
{
    private IEnumerator _coroutine;
    private bool _running;

    public bool Paused { get; private set; }

    private Job(IEnumerator coroutine)
    {
        _coroutine = coroutine;
    }

    public static Job Make(IEnumerator coroutine)
    {
        Job job = new Job(coroutine);
        job._running = true;
        MonoSingleton<JobManager>.Instance.StartCoroutine(job.Run());
        return job;
    }

    public void Kill()
    {
        _running = false;
        Paused = false;
    }

    public void Pause()
    {
        Paused = true;
    }

    public void Unpause()
    {
        Paused = false;
    }

    private IEnumerator Run()
    {
        yield return null;

        while (_running)
        {
            if (Paused)
            {
                yield return null;
            }
            else if (_coroutine.MoveNext())
            {
                yield return _coroutine.Current;
            }
            else
            {
                _running = false;
            }
        }
    }
}
