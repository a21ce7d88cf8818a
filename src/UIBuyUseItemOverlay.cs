/*
 * Opens an item slider overlay in buy or use mode and routes the slider's click back through this
 * overlay. The overlay then hides itself and forwards the amount to the caller's stored callback.
 */
using System;
using UnityEngine;

public class UIBuyUseItemOverlay : MonoBehaviour
{
	public UIMoreItemsSlider moreItemsSlider;
	private Action<uint> onButtonAction;

	public void ShowItemSliderOverlay (Item item, uint maxItems, bool noneAvailable, Action<uint> ButtonAction, bool isBuy = true, bool fromAlliance = false)
	{
		onButtonAction = ButtonAction;
		if ((isBuy)) {
			moreItemsSlider.SetAsBuy((Action<uint>)OnSliderGetClick, fromAlliance, item, maxItems);
		} else {
			moreItemsSlider.SetAsUse((Action<uint>)OnSliderGetClick, item, maxItems);
		}
		ToggleOverlay ();
	}

	private void OnSliderGetClick (uint amount)
	{
		ToggleOverlay ();
		// A zero amount closes the overlay without calling back.
		if (amount == 0)
			return;
		onButtonAction (amount);
	}

	public void ToggleOverlay ()
	{
		NGUITools.SetActive (this.gameObject, !this.gameObject.activeSelf);
	}
}
