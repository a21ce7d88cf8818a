/*
 * Acts as a watchdog for a full-screen loading overlay. Each time the object is enabled it counts
 * whole seconds. After timePassedMax of them, and unless GameManager is still initialising, it
 * unblocks the UI if the game is initialised. Otherwise it checks the master-server connection,
 * starting the game on success and scheduling the no-internet modal on failure.
 */
using UnityEngine;
using System.Collections;

public class FullScreenPreloader : MonoBehaviour
{
    private float timePassed;
    private Coroutine timeOutCoroutine;
    public readonly int timePassedMax = 30;

    private void OnEnable()
    {
        // Disabling stops this coroutine, and every enable starts a fresh count from zero.
        timeOutCoroutine = StartCoroutine(OnPreloaderActive());
    }

    private void OnDisable()
    {
        if(timeOutCoroutine != null)
            StopCoroutine(timeOutCoroutine);
    }

    private IEnumerator OnPreloaderActive()
    {
        timePassed = 0f;
        while (timePassed < timePassedMax)
        {
            yield return new WaitForSeconds(1f);
            timePassed++;
        }

        if (GameManager.isInitialising)
            yield break;

        if (GameManager.isGameInit)
        {
            GameManager.Instance.UnBlockUI();
        }
        else
        {

            RequestManager.Instance.CheckConnectionToMasterServer(ActivateNoInternet, () => GameManager.Instance.InitGame(null,false));
        }

    }

    private void ActivateNoInternet()
    {
        GameManager.Instance.ScheduleTask(new Task(() => {
            GameManager.Instance.uiModals.noInternetConnectionModal.SetActive(true);
        }));
    }
}
