/*
 * Button that counts down to the expiry of received gold and opens the collect window when
 * clicked. UpdateCollectGoldTimer picks an expiry from GameManager.Instance.fbGoldReceived and
 * starts a one-second repeating UpdateTimer. UpdateTimer compares that expiry with offset-adjusted
 * UTC time and hides the button once the gold has expired or the collect limit is reached. On
 * click it logs in through Facebook before opening the window, or shows the Facebook modal if the
 * account is not authenticated.
 */
using System;
using I2.Loc;
using UnityEngine;

public class UICollectGoldButton : MonoBehaviour
{
	public UILabel timer;

	private DateTime collectGoldExpire;


	/// <summary>
	/// Updates the timer.
	/// </summary>
	private void UpdateTimer()
	{
		// This is the same UTC-plus-Game.Instance.TimeOffset clock used when choosing the expiry.
		DateTime currentTime  = DateTime.UtcNow + Game.Instance.TimeOffset;
		TimeSpan time = collectGoldExpire - currentTime;
		
		// On expiry, or when the collected count equals the limit, the label reads zero, ticking
		// stops and the button hides itself.
		if(collectGoldExpire <= currentTime || Game.Instance.FBGoldCollectedCount == Game.Instance.GoldCollectLimit)
		{
			timer.text = "00:00:00";
			CancelInvoke ("UpdateTimer");
            gameObject.SetActive(false);
        }
		else
		{
			timer.text = Utils.FormatTime ((float)time.TotalSeconds);
		}
	}

	/// <summary>
	/// Starts the timer.
	/// </summary>
	private void StartTimer()
	{
		InvokeRepeating ("UpdateTimer", 0.001f, 1f);
	}


	/// <summary>
	/// Updates the collect gold timer.
	/// </summary>
	public void UpdateCollectGoldTimer()
	{
		// With more than one entry, the last entry in list order whose expiry is still ahead wins.
		// If none is ahead, the previous expiry is kept. With a single entry, its expiry is used
		// as is.
		if (GameManager.Instance.fbGoldReceived.Count > 1)
		{
			foreach(var fbGold in GameManager.Instance.fbGoldReceived)
			{
				if (fbGold.ExpireTime > DateTime.UtcNow + Game.Instance.TimeOffset)
				{
					collectGoldExpire = fbGold.ExpireTime;
				}
			}
		}
		else
		{
			collectGoldExpire = GameManager.Instance.fbGoldReceived[0].ExpireTime;
		}

		StartTimer ();
	}

	/// <summary>
	/// Opens the collect window.
	/// </summary>
	private void OpenCollectWindow()
	{
		UIWindow.Show( GameManager.Instance.uiWindows.collectGold );
	}


	/// <summary>
	/// Raises the click event.
	/// </summary>
	private void OnClick()
	{
		if( AccountManager.IsFbAuthentificated )
		{
			GameManager.Instance.CallFBLogin( delegate ( bool obj ) { if( obj ) { GameManager.Instance.GetFBUserName(); OpenCollectWindow(); } } );
		}
		else
		{
			UIModal.Instance.Show( GameManager.Instance.uiModals.facebookModal.gameObject, 0f, true );
		}
	}

}
