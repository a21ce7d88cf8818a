/*
 * Drives one slot row in the rally screen. Set stores the rally and member, then shows either the
 * empty state or the joined state. The joined state shows the name, troop total and a march
 * countdown refreshed each second until the march finishes, plus one detail row per troop type,
 * which also fixes the expanded height. Clicking a joined slot toggles between collapsed and
 * expanded heights and lays out the rally table again. The join button opens the rally join
 * confirmation or the reinforce modal, unless the user already owns or belongs to the rally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class UIRallySlot : MonoBehaviour
{
	[Header("Components")]
	public UISprite arrow;
	public UILabel  slotNumber;

	[Header("States")]
	public GameObject stateHolder;
	public GameObject joined;
	public GameObject free;
	public GameObject empty;
	
	[Header("Free State Components")]
	public UIButton joinSlotButton;
	public UILabel  joinSlotButtonLabel; 

	[Header("Joined State Components")]
	public UILabel playerName;
	public UILabel playerTroops;
	public GameObject ralliedStatus;

	public GameObject marchingStatus;
	public UIProgressBar marchingProgressBar;
	public UILabel marchingProgressBarLabel;
	public UIButton speedUpMarchButton;

	public UIGridHeight troopContainerGrid;

	[Header("Troop Details")]
	public UIWidget troopContainer;
	public UIGridHeight gridHeight;
	public GameObject troopDetailPrefab;

	/// <summary>
	/// Kept from Set; SetActiveState(Free) and ShowSendRallyTroops read it, so they need Set to
	/// have run first.
	/// </summary>
	private Rally currentRally;
	/// <summary>
	/// Null for an empty slot; OnClick uses this to ignore clicks.
	/// </summary>
	private RallyMember currentMember;

	/// <summary>
	/// Cached in Awake; ToggleTroopDisplay switches its height between 80 and widgetHeight.
	/// </summary>
	private UIWidget widgetComponent;
	/// <summary>
	/// Expanded height computed by GetTroops: 185 plus 40 per troop row, so 3 rows give 305.
	/// </summary>
	private int widgetHeight;
	private DateTime currentTime;
	private TimeSpan marchExpireTime;
	
	/// <summary>
	/// True means the next toggle expands the troop list; false means it collapses it.
	/// </summary>
	private bool showTroopDetails = true;

	public void Set(RallyMember member, Rally rally)
	{
		currentMember = member;
		currentRally = rally;
		
		// A null member means nobody is in the slot, which gives the empty state and a disabled
		// click button.
		if(member != null)
		{
			// Offensive rallies prefix the owner's alliance acronym and other rallies the
			// target's. For example, acronym ABC and name Name give "<ABC>Name", while an empty
			// acronym gives just "Name".
			if (currentRally.IsOffensive)
			{
				playerName.text = (string.IsNullOrEmpty(rally.Owner.AllianceAcronym) ? string.Empty : "<" + rally.Owner.AllianceAcronym + ">") + member.Name;
			}
			else
			{
				playerName.text = (string.IsNullOrEmpty(rally.Target.AllianceAcronym) ? string.Empty : "<" + rally.Target.AllianceAcronym + ">") + member.Name;
			}
			playerTroops.text = ScriptLocalization.Troops + ": " + Utils.FormatNumber(member.GetTotalTroops());
			GetComponent<UIButton>().isEnabled = true;
			
			// The march state and troop rows are set up here; GetTroops also computes
			// widgetHeight, which the first click needs.
			CheckMemberMarchState();
			SetActiveState(RallySlotState.Joined);
			GetTroops();
		}
		else
		{
			SetActiveState(RallySlotState.Empty);
			GetComponent<UIButton>().isEnabled = false;
		}
	}

	public void SetActiveState(RallySlotState state)
	{
		// Hides every child of stateHolder first, so only the chosen state object stays active.
		// None falls to the default branch and leaves all children hidden, with the button state
		// unchanged.
		NGUITools.SetActiveChildren(stateHolder, false);
		switch (state)
		{
		case RallySlotState.Joined:
			GetComponent<UIButton>().isEnabled = true;
			NGUITools.SetActive(joined, true);
			break;
		case RallySlotState.Free:
			GetComponent<UIButton>().isEnabled = false;
			// Offensive rallies label the button with the localized Join text, and other rallies
			// with Reinforce.
			joinSlotButtonLabel.text = currentRally.IsOffensive ? ScriptLocalization.Join : "Reinforce";
			NGUITools.SetActive(free, true);
			break;
		case RallySlotState.Empty:
			GetComponent<UIButton>().isEnabled = false;
			NGUITools.SetActive(empty, true);
			break;
		default:
			break;
		}
	}

	void CheckMemberMarchState()
	{
		// A member with a march shows the marching status. The countdown starts almost at once
		// (after 0.001 s) and repeats every second until SetRalliedStatus cancels it.
		if (currentMember.March != null)
		{
			NGUITools.SetActive(marchingStatus, true);
			NGUITools.SetActive(ralliedStatus, false);
			InvokeRepeating("UpdateMarchTimer", 0.001f, 1);
		}
		else 
		{
			SetRalliedStatus();
		}
	}

	/// <summary>
	/// Switches to the rallied display and stops the repeating countdown; UpdateMarchTimer also
	/// calls it when the march finishes.
	/// </summary>
	void SetRalliedStatus()
	{
		NGUITools.SetActive(marchingStatus, false);
		NGUITools.SetActive(ralliedStatus, true);
		CancelInvoke("UpdateMarchTimer");
	}

	void UpdateMarchTimer()
	{
		// The current time is UtcNow shifted by Game.Instance.TimeOffset, and all the march math
		// below uses it.
		currentTime = DateTime.UtcNow + Game.Instance.TimeOffset;
		marchExpireTime = currentMember.March.FinishAt - currentTime;
		// Once FinishAt passes, the display switches to rallied and further calls stop, but the
		// bar and label below are still written this one last time.
		if (currentTime > currentMember.March.FinishAt)
		{
			SetRalliedStatus();
		}
		// Progress is elapsed seconds divided by RealTime: 60 s after InitTime with a RealTime of
		// 240, the bar reads 0.25.
		marchingProgressBar.value = (float)((currentTime - currentMember.March.InitTime).TotalSeconds / currentMember.March.RealTime);
		marchingProgressBarLabel.text = ScriptLocalization.TimeLeft + ": " + Utils.FormatTime((float)marchExpireTime.TotalSeconds);
		
	}

	void OnDisable()
	{
		// Cancels the countdown whenever the slot is disabled.
		CancelInvoke("UpdateMarchTimer");
	}

	void OnClick()
	{
		// NGUI sends OnClick to this slot, and only slots with a member respond.
		if (currentMember != null)
		{
			ToggleTroopDisplay();
		}
		else
		{
			return;
		}
	}

	void Awake()
	{
		// Cached once here because ToggleTroopDisplay resizes it on every click.
		widgetComponent = GetComponent<UIWidget>(); 
	}

	void Start()
	{
		// Hooks the join button to ShowSendRallyTroops once, in Start.
		EventDelegate.Add(joinSlotButton.onClick, ShowSendRallyTroops);
	}

	public void ShowSendRallyTroops()
	{
		// The owner and anyone already in Members (keyed by the user ID as a uint) are refused, so
		// each user sends troops to a rally only once.
		if (currentRally.Owner.ID == Game.Instance.User.Id || currentRally.Members.ContainsKey((uint)Game.Instance.User.Id))
		{
			UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, "You can only send troops once to a Rally", "advisor_circle");
		}
		else
		{
			// Stored on Game.Instance before either window opens.
			Game.Instance.SelectedRally = currentRally;
			if (currentRally.IsOffensive)
			{
				// For offensive rallies, a confirmation modal is set up. Its confirm opens troop
				// selection for a RallyJoin march and closes the modal, while its cancel only
				// closes it; HideExistingAndShow then displays it.
				GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(delegate { GameManager.Instance.ShowSelectMarchTroopsWindow(March.Type.RallyJoin); GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal(); },
					GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal,
					ScriptLocalization.JoinRallyNoticeTroopsNoRecallTitle, ScriptLocalization.JoinRallyNoticeTroopsNoRecallMessage, false);

				UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0, true);
			}
			else
			{
				// For defensive rallies, this opens the reinforce modal aimed at the target's
				// coordinates.
				GameManager.Instance.uiModals.reinforceStatusModal.ShowReinforceModal(currentRally.Target.Coordinates);
			}
		}
	}

	public void ToggleTroopDisplay()
	{
		// Expanding shows the troop container, applies widgetHeight, swaps the arrow sprite and
		// lays out the troop grid. Collapsing hides the container and returns to the fixed height
		// of 80.
		if (showTroopDetails)
		{
			showTroopDetails = false;
			NGUITools.SetActive(troopContainer.cachedGameObject, true);
			widgetComponent.SetDimensions(widgetComponent.width, widgetHeight);
			arrow.spriteName = "small_arrow_90";
			troopContainerGrid.Reposition();
			troopContainerGrid.repositionNow = true;
		}
		else
		{
			showTroopDetails = true;
			NGUITools.SetActive(troopContainer.cachedGameObject, false);
			widgetComponent.SetDimensions(widgetComponent.width, 80);
			arrow.spriteName = "small_arrow";
		}

		// The rally table is laid out again either way, so rows below move with the new height.
		GameManager.Instance.uiScripts.uiRally.table.Reposition();
	}

	private void GetTroops()
	{
		byte troopTier, troopType;
		byte availableTroopsCount = 0;
		// Troops is a JSON object of tier keys, each holding type keys mapped to amounts; one
		// detail row is created per type.
		IEnumerator<KeyValuePair<string, SimpleJson.JSONNode>> tiersEnumerator = currentMember.Troops.NodesWithKeys.GetEnumerator();

		while (tiersEnumerator.MoveNext())
		{
			troopTier = ConvertJson.ToByte(tiersEnumerator.Current.Key);
			IEnumerator<KeyValuePair<string, SimpleJson.JSONNode>> typesEnumerator = tiersEnumerator.Current.Value.NodesWithKeys.GetEnumerator();
			while (typesEnumerator.MoveNext())
			{
				troopType = ConvertJson.ToByte(typesEnumerator.Current.Key);

				GameObject instance = NGUITools.AddChild(gridHeight.gameObject, troopDetailPrefab);
				UIWidget widget = instance.GetComponent<UIWidget>();
				UITroopDetailContainer troopContructor = instance.GetComponent<UITroopDetailContainer>();
				uint amount = ConvertJson.ToUInt32(typesEnumerator.Current.Value);
				troopContructor.Set(TroopTypes.GetNameFromTierAndType(troopTier, troopType), amount);
				// Rows are stretched to the width of troopContainer, inset 30 on each side.
				widget.leftAnchor.target = troopContainer.transform;
				widget.rightAnchor.target = troopContainer.transform;
				widget.leftAnchor.absolute = 30;
				widget.rightAnchor.absolute = -30;
				widget.ResetAndUpdateAnchors();
			
				availableTroopsCount++;
			}
		}

		// For example, two tiers with one type each give 2 rows and a height of 185 + 2 * 40 =
		// 265.
		widgetHeight = 185 + (availableTroopsCount * 40);
		gridHeight.Reposition();
		gridHeight.repositionNow = true;
	} // end GetTroops()

	/// <summary>
	/// None has no case in SetActiveState's switch and ends in its default branch.
	/// </summary>
	public enum RallySlotState
	{
		None,
		Joined,
		Free,
		Empty
	}
}
