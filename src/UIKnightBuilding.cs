/*
 * Shows the first hired knight's avatar on a building indicator, polling once a second while
 * enabled and hiding the indicator when no knight is hired.
 */
using UnityEngine;

public class UIKnightBuilding : MonoBehaviour {

	#region Public Variables
	public UISprite knightAvatar;
	public GameObject knightIndicator;
	#endregion

	#region Private Variables
	#endregion
	
	#region UnityFunctions
	void OnEnable () {
		InvokeRepeating ("CheckKnightStatus", 0.001f, 1.0f);
	}
	
	void OnDisable () {
		CancelInvoke ("CheckKnightStatus");
	}
	#endregion

	#region Private Functions
	void CheckKnightStatus () {
		// Knights are read by keys 1 through Count, not from 0.
		for (uint index = 1; index <= Game.Instance.Knights.Count; index++) {
			if (Game.Instance.Knights [index].IsHired) {
				NGUITools.SetActive (knightIndicator, true);
				knightAvatar.spriteName = Game.Instance.Knights[index].Avatar;
				return;
			}
		}

		NGUITools.SetActive (knightIndicator, false);
	}
	#endregion
}
