/*
 * Counts whole seconds on a coroutine borrowed from whatever MonoBehaviour is found in the scene,
 * and calls Elapsed after each count; Start and Stop drive that coroutine.
 */
using UnityEngine;

public class SimpleTimer
{
    private MonoBehaviour monoHelper;
    private Coroutine timerRoutine;

    public delegate void ElapsedSeconds();

    public ElapsedSeconds Elapsed;

    public int Seconds { get; private set; }

    public SimpleTimer()
    {
        monoHelper = GameObject.FindObjectOfType<MonoBehaviour>();
    }

    public void Stop()
    {
        if (timerRoutine != null)
        {
            monoHelper.StopCoroutine(timerRoutine);
        }
    }

    public void Start()
    {
        Stop();
        timerRoutine = monoHelper.StartCoroutine(IStartTimer());
    }

    System.Collections.IEnumerator IStartTimer()
    {
        while (true)
        {
            // The count rises before the first wait, so Elapsed fires at once with 1, then with 2
            // a second later.
            Seconds++;
            if (Elapsed != null)
            {
                Elapsed();
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
