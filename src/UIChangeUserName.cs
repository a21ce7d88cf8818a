/*
 * Drives the name-change panel. On enable it shows the current user name, updates the
 * characters-left count and subscribes to GameManager.UpdateUserName, so the result appears as a
 * check or cross mark. It unsubscribes on disable. Submitting trims the typed text before passing
 * it to GameManager.SetUserName.
 */
using System;
using UnityEngine;

public class UIChangeUserName : MonoBehaviour
{
	public UILabel inputFieldLabel;
	public UISprite showNameIsAcceptedSprite;
	public UILabel charsLeftLabel;
	
	void OnEnable ()
	{
		showNameIsAcceptedSprite.enabled = false;
		inputFieldLabel.text = Game.Instance.User.Name;
		UpdateCharsLeftLabel ();

		GameManager.UpdateUserName += UpdateShowNameIsCorrect;
	}
	
	void OnDisable ()
	{
		showNameIsAcceptedSprite.enabled = false;
		GameManager.UpdateUserName -= UpdateShowNameIsCorrect;
	}
	
	public void UpdateShowNameIsCorrect (bool isCorrect)
	{
		if (isCorrect) {
			ShowNameAccepted ();
		} else {
			ShowNameRejected ();
		}
	}
	
	private void UpdateCharsLeftLabel ()
	{
		// Counts against a 12-character limit: a 9-character name shows 3, and a longer name gives
		// a negative count.
		int charsLeft = 12;
		charsLeft = 12 - inputFieldLabel.text.Length;
			
		charsLeftLabel.text = I2.Loc.ScriptLocalization.CharsLeft + ": " + charsLeft;
	}
	
	public void SubmitName ()
	{
		GameManager.Instance.SetUserName (inputFieldLabel.text.Trim());
	}
	
	public void OnValueChanged ()
	{
		// Editing hides any earlier accepted or rejected mark, since it no longer matches the
		// text.
		showNameIsAcceptedSprite.enabled = false;
		UpdateCharsLeftLabel ();
	}
	
	public void ShowNameAccepted ()
	{
		showNameIsAcceptedSprite.spriteName = "mark_check";
		showNameIsAcceptedSprite.enabled = true;
	}
	
	public void ShowNameRejected ()
	{
		showNameIsAcceptedSprite.spriteName = "mark_x";
		showNameIsAcceptedSprite.enabled = true;
	}
	
	void Reset ()
	{
		// Editor reset wires the fields by finding children with these exact names.
		inputFieldLabel = Utils.GetTransform ("Type Label", this.transform).gameObject.GetComponent<UILabel> ();
		charsLeftLabel = Utils.GetTransform ("4. Chars Left Label", this.transform).gameObject.GetComponent<UILabel> ();
		showNameIsAcceptedSprite = Utils.GetTransform ("Show Name Accepted Sprite", this.transform).gameObject.GetComponent<UISprite> ();
	}
}
