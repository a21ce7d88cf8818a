/*
 * Switches the account overlay between its sign-in, forgot-password and new-account views so that
 * only one shows; sign-in opens first when no view has been chosen yet.
 */
using UnityEngine;
using System.Collections;

public class UIAccountOverlay : MonoBehaviour 
{
	[Header("Views")]
	public GameObject signIn;
	public GameObject forgotPassword;
	public GameObject newAccount;
	public UILabel viewTitle;
	
	private GameObject activeView;
		
	private void OnEnable()
	{
		if(activeView == null)
		{
			OpenView(signIn);	
		}		
	}
	
	public void OpenView(GameObject view)
	{
		activeView = view;
		UIWindow.Show(GetComponent<UIPanel>(), true);
		NGUITools.SetActive(signIn, false);
		NGUITools.SetActive(forgotPassword, false);
		NGUITools.SetActive(newAccount, false);
		StartCoroutine(OpenWindow(view));
	}
	
	/// <summary>
	/// Waits for the end of the frame before activating the chosen view, so the three deactivations
	/// in OpenView take effect first.
	/// </summary>
	IEnumerator OpenWindow(GameObject view)
	{		
		yield return new WaitForEndOfFrame();
		NGUITools.SetActive(view, true);
	}
}
