/*
 * A power-up that lasts a given number of seconds (magnet, double coins, invincibility, weapon,
 * protection). Start switches it on and (re)starts its countdown; Stop, or the countdown running
 * out, switches it off. OnStart and OnStop are called only when it actually switches, after
 * IsActive has changed. The countdown is a Job counting game time frame by frame, so Pause
 * freezes it and Unpause carries on from where it was.
 */
using System;
using System.Collections;
using UnityEngine;

public class TimedSkill
{
    public Action OnStart = () => { };
    public Action OnStop = () => { };

    private Job _job;

    public bool IsActive { get; private set; }

    public void Start(float seconds)
    {
        if (_job != null)
        {
            _job.Kill();
        }
        _job = Job.Make(Countdown(seconds));

        if (!IsActive)
        {
            IsActive = true;
            OnStart();
        }
    }

    public void Stop()
    {
        if (_job != null)
        {
            _job.Kill();
            _job = null;
        }

        if (IsActive)
        {
            IsActive = false;
            OnStop();
        }
    }

    public void Pause()
    {
        if (_job != null)
        {
            _job.Pause();
        }
    }

    public void Unpause()
    {
        if (_job != null)
        {
            _job.Unpause();
        }
    }

    private IEnumerator Countdown(float seconds)
    {
        float remaining = seconds;
        while (remaining > 0f)
        {
            yield return null;
            remaining -= Time.deltaTime;
        }
        Stop();
    }
}
