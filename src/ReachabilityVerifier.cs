/*
 * Shown while the connection is closed, this component unblocks the UI and ticks once a second. It
 * hides itself as soon as the game reports it is initialised, and each time the countdown runs out
 * it asks for a master-server check whose callback re-initialises the game.
 */
using UnityEngine;

public class ReachabilityVerifier : MonoBehaviour {
	private int secondsLeft = 10;
    void OnEnable ()
    {
        if (!GameManager.isConnectionClosed) {
            gameObject.SetActive (false);
        } else {
            GameManager.Instance.UnBlockUI ();
            secondsLeft = 10;
            if (GameManager.isConnectionClosed) {
                InvokeRepeating ("Countdown", 0.001f, 1f);
            }

        }
			
    }
    public void OnDisable ()
    {
        CancelInvoke ("Countdown");
	}

	void Countdown ()
	{
		secondsLeft--;

        if (GameManager.isGameInit) {

            CancelInvoke ("Countdown");
            gameObject.SetActive (false);

            return;
        }

		if (secondsLeft <= 0) {
            RequestManager.Instance.CheckConnectionToMasterServer (null, () => {
                GameManager.Instance.InitGame(null, false);
            });
            // Only the first wait lasts 10 ticks; every later retry comes after 5.
            secondsLeft = 5;
		}
	}
}
