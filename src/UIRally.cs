/*
 * Shows one rally's detail panel: target, troop totals, owner, a per-second countdown bar and a
 * table of exactly 50 member slots. OpenRallyDetails or OpenRallyDetailsByID set currentRally
 * before showing the panel, and OnEnable relies on that value to fill the labels and slots.
 * GameManager.UpdateRally reloads the rally and refreshes the labels, or switches the panel to a
 * cancelled state once the rally is gone. GameManager.UpdateRallyMember either fills or refreshes
 * a single slot, or rebuilds the whole table when a member is removed. filledRallySlots maps
 * member IDs to their slots, and emptyRallySlots keeps the free slots in table order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using I2.Loc;

public class UIRally : MonoBehaviour 
{
	[Header("Components")]
	public UIButton seeOnMapButton;
	public UILabel target;
	public UILabel troops;
	public UILabel rallyOwner;
	public UIProgressBar rallyProgressBar;
	public UILabel rallyProgressBarLabel;
	public UIScrollView scrollView;
	public UITable table;
	public GameObject rallySlotPrefab;

	private Rally currentRally;
	private DateTime currentTime;
	private TimeSpan rallyExpireTime;
	private Dictionary<uint, UIRallySlot> filledRallySlots = new Dictionary<uint, UIRallySlot>();
	private List<UIRallySlot> emptyRallySlots = new List<UIRallySlot>();

	#region Message receivers

	/// <summary>
	/// The rally stored in Game.Instance is fetched by ID instead of using selectedRally, so the
	/// panel holds the same instance that later updates reload. IsOffensive picks which dictionary
	/// to search.
	/// </summary>
	public void OpenRallyDetailsByID(uint rallyID, Rally selectedRally)
	{
		// We need to pull out the proper rally.
		if(selectedRally.IsOffensive)
		{
			currentRally = Game.Instance.Rallies[rallyID];
		}
		else
		{
			currentRally = Game.Instance.DefensiveRallies[rallyID];
		}
		UIWindow.Show(GetComponent<UIPanel>(), true);
	}

	public void OpenRallyDetails(Rally rally)
	{
		currentRally = rally;
		UIWindow.Show(GetComponent<UIPanel>(), true);
	}
	#endregion

	#region Unity Event Functions

	private void Awake()
	{
		EventDelegate.Set(seeOnMapButton.onClick, GoToUser);
	}
	
	//Game Timer. Every second it will update the new values in order to display the timmer.
	void OnEnable()
	{
		// Both subscriptions are removed in OnDisable, matching this enable/disable pairing.
		GameManager.UpdateRally += OnRallyUpdate;
		GameManager.UpdateRallyMember += OnRallyMemberUpdate;
		scrollView.SetDragAmount(0, 0, false);
		// The first tick runs about a millisecond later and then every second. It stops in
		// OnDisable or in CancelRally.
		InvokeRepeating("UpdateRallyTimer", 0.001f, 1.0f);
		DisplayRallyDetails();
		GetRallySlots();
	}

	void OnDisable()
	{
		GameManager.UpdateRally -= OnRallyUpdate;
		GameManager.UpdateRallyMember -= OnRallyMemberUpdate;
		CancelInvoke("UpdateRallyTimer");
	}
	#endregion

	#region EventFunctions
	private void ClearList()
	{
		while(table.transform.childCount > 0)
		{
			NGUITools.Destroy(table.transform.GetChild(0).gameObject);
		}
	}
	#endregion

	#region Public Functions
	public void GoToUser()
	{
		// The target's display coordinates are truncated to ints. The kingdom ID comes from the
		// target's internal Coordinates, not its display ones.
		GameManager.Instance.GoToMapCoordinates((int)currentRally.Target.DisplayCoordinates.x, (int)currentRally.Target.DisplayCoordinates.y , Game.Instance.Kingdoms.GetDisplayKingdomId(currentRally.Target.Coordinates));
	}
	#endregion

	#region Private Functions
	private void CheckForMaxCapacity()
	{
		//Player can join offensive/defensive rally
		if((currentRally.Target.ID != Game.Instance.User.Id && !currentRally.IsOffensive) ||
			(currentRally.Owner.ID != Game.Instance.User.Id && currentRally.IsOffensive))
		{
			// A full rally, for example 5000 rallied against a capacity of 5000, disables the join
			// button and turns the troop label yellow. Dropping back below capacity re-enables the
			// button and restores white.
			if(currentRally.TroopsRallied >= currentRally.TroopCapacity)
			{
				emptyRallySlots[0].joinSlotButton.isEnabled = false;
				troops.color = Color.yellow;
			}
			else
			{
				emptyRallySlots[0].joinSlotButton.isEnabled = true;
				troops.color = Color.white;
			}
		}
	}

	private void CheckActionButtonState()
	{
		if(currentRally.IsOffensive)
		{
			// The first empty slot becomes Free only for a player who is neither the owner nor
			// already a member. Players already in the rally never see a join slot.
			if(currentRally.Owner.ID != Game.Instance.User.Id && !currentRally.Members.ContainsKey((uint)Game.Instance.User.Id))
			{
				emptyRallySlots[0].SetActiveState(UIRallySlot.RallySlotState.Free);
			}
		}
		else
		{
			if(currentRally.Target.ID != Game.Instance.User.Id && !currentRally.Members.ContainsKey((uint)Game.Instance.User.Id))
			{
				emptyRallySlots[0].SetActiveState(UIRallySlot.RallySlotState.Free);
			}
		}
	}

	private void DisplayRallyDetails()
	{
		string targetName = string.Empty;
		// Targets at the war-zone centre display WonderName. Only the other branch resets the
		// progress label to white and the bar sprite to green, which undoes the yellow styling
		// CancelRally sets.
		if(currentRally.Target.DisplayCoordinates == WarZone.GetCenterDisplayCoordinates())
		{
			targetName = ScriptLocalization.WonderName;
		}
		else
		{
			rallyProgressBarLabel.color = Color.white;
			rallyProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_green";
			// The alliance acronym is shown in angle brackets only when present. For example,
			// acronym "ABC" and name "Bob" give "<ABC>Bob".
			string acronymString = string.IsNullOrEmpty(currentRally.Target.AllianceAcronym)? string.Empty : "<" + currentRally.Target.AllianceAcronym + ">";
			targetName = acronymString + currentRally.Target.Name;
		}
		target.text = "[b]Target: [/b]" + "[FF4C4C]" + targetName + "[-]";

		if(currentRally.IsOffensive)
		{
			troops.text = "[b]" + ScriptLocalization.Troops + ": [/b]" + Utils.FormatNumber(currentRally.TroopsRallied) + " / " + Utils.FormatNumber(currentRally.TroopCapacity);
		}
		else
		{
			troops.text = "[b]" + ScriptLocalization.TroopsReinforced + ": [/b]" + Utils.FormatNumber(currentRally.TroopsRallied) + " / " + Utils.FormatNumber(currentRally.TroopCapacity);
		}

		rallyOwner.text = 	"Rally Owner: <" + currentRally.Owner.AllianceAcronym + ">" + currentRally.Owner.Name;
	}

	/// <summary>
	/// Creates one slot row in the table and records it. A null member makes an empty slot appended
	/// to emptyRallySlots. Otherwise the slot is stored under the member's ID, and Dictionary.Add
	/// throws if that ID is already present.
	/// </summary>
	private void AddSlot(int slotPosition, RallyMember member = null)
	{
		GameObject slot = NGUITools.AddChild(table.gameObject, rallySlotPrefab);
		
		UIRallySlot rallyMemberSlot = slot.GetComponent<UIRallySlot>();
		UIWidget widget = slot.GetComponent<UIWidget>();
		rallyMemberSlot.Set(member, currentRally);
		
		widget.leftAnchor.target = scrollView.transform;
		widget.rightAnchor.target = scrollView.transform;
		widget.leftAnchor.absolute = 0;
		widget.rightAnchor.absolute = 0;
		widget.ResetAndUpdateAnchors();
		// slotPosition is 1-based and is used both as the visible slot number and as the
		// GameObject name.
		rallyMemberSlot.slotNumber.text = slotPosition.ToString();
		slot.name = slotPosition.ToString();

		if(member == null)
		{
			emptyRallySlots.Add(rallyMemberSlot);
		}
		else
		{
			filledRallySlots.Add(member.ID, rallyMemberSlot);
		}
	}

	private void GetRallySlots()
	{
		ClearList();
		// The collections are replaced together with the cleared table, so no stale slot
		// references survive a rebuild.
		emptyRallySlots = new List<UIRallySlot>();
		filledRallySlots = new Dictionary<uint, UIRallySlot>();

		//It populates the new ones from server
		int index = 1;
		foreach(KeyValuePair<uint, RallyMember> item in currentRally.Members)
		{
			AddSlot(index, item.Value);
			index++;
		}

		// Members fill slots from 1 upward, and empty slots pad the table to 50. For example, 3
		// members give filled slots 1 to 3 and 47 empty slots, numbered 4 to 50.
		for(int i = index; i <= 50; i++)
		{
			AddSlot(i);
		}

		table.Reposition();
		// CheckActionButtonState and CheckForMaxCapacity both act on emptyRallySlots[0], so they
		// run only after the slots exist.
		CheckActionButtonState();
		CheckForMaxCapacity();
	}

	private void UpdateRallyTimer()
	{
		currentTime = DateTime.UtcNow + Game.Instance.TimeOffset;
		// The server time is approximated as UTC plus Game.Instance.TimeOffset. rallyExpireTime is
		// the countdown shown before StartTime.
		rallyExpireTime = currentRally.StartTime - currentTime;

		// Once StartTime has passed, the bar stays full and the label reports the wait or start
		// state. Offensive rallies also disable joining on every tick.
		if(currentTime > currentRally.StartTime)
		{
			rallyProgressBar.value = 1.0f;
			
			if(currentRally.IsOffensive)
			{
				emptyRallySlots[0].joinSlotButton.isEnabled = false;
			}

			if(currentRally.WaitingForMembers)
			{
				if(currentRally.Owner.ID != Game.Instance.User.Id)
				{
					rallyProgressBarLabel.text = ScriptLocalization.RallyJoinWaitingForPlayersMessage;
					rallyProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_orange";
				}
				else
				{
					rallyProgressBarLabel.text = ScriptLocalization.RallyTimerEndedWaitingMessage;
					rallyProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_orange";
				}
			}
			else
			{
				rallyProgressBarLabel.text = ScriptLocalization.RallyStartedMessageTitle;
				rallyProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_green";
			}
		}
		else
		{
			// The fill is the elapsed time divided by the full rally length. For example, with
			// Minutes = 5 and 150 seconds since InitTime, the value is 150 / 300 = 0.5.
			rallyProgressBar.value = (float)((currentTime - currentRally.InitTime).TotalSeconds / (currentRally.Minutes * 60));
			rallyProgressBarLabel.text = ScriptLocalization.RallyStartsProgressBar + ": " + Utils.FormatTime((float)rallyExpireTime.TotalSeconds);
		}
	}
	#endregion
	#region Event Listeners
	private void OnRallyUpdate()
	{
		if(currentRally != null)
		{
			if(currentRally.IsOffensive)
			{
				// When the rally ID is no longer in the dictionary, TryGetValue leaves
				// currentRally null and the ternary keeps it null. That routes to CancelRally
				// below.
				currentRally = Game.Instance.Rallies.TryGetValue(currentRally.ID, out currentRally) ? currentRally : null;
			}
			else
			{
				currentRally = Game.Instance.DefensiveRallies.TryGetValue(currentRally.ID, out currentRally) ? currentRally : null;
			}

			if(currentRally == null)
			{
				CancelRally();
			}
			else
			{
				DisplayRallyDetails();
				CheckForMaxCapacity();
			}
		}
	}

	/// <summary>
	/// Freezes the panel in a finished state. The timer stops, the bar is filled and yellow,
	/// scrolling is reset and disabled, and every filled slot plus the first empty slot are
	/// switched to Empty.
	/// </summary>
	private void CancelRally()
	{
		CancelInvoke("UpdateRallyTimer");
		rallyProgressBarLabel.text = ScriptLocalization.RallyCancelledOrFinished;
		rallyProgressBarLabel.color = Color.yellow;
		rallyProgressBar.value = 1.0f;
		rallyProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_yellow_bg";
		scrollView.SetDragAmount(0, 0, false);
		scrollView.enabled = false;

		foreach(KeyValuePair<uint, UIRallySlot> filledSlot in filledRallySlots)
		{
			filledSlot.Value.SetActiveState(UIRallySlot.RallySlotState.Empty);
		}

		emptyRallySlots[0].SetActiveState(UIRallySlot.RallySlotState.Empty);
	}

	private void OnRallyMemberUpdate(uint rallyMemberID)
	{
		if(currentRally == null)
		{
			return;
		}
		if(currentRally.IsOffensive)
		{
			// currentRally is reloaded from the dictionary by ID, so the member data read below is
			// current.
			currentRally = Game.Instance.Rallies[currentRally.ID];
		}
		else
		{
			currentRally = Game.Instance.DefensiveRallies[currentRally.ID];
		}

		if(!currentRally.Members.ContainsKey(rallyMemberID))
		{
			return;
		}

		//Did we update this member or remove?
		if(!currentRally.Members[rallyMemberID].IsRemoved)
		{
			if(filledRallySlots.ContainsKey(rallyMemberID))
			{
				filledRallySlots[rallyMemberID].Set(currentRally.Members[rallyMemberID], currentRally);
			}
			else
			{
				emptyRallySlots[0].Set(currentRally.Members[rallyMemberID], currentRally);
				// A new member takes the first free slot, which then moves from emptyRallySlots to
				// filledRallySlots. The next empty slot becomes the new join candidate.
				filledRallySlots.Add(rallyMemberID, emptyRallySlots[0]);
				emptyRallySlots.RemoveAt(0);
				CheckActionButtonState();
			}
		}
		else
		{
			if(currentRally.Members.ContainsKey(rallyMemberID))
			{
				// A removed member is dropped from the rally's Members, and the whole table is
				// rebuilt. This renumbers the remaining members from slot 1.
				currentRally.Members.Remove(rallyMemberID);
			}
			GetRallySlots();
		}
	}
	#endregion
}
