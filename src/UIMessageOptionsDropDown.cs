/*
 * Drives the message options drop-down. Start binds its four buttons to conversation and mail
 * actions, and the Show methods toggle buttons. Each toggle resizes the holder and repositions the
 * grid, and a click on the drop-down hides it.
 */
using UnityEngine;

public class UIMessageOptionsDropDown : MonoBehaviour
{
	public UIButton leaveConversationButton;
	public UIButton deleteMessagesButton;
	public UIButton blockUserButton;
	public UIButton unblockUserButton;
	public UIGrid grid;
	public UISprite dropDownHolder;

	private void Start ()
	{
		// GameManager.Instance and its ui scripts must exist by Start, because each handler is
		// read from them here.
		EventDelegate.Set (leaveConversationButton.onClick, GameManager.Instance.uiScripts.uiConversation.LeaveConversation);
		EventDelegate.Set (deleteMessagesButton.onClick, GameManager.Instance.uiScripts.uiMail.DeleteCurrentMessage);
		EventDelegate.Set (blockUserButton.onClick, GameManager.Instance.uiScripts.uiConversation.BlockUser);
		EventDelegate.Set (unblockUserButton.onClick, GameManager.Instance.uiScripts.uiConversation.UnblockUser);
	}



	void OnEnable ()
	{
		grid.Reposition ();
	}
	
	void SetDropDownHeight ()
	{
		// Height grows by 58 per active button plus 10, at a fixed width of 250, so three buttons
		// give 184.
		int childCount = Utils.CountActiveChild (grid.gameObject.transform);
		dropDownHolder.SetDimensions (250, 58 * childCount + 10);
	}
	
	public void ShowBlockButton (bool showButton)
	{
		if (showButton) 
		{
			// A blocked user shows only Unblock, a user id of 2 shows neither button, and others
			// show only Block.
			if (GameManager.Instance.CheckIfUserIsBlocked (GameManager.Instance.uiScripts.uiConversation.otherUserId))
			{
				NGUITools.SetActive (blockUserButton.gameObject, false);
				NGUITools.SetActive (unblockUserButton.gameObject, true);
			}
			else if(GameManager.Instance.uiScripts.uiConversation.otherUserId == 2)
			{
				NGUITools.SetActive (blockUserButton.gameObject, false);
				NGUITools.SetActive (unblockUserButton.gameObject, false);
			}
			else
			{
				NGUITools.SetActive (blockUserButton.gameObject, true);
				NGUITools.SetActive (unblockUserButton.gameObject, false);
			}
		}
		else 
		{
			NGUITools.SetActive (blockUserButton.gameObject, false);
			NGUITools.SetActive (unblockUserButton.gameObject, false);
		}
		
		// Height is set after the toggles, so it counts the new set of active buttons.
		SetDropDownHeight ();
		grid.Reposition ();
	}

	public void ShowLeaveConversationButton (bool showButton)
	{
		ShowButton (showButton, leaveConversationButton.gameObject);
	}

	void ShowButton (bool showButton, GameObject button)
	{
		if (showButton) 
		{
			NGUITools.SetActive (button, true);
		}
		else 
		{
			NGUITools.SetActive (button, false);
		}
		
		SetDropDownHeight ();
		grid.Reposition ();
	}
	
	private void OnClick ()
	{
		NGUITools.SetActive (gameObject, false);
	}
}
