/*
 * A serializable holder for the More menu's sub-window objects, plus the title label that
 * UIMoreMenu.OpenWindow writes.
 */
using UnityEngine;

[System.Serializable]
public class MoreWindows {
	public GameObject connectivity;
	public GameObject about;
	public GameObject options;
	public GameObject blockedUsers;
	public GameObject myAccount;
}

public class UIMoreWindows : MonoBehaviour {
	
	#region Inspector Variables
	public UILabel windowTitle;
	public MoreWindows windows;
	#endregion
	
}
