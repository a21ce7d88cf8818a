/*
 * Shows a system message in an overlay window and marks it read on the server. ShowMessage fills
 * the labels and wires an optional link button. For an unread message it starts
 * IReadSystemMessage, which updates the local unread count only when the request returns 200.
 */
using System.Collections;
using UnityEngine;

public class UIMessageOverlay : MonoBehaviour
{
	public UILabel title;
	public UILabel body;
	public UILabel date;
	public UIButton button;
	public UISprite adviser;
	public SystemMessage activeMessage;
	
	private void Awake ()
	{
	}

	public void ShowMessage (SystemMessage message)
	{
		activeMessage = message;

		title.text = message.Subject;
		body.text = message.Body;
		date.text = Utils.FormatTimeToLocalFromString(message.Timestamp);
		adviser.spriteName = (int)Game.Instance.User.PlayerSide + "_advisor_circle";
		
		if (!string.IsNullOrEmpty (message.Link))
		{
			NGUITools.SetActive (button.gameObject,true);
			// EventDelegate.Set replaces the earlier handler, so the button keeps only the current
			// message's link.
			EventDelegate.Set (button.onClick, delegate {
				Utils.OpenUrl (message.Link);
			});
		}
		else
		{
			NGUITools.SetActive (button.gameObject,false);
		}
		
		UIWindow.Show (GameManager.Instance.uiWindows.messageOverlay,false);
		if (!message.IsRead)
			MarkMessageAsRead ();
	}

	private void MarkMessageAsRead ()
	{
		StartCoroutine (IReadSystemMessage ());
	}
	
	private IEnumerator IReadSystemMessage ()
	{
		// The message is captured before the request, so a later ShowMessage cannot change which
		// message is marked read.
		SystemMessage message = activeMessage;
		Response response = new Response ();
		yield return StartCoroutine (RequestManager.Instance.ReadSystemMessage (message.Id, response));
		
		if (response.Code == 200)
		{
			Game.Instance.UnreadSystemMessages --;
			GameManager.Instance.UpdateUnreadMessagesDelegates ();
			message.IsRead = true;
		}
		
		yield return null;
	}
	
	


	public void CopyMessage ()
	{		
		UniPasteBoard.SetClipBoardString (body.text);
		UINotification.Instance.Show(I2.Loc.ScriptLocalization.ConfirmationGetItemTitle, I2.Loc.ScriptLocalization.CoordinatesCopiedConfirmationTitle , "advisor_circle");
	}

}
