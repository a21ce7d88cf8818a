/*
 * Gold button that shows the player's gold in abbreviated form, opens the store on click, and
 * loops an attention animation when timed store offers exist. OnEnable writes the current amount
 * and subscribes to gold updates, but only when the label is assigned; it always subscribes to
 * store pack updates. OnDisable removes both handlers. Each store pack update runs
 * CheckForGoldPromo, which may restart the animation sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

public class UIGoldButton : MonoBehaviour
{
	[SerializeField] 
	private UILabel m_GoldAmountLabel;

	public GameObject tester;

	Sequence goldButtonSequence;

	// Checks for a back end promo when the store packs are updated
	void CheckForGoldPromo ()
	{
		// The animation starts if more than one product has a timer, or if the only timed product
		// has a back-end id other than 4. Example: a single timed product with id 4 gives no
		// animation.
		int index = Game.Instance.InAppPurchaseStoreItems.FindIndex (item => (item.HasTimer == true));

		if (index >= 0){

			List<IAPStoreProduct> promoItems = Game.Instance.InAppPurchaseStoreItems.FindAll (item => item.HasTimer == true);
			IAPStoreProduct diamondItem = Game.Instance.InAppPurchaseStoreItems.First (item => item.HasTimer == true);

			if (promoItems.Count > 1)
				StartPromoNotification ();
			else {
				if (Convert.ToInt32 (diamondItem.ProductBackEndId) != 4) {
					StartPromoNotification ();
				}
			}
		}

		return;
	}

	public void OnEnable()
	{
		if( m_GoldAmountLabel != null )
		{
			m_GoldAmountLabel.text = Utils.FormatNumberKilo( Game.Instance.GoldAmount ).ToString();
			GameManager.UpdateGoldAmount += OnGoldAmountUpdate;
		}

		// Check if we need to show the promo
		GameManager.UpdateStorePacks += CheckForGoldPromo;
	}

	public void OnDisable()
	{
		GameManager.UpdateGoldAmount -= OnGoldAmountUpdate;

		GameManager.UpdateStorePacks -= CheckForGoldPromo;
	}

	/// <summary>
	/// Displays the sale notification
	/// </summary>
	public void StartPromoNotification ()
	{
		// The previous sequence is killed first, so repeated store updates do not stack animations
		// on the same transform.
		if( goldButtonSequence != null )
			goldButtonSequence.Kill();

		// Loops(-1) repeats forever. With Yoyo, alternate loops play in reverse. AutoKill(false)
		// keeps the sequence alive so it can be killed explicitly later.
		goldButtonSequence = new Sequence( new SequenceParms().Loops( -1, LoopType.Yoyo).AutoKill( false ) );

		// This one does the stretching
		GetComponent<UIWidget> ().depth = 65;
		// One pass scales up to 1.1 over 0.3 s and back to 1 over 0.3 s. It then rotates about z
		// to -2, 2, -2 and 0 in 0.1 s steps, then pauses 3 s, for 4.0 s in total.
		goldButtonSequence.Append( HOTween.To(transform, 0.3f, "localScale", new Vector3(1.1f, 1.1f, 1.1f), false, EaseType.EaseInOutQuad, 0f ) );
		goldButtonSequence.Append (HOTween.To (transform, 0.3f, "localScale", Vector3.one, false, EaseType.EaseInOutQuad, 0f));

		// Shake effect
		float shakeTime = 0.1f;

		goldButtonSequence.Append( HOTween.To(transform, shakeTime, "localRotation", new Vector3(0f , 0f, -2f), false, EaseType.EaseInSine, 0f ) );
		goldButtonSequence.Append( HOTween.To(transform, shakeTime, "localRotation", new Vector3(0f , 0f, 2f), false, EaseType.EaseInSine, 0f ) );
		goldButtonSequence.Append( HOTween.To(transform, shakeTime, "localRotation", new Vector3(0f , 0f, -2f), false, EaseType.EaseInSine, 0f ) );
		goldButtonSequence.Append( HOTween.To(transform, shakeTime, "localRotation", new Vector3(0f , 0f, 0f), false, EaseType.EaseInSine, 0f ) );

		// Wait before it repeats
		goldButtonSequence.AppendInterval( 3f );

		goldButtonSequence.Play();
	}

	/// <summary>
	/// Keeps the label in step with gold changes while the button is enabled.
	/// </summary>
	private void OnGoldAmountUpdate( uint goldAmount )
	{
		m_GoldAmountLabel.text = Utils.FormatNumberKilo( goldAmount ).ToString();
	}

	private void OnClick()
	{
		// The store opens only when its window is assigned, and each opening is logged through
		// LogEnterStore.
		if( GameManager.Instance.uiWindows.store != null )
		{
			UIWindow.Show( GameManager.Instance.uiWindows.store, true );
			GameManager.Instance.LogEnterStore();
		}
	}
}
