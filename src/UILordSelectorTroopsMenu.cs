/*
 * Shows whether the player's lord joins a march and lets the player toggle it. TakeLordInBattle
 * holds the choice, IsLordInBattle is true when the hero is already marching, and
 * wonderNoKingState blocks the lord; CheckLordStatus turns these into one of four views. Clicks
 * and presets raise OnSelectorChanged so listeners can update.
 */
using UnityEngine;
using I2.Loc;

public class UILordSelectorTroopsMenu : MonoBehaviour {

	public bool TakeLordInBattle { get; private set; }
	public bool IsLordInBattle { get; private set; }

	#region Public Variables
	public UISprite lordAvatar;
	
	[Header("Views")]
	public GameObject noHiredLord;
	public GameObject hiredLord;
	public GameObject notAvailableLord;
	
	[Header("Hired Lord View")]
	public UILabel lordName;
	public UILabel lordLevel;
	public GameObject wonderNotKing;
	#endregion

	public bool wonderNoKingState = false;
	
	#region UnityFunctions
	void Awake () {
		EventDelegate.Add(this.GetComponent<UIButton> ().onClick, OnLordSelectorClick);
	}
	
	void OnEnable () {
		lordAvatar.spriteName = GameManager.Instance.uiComponents.userAvatar.spriteName;
		TakeLordInBattle = false;
		IsLordInBattle = Game.Instance.HeroHandler.Hero.Status == Hero.HeroStatus.InMarch;
		lordName.text = ScriptLocalization.LordOfPlayerName + " " + Game.Instance.User.Name;
		lordLevel.text = ScriptLocalization.Level + ": " + Game.Instance.HeroHandler.Hero.Level;
		CheckLordStatus ();
	}

	/// <summary>
	/// Only sets the flag; the views show it on the next CheckLordStatus call, and OnDisable clears
	/// it.
	/// </summary>
	public void SetupWonderReinforceNoKingState() {
		wonderNoKingState = true;
	}

	void OnDisable () {
		wonderNoKingState = false;
		CancelInvoke("UpdateKnightTimer");
	}
	#endregion
	
	#region Private Functions
	// handler for clicking on lord to toggle whether or not he will take part in battle
	public void OnLordSelectorClick () {
		// Becomes true only if it was false and the lord is neither marching nor blocked; with the
		// hero at home and unblocked, successive clicks give true, false, true.
		TakeLordInBattle = !wonderNoKingState && !IsLordInBattle && !TakeLordInBattle;
		CheckLordStatus ();

		// here to update battle simulation numbers
		if (OnSelectorChanged != null)
			OnSelectorChanged();

	}

	public delegate void selectorChangedDelegate();
	public event selectorChangedDelegate OnSelectorChanged;

	public void OnLordPreset(bool heroActive) {
		TakeLordInBattle = !wonderNoKingState && !IsLordInBattle ? heroActive : false;
		CheckLordStatus ();
		if (OnSelectorChanged != null)
			OnSelectorChanged();
	}
	
	void CheckLordStatus () {
		// Marching shows only notAvailableLord; otherwise blocking shows wonderNotKing, else
		// hiredLord or noHiredLord follows TakeLordInBattle.
		NGUITools.SetActive (wonderNotKing, wonderNoKingState && !IsLordInBattle);

		NGUITools.SetActive (notAvailableLord, IsLordInBattle);
		NGUITools.SetActive (hiredLord, TakeLordInBattle && !IsLordInBattle && !wonderNoKingState);
		NGUITools.SetActive (noHiredLord, !TakeLordInBattle && !IsLordInBattle && !wonderNoKingState);
	}

	public void ShouldShowLordActive(int slotIndex) {
		// Takes the preset stored under slotIndex and treats its "hero" value of 1 as the lord
		// being active.
		foreach(var preset in Game.Instance.MarchPresets) {
			if (preset.Key == slotIndex) {
				SimpleJson.JSONNode presetNode = preset.Value.GetValue("preset") as SimpleJson.JSONNode;
				bool heroActive = ConvertJson.ToInt32(presetNode.GetValue("hero")) == 1 ? true : false;
				OnLordPreset(heroActive);
			}
		}
	}

	#endregion
}
