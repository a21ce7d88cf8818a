using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Calls back after a delay, once or repeatedly, as a coroutine: StartCoroutine(timer.Start()).
/// Stop ends the repeating; a wait already under way still ends with its callback.
/// </summary>
public class Timer
{
    private float m_Seconds;
    private bool m_Repeat;
    private bool m_Running;
    private Action m_Callback;

    public Timer(float seconds, bool repeat, Action callback)
    {
        m_Seconds = seconds;
        m_Repeat = repeat;
        m_Callback = callback;
    }

    public static IEnumerator Start(float seconds, bool repeat, Action callback)
    {
        return new Timer(seconds, repeat, callback).Start();
    }

    public IEnumerator Start()
    {
        m_Running = true;
        while (m_Running)
        {
            yield return new WaitForSeconds(m_Seconds);
            m_Running &= m_Repeat;
            if (m_Callback != null)
                m_Callback();
        }
    }

    public void Stop()
    {
        m_Running = false;
    }

    public void AddCallback(Action callback)
    {
        m_Callback += callback;
    }
}
