using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shared WaitForSeconds per duration, so coroutines that wait in a loop allocate nothing.
/// </summary>
public static class Yielders
{
    private static Dictionary<float, WaitForSeconds> m_Waits = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds Get(float seconds)
    {
        WaitForSeconds wait;
        if (!m_Waits.TryGetValue(seconds, out wait))
        {
            wait = new WaitForSeconds(seconds);
            m_Waits[seconds] = wait;
        }
        return wait;
    }
}
