/*
 * Drives the troop selection window used before a march starts or to fill a march preset slot. A
 * caller opens it for a march through ShowSelectMarchTroops or for a preset through
 * OnEnablePresets; both set fields that OnEnable then reads to pick the march type, lay out the
 * caption bars and build one slider row per troop the user owns. Each slider change comes back
 * through CheckTroops, which recomputes totals, trims other sliders when the size cap is exceeded
 * and refreshes load, size and travel time. BeginMarch or SaveMarchPreset turns slider values into
 * tier-keyed troop JSON for GameManager, and OnDisable clears rows and preset state for the next
 * opening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using UnityEngine;

public partial class UISelectMarchTroops : MonoBehaviour
{
	[Header("Components")]
	public UIWidget		holder;
	public UILabel		marchLoadLabel;
	public UILabel 		marchSizeLabel;
	public UILabel		marchTimer;
	public GameObject	unitPrefab;
	public GameObject	content;
	public UIGrid		grid;
	public UIScrollView scrollView;
	public UIWidget 	staminaHolder;
	public UILabel 		staminaLabel;
	public UIWidget 	rallyTimeHolder;
	public UILabel 		rallyTimeLabel;
	public UIWidget 	knightSelectorHolder;
	public UIWidget 	lordSelectorHolder;
	public UIWidget 	marchSlowWorningHolder;
	public UIPresetsHolder marchPresetHolder;
	public UIWidget marchPresetNameHolder;
	public UIInput presetName;
	public UITroopSelectorOverlay		troopSelectorOverlay;
	public UIRallyTimeSelector 			rallyTimeSelector;

	[Header("Buttons")]
	public UIButton 	startMarchButton;
	public UIButton 	queueMaxButton;
	public UIButton 	savePresetButton;
	public UIButton 	resetPresetButton;

	[Header("Stats")]
	[ReadOnly] public int totalLoadSelected;
	/// <summary>
	/// Sum of slider values, recomputed by UpdateDisplay; BeginMarch and the save button test it
	/// against zero.
	/// </summary>
	[ReadOnly] public uint totalTroops = 0;
	[ReadOnly] public Vector2 startCoordinates;
	[ReadOnly] public Vector2 finishCoordinates;
	/// <summary>
	/// Travel time computed by UpdateDisplay and passed unchanged to StartMarch.
	/// </summary>
	[ReadOnly] public float marchDuration = 0;
	[ReadOnly] public int rallyTime = 0;

	/// <summary>
	/// None means no target was given: OnEnable either infers a type from the active kingdom tile
	/// or, for presets, keeps None and shows the Save layout.
	/// </summary>
	private March.Type marchType = March.Type.None;
	private EmbassyBuildingDetails targetEmbassyDetails = null;
	private uint maxMarchSize = 0;
	/// <summary>
	/// Optional cap from the caller; 0 means no cap beyond the bonus-adjusted march size. OnDisable
	/// does not reset it, so it keeps applying until the next ShowSelectMarchTroops call.
	/// </summary>
	private uint maxMarchSizeTarget = 0;
	private Vector2 marchTargetCoordinates;
	/// <summary>
	/// One entry per troop row created by ListTroops; replaced with a new list on each listing and
	/// on disable.
	/// </summary>
	private List<UISelectMarchTroopsItem> listOfItems 	= new List<UISelectMarchTroopsItem>();
	private bool showKnightSelector = false;
	private bool showLordSelector = false;
	private bool showStamina = false;
	private bool showRallyTime = false;
	private bool showMarchSlow = false;
	private bool wonderReinforceNoKing = false;
	private bool showMarchPresetHolder = false;
	private bool showMarchPresetNameHolder = false;
	/// <summary>
	/// Preset slot being edited; 0 means a real march, and GetFinishCoordinates and the gold load
	/// rule in UpdateDisplay branch on that.
	/// </summary>
	private int SlotIndex = 0;
	/// <summary>
	/// Set by OnEnablePresets before the window is shown so OnEnable sees it; OnDisable clears it.
	/// </summary>
	private bool isPreset = false;

	/// <summary>
	/// Caches the cap and the effective maximum before showing the window, because OnEnable runs
	/// during UIWindow.Show and relies on these fields. Example: a real size of 50000 with a target
	/// of 30000 gives 30000; with target 0 it gives 50000. In the uncapped branch Convert.ToUInt32
	/// rounds the float to the nearest integer.
	/// </summary>
	public void ShowSelectMarchTroops(March.Type selectedMarchType = March.Type.None, Vector2 targetCoordinates = new Vector2(), uint maxTargetMarchSize = 0)
	{
		maxMarchSizeTarget = maxTargetMarchSize;
		UILordSelectorTroopsMenu lordSelector = lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>();
		float marchSize = Game.Instance.Bonuses.GetRealMarchSize(Game.Instance.MarchSize, lordSelector.TakeLordInBattle);
		maxMarchSize = Convert.ToUInt32(maxMarchSizeTarget == 0 ? marchSize : Math.Min((uint) marchSize, maxMarchSizeTarget));

		marchType = selectedMarchType;
		marchTargetCoordinates = targetCoordinates;

		UIWindow.Show(GameManager.Instance.uiWindows.marchTroopSelector);
	}

	/// <summary>
	/// Subscribed in OnEnable; the lord toggle feeds the size, load and speed bonus calls, so
	/// everything is recomputed.
	/// </summary>
	private void LordSelectorChanged()
	{
		UpdateDisplay();
	}

	/// <summary>
	/// Opens the window for a preset slot; the fields must be set before UIWindow.Show because that
	/// triggers OnEnable. Here the maximum is truncated by the uint cast, and maxMarchSizeTarget
	/// still holds whatever the last ShowSelectMarchTroops call set.
	/// </summary>
	public void OnEnablePresets(int slotIndex)
	{
		SlotIndex = slotIndex;
		isPreset = true;
		UILordSelectorTroopsMenu lordSelector = lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>();
		uint marchSize = (uint) Game.Instance.Bonuses.GetRealMarchSize(Game.Instance.MarchSize, lordSelector.TakeLordInBattle);
		maxMarchSize =  maxMarchSizeTarget == 0 ? marchSize : Math.Min(marchSize, maxMarchSizeTarget) ;
		UIWindow.Show(GetComponent<UIPanel>());
	}

	/// <summary>
	/// Rebuilds the window on every activation: picks the button set for preset or march mode,
	/// resets every caption flag, infers the march type when none was given, sets flags per type,
	/// lays out the bars and lists troops. The flags are reset here because they persist on the
	/// component between openings.
	/// </summary>
	void OnEnable()
	{
		if (isPreset)
		{
			marchType = March.Type.None;
		}
		NGUITools.SetActive (startMarchButton.gameObject, !isPreset);
		NGUITools.SetActive (queueMaxButton.gameObject, !isPreset);
		NGUITools.SetActive (savePresetButton.gameObject, isPreset);
		NGUITools.SetActive (resetPresetButton.gameObject, isPreset);
		// Save is offered only for an empty slot and reset only for a filled one; UpdateDisplay
		// applies the same rule to save.
		bool containsSlotKey = Game.Instance.MarchPresets.ContainsKey(SlotIndex);
		savePresetButton.isEnabled = !containsSlotKey;
		resetPresetButton.isEnabled = containsSlotKey;

		UILordSelectorTroopsMenu lordSelector = lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>();
		// Removing before adding keeps a single subscription even though OnEnable runs on every
		// opening.
		lordSelector.OnSelectorChanged -= LordSelectorChanged;
		lordSelector.OnSelectorChanged += LordSelectorChanged;

		showKnightSelector = false;
		showLordSelector = false;
		showStamina = false;
		showRallyTime = false;
		showMarchSlow = false;
		wonderReinforceNoKing = false;
		showMarchPresetHolder = false;
		showMarchPresetNameHolder = false;

		// Nothing is selected yet, so the start button begins disabled.
		SetStartMarchButtonState(0);

		//Reset widget bottom anchor to top of bottom bar
		scrollView.gameObject.GetComponent<UIPanel>().bottomAnchor.target = holder.transform;
		scrollView.gameObject.GetComponent<UIPanel>().bottomAnchor.absolute = 0;
		scrollView.gameObject.GetComponent<UIPanel>().topAnchor.absolute = -127;

		// Hide every bar first; ShowCaptionBars re-enables only those this march type needs.
		NGUITools.SetActive (knightSelectorHolder.gameObject, showKnightSelector);
		NGUITools.SetActive (lordSelectorHolder.gameObject, showLordSelector);
		NGUITools.SetActive (staminaHolder.gameObject, showStamina);
		NGUITools.SetActive (rallyTimeHolder.gameObject, showRallyTime);
		NGUITools.SetActive (rallyTimeSelector.gameObject, showRallyTime);
		NGUITools.SetActive (marchSlowWorningHolder.gameObject, showMarchSlow);

		NGUITools.SetActive (marchPresetNameHolder.gameObject, showMarchPresetNameHolder);
		NGUITools.SetActive (marchPresetHolder.gameObject, showMarchPresetHolder);

		// Infer the type from what the selected map tile holds, but only for a real march whose
		// caller gave no type.
		if (marchType == March.Type.None && !isPreset && GameManager.Instance.activeKingdomTile != null)
		{
			if (GameManager.Instance.activeKingdomTile.cacheResource is BuildingCacheResource)
			{
				BuildingCacheResource buildingResource = (GameManager.Instance.activeKingdomTile.cacheResource as BuildingCacheResource);

				// An alliance id of 0 or less never counts as a match, so a building with no
				// alliance is attacked even when the user also has none.
				if (buildingResource.AllianceID == Game.Instance.User.AllianceId && buildingResource.AllianceID > 0)
				{
					marchType = March.Type.Reinforce;
				} else {
					marchType = March.Type.Attack;
				}
			} else if (GameManager.Instance.activeKingdomTile.cacheResource is GatherPointCacheResource) {
				// A gather point with an owner name is attacked; one without is gathered.
				if (!String.IsNullOrEmpty(GameManager.Instance.activeKingdomTile.cacheResource.OwnerName))
				{
					marchType = March.Type.Attack;
				}
				else
				{
					marchType = March.Type.Gather;
				}
			} else if (GameManager.Instance.activeKingdomTile.cacheResource is GatheringCacheResource) {
				marchType = March.Type.Attack;
			} else if (GameManager.Instance.activeKingdomTile.cacheResource is MonsterCacheResource) {
				marchType = March.Type.AttackMonster;
			}
		}

		// Each case sets the button caption and which bars to show; Reinforce and RallyJoin use
		// literal captions instead of localized ones.
		switch (marchType)
		{
			case March.Type.Attack:
				startMarchButton.gameObject.transform.Find("Label").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.StartMarchAttack;
				showKnightSelector = false;
				showLordSelector = true;
				showMarchPresetHolder = true;
				break;
			case March.Type.Gather:
				showLordSelector = true;
				showMarchPresetHolder = true;
				startMarchButton.gameObject.transform.Find("Label").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.StartMarchGather;
				break;
			case March.Type.AttackMonster:
				showKnightSelector = false;
				showStamina = true;
				showLordSelector = true;
				showMarchPresetHolder = true;
				// The 2,000 shown here matches the stamina check in BeginMarch.
				staminaLabel.text = I2.Loc.ScriptLocalization.StaminaCost + ": 2,000";
				startMarchButton.gameObject.transform.Find("Label").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.StartAttackMonster;
				break;
			case March.Type.Reinforce:
			// Only a wonder reinforcement shows the lord selector and preset bar; other
			// reinforcements keep them hidden.
			if (GameManager.Instance.activeKingdomTile.cacheResource is WonderCacheResource)
			{
				showLordSelector = true;
				showMarchPresetHolder = true;
				// True when no MyWonderTitles entry keyed by the user's own KingdomId has value 1;
				// ShowCaptionBars then puts the lord selector into its no-king state, and the
				// no-lord prompts are skipped.
				wonderReinforceNoKing = !Game.Instance.User.MyWonderTitles.Any(x => x.Key == Game.Instance.User.KingdomId && x.Value == 1);
			}
				startMarchButton.gameObject.transform.Find("Label").GetComponent<UILabel>().text = "Send Reinforcements";
				break;
			case March.Type.RallyStart:
				showKnightSelector = false;
				showRallyTime = true;
				showLordSelector = true;
				showMarchPresetHolder = true;
				startMarchButton.gameObject.transform.Find("Label").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.StartMarchAttack;
				break;
			case March.Type.RallyJoin:
				showMarchPresetHolder = true;
				startMarchButton.gameObject.transform.Find("Label").GetComponent<UILabel>().text = "Send Reinforcements";
				break;
			// Reached in preset mode and when no type could be inferred: a name bar and lord
			// selector, no preset picker.
			case March.Type.None:
				startMarchButton.gameObject.transform.Find("Label").GetComponent<UILabel>().text = "Save";
				showLordSelector = true;
				showMarchPresetNameHolder = true;
				break;
		}


		// The last flag shows the slow-march warning when the path from the user's position to the
		// destination is not of the default travel type; for a preset slot the destination is the
		// zero vector.
		ShowCaptionBars(showKnightSelector, showLordSelector, wonderReinforceNoKing, showStamina, showRallyTime, showMarchPresetHolder, showMarchPresetNameHolder, March.IntersectsForest(new Vector2(Game.Instance.User.X, Game.Instance.User.Y), GetFinishCoordinates()) != March.MarchTravelType.Default);
		// For a saved slot the lord selector's collider is turned off, so the stored lord choice
		// can be viewed but not changed.
		if (isPreset)
		{
			lordSelector.ShouldShowLordActive(SlotIndex);
			lordSelector.GetComponent<BoxCollider>().enabled = true;
			foreach (KeyValuePair<int, JSONNode> entry in Game.Instance.MarchPresets)
			{
				if (entry.Key == SlotIndex)
				{
					lordSelector.GetComponent<BoxCollider>().enabled = false;
					break;
				}
			}
		}
		// In march mode SlotIndex is 0, so ListTroops fills in no preset amounts.
		ListTroops(SlotIndex);
	}

	/// <summary>
	/// Stacks visible bars downward from an offset of 110, putting each bar's top anchor at the
	/// running offset and its bottom at the offset after its height, then anchors the scroll view's
	/// top below the last bar. Example for an attack with lord, preset and slow-warning bars: lord
	/// 110 to 190, preset 190 to 270, warning 270 to 325, scroll view top at -325. The order of the
	/// if blocks is the visual order.
	/// </summary>
	public void ShowCaptionBars(bool showKnightSelector, bool showLordSelector, bool isWonderReinforceNoKing, bool showStaminaHolder, bool showRallyTimeHolder, bool showMarchPresetHolder, bool showMarchPresetNameHolder, bool showMarchSlowedWarning = false)
	{
		int holderY = 110,
			holderYinc = 50,
			singleBarHolderInc = 80,
			midBarHolderInc = 65;
		//Knight Selector
		if (showKnightSelector)
		{
			NGUITools.SetActive (knightSelectorHolder.gameObject, true);
			knightSelectorHolder.gameObject.GetComponent<UIWidget>().topAnchor.absolute = -holderY;
			holderY = holderY + singleBarHolderInc;
			knightSelectorHolder.gameObject.GetComponent<UIWidget>().bottomAnchor.absolute = -holderY;
		}
		//Lord Selector
		if (showLordSelector)
		{
			if (isWonderReinforceNoKing)
			{
				UILordSelectorTroopsMenu lordSelector = lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>();
				lordSelector.SetupWonderReinforceNoKingState();
			}

			NGUITools.SetActive (lordSelectorHolder.gameObject, true);
			lordSelectorHolder.gameObject.GetComponent<UIWidget>().topAnchor.absolute = -holderY;
			holderY = holderY + singleBarHolderInc;
			lordSelectorHolder.gameObject.GetComponent<UIWidget>().bottomAnchor.absolute = -holderY;
		}

		//Preset holder
		if (showMarchPresetHolder)
		{
			NGUITools.SetActive (marchPresetHolder.gameObject, true);
			marchPresetHolder.gameObject.GetComponent<UIWidget>().topAnchor.absolute = -holderY;
			holderY = holderY + singleBarHolderInc;
			marchPresetHolder.gameObject.GetComponent<UIWidget>().bottomAnchor.absolute = -holderY;
		}

		if (showMarchPresetNameHolder)
		{
			NGUITools.SetActive (marchPresetNameHolder.gameObject, true);
			marchPresetNameHolder.gameObject.GetComponent<UIWidget>().topAnchor.absolute = -holderY;
			holderY = holderY + midBarHolderInc;
			marchPresetNameHolder.gameObject.GetComponent<UIWidget>().bottomAnchor.absolute = -holderY;
			presetName.GetComponent<BoxCollider>().enabled = true;
			presetName.defaultText = I2.Loc.ScriptLocalization.MarchPreset + " " + SlotIndex;
			// A saved slot's name replaces the default and locks the input through
			// GetMarchPresetName, which has to run after the collider is enabled above.
			presetName.value = GetMarchPresetName();
		}
		//Limits Bar
		if (showStaminaHolder)
		{
			NGUITools.SetActive (staminaHolder.gameObject, true);
			// The stamina bar is shifted 5 units at both edges, so its height stays 50.
			staminaHolder.gameObject.GetComponent<UIWidget>().topAnchor.absolute = -(holderY-5);
			holderY = holderY + holderYinc;
			staminaHolder.gameObject.GetComponent<UIWidget>().bottomAnchor.absolute = -(holderY-5);
		}

		//Rallytime bar
		if (showRallyTimeHolder)
		{
			NGUITools.SetActive (rallyTimeSelector.gameObject, true);
			NGUITools.SetActive (rallyTimeHolder.gameObject, true);
			rallyTimeHolder.gameObject.GetComponent<UIWidget>().topAnchor.absolute = -holderY;
			holderY = holderY  + holderYinc;
			rallyTimeHolder.gameObject.GetComponent<UIWidget>().bottomAnchor.absolute = -holderY;
		}

		//Slowed March Warning Bar
		if (showMarchSlowedWarning)
		{
			marchSlowWorningHolder.gameObject.GetComponent<UIWidget>().topAnchor.absolute = -holderY;
			NGUITools.SetActive (marchSlowWorningHolder.gameObject, true);
			// The warning bar takes 55, 5 more than the other limit bars.
			holderY = holderY + holderYinc + 5;
			marchSlowWorningHolder.gameObject.GetComponent<UIWidget>().bottomAnchor.absolute = -holderY;
		}

		//So scrollview is underneath the bars
		scrollView.gameObject.GetComponent<UIPanel>().topAnchor.absolute = -holderY;
	}

	/// <summary>
	/// Creates a slider row for each troop type the user owns more than zero of, in the order of
	/// GameManager.troops, prefilling preset amounts when a slot is given or preset mode is on,
	/// then resets the labels. Old rows are not removed here; ClearView in OnDisable destroys them.
	/// </summary>
	public void ListTroops(int presetSlot = 0)
	{
		uint numberOfSoldiers = 0;
		uint tempNumberOfSoldiers = 0;
		uint selectedNumberOfSoldiers = 0;


		List<Troop> myTroops = GameManager.Instance.troops;
		listOfItems = new List<UISelectMarchTroopsItem>();

		grid.sorting = UIGrid.Sorting.Alphabetic;
		foreach(Troop troop in myTroops)
		{
			// With no user troop data every row is skipped and the overlay shows its no-troops
			// state.
			if (Game.Instance.UserTroops.Count > 0)
			{
				selectedNumberOfSoldiers = 0;
				troopSelectorOverlay.SetState(UITroopSelectorOverlay.State.None);
				// UserTroops is keyed by tier, then type, both as strings.
				JSONNode troopsTier = Game.Instance.UserTroops[troop.Tier.ToString()];

				object troopNumber;
				if (troopsTier.TryGetValue(troop.Type.ToString(), out troopNumber))
				{
					tempNumberOfSoldiers = ConvertJson.ToUInt32 (troopNumber);
					if(isPreset || presetSlot != 0)
					{
						// Preset amounts are looked up only for types the user owns.
						selectedNumberOfSoldiers = GetTroopPresetValue(troop, presetSlot);
					}
				}
				else
				{
					// A type missing from the user's tier counts as zero, so no row is built for
					// it.
					tempNumberOfSoldiers = 0;
				}
			}
			else
			{
				troopSelectorOverlay.SetState(UITroopSelectorOverlay.State.NoTroops);
			}

			if (tempNumberOfSoldiers > 0)
			{
				GameObject unitBar			= NGUITools.AddChild(grid.gameObject, unitPrefab);
				UISelectMarchTroopsItem item = unitBar.GetComponent<UISelectMarchTroopsItem>();

				UIWidget uiWidget 			= unitBar.GetComponent<UIWidget>();

				// Names are 9 minus the tier, then the type, so the alphabetic grid sort puts
				// higher tiers first: for type 3, tier 1 gives "8_3" and tier 5 gives "4_3". This
				// holds for tiers 1 to 9.
				unitBar.name = ((-troop.Tier + 9)).ToString();
				unitBar.name = unitBar.name + "_" + troop.Type.ToString();

				uiWidget.leftAnchor.target = content.transform;
				uiWidget.leftAnchor.absolute = 10;
				uiWidget.rightAnchor.target = content.transform;
				uiWidget.rightAnchor.absolute = -10;
				// Stretches the row between the content's edges with a 10-unit margin on each
				// side.
				uiWidget.ResetAndUpdateAnchors();

				bool containsSlotKey = false;
				foreach (KeyValuePair<int, JSONNode> entry in Game.Instance.MarchPresets)
				{
					if (entry.Key == SlotIndex)
					{
						containsSlotKey = true;
					}
				}

				item.SetData(tempNumberOfSoldiers, troop, this, maxMarchSize, selectedNumberOfSoldiers, containsSlotKey);
				// After 0.3 seconds the slider's foreground sprite, if it has one, is enabled.
				StartCoroutine(Timer.Start(0.3f, false, () =>
				{
					UISprite sprite;
					if (item.slider.foregroundWidget != null)
					{
						sprite = item.slider.foregroundWidget.GetComponent<UISprite>();
						if (sprite != null)
							sprite.enabled = true;
					}
				}));

				listOfItems.Add(item);
			}

			numberOfSoldiers += tempNumberOfSoldiers;
		}
		// Labels start at zero; UpdateDisplay replaces them with real totals.
		marchLoadLabel.text = "0";
		marchTimer.text = Utils.FormatTime(0);
		marchSizeLabel.text = 0 + " / " + Utils.FormatNumber(maxMarchSize);
		grid.Reposition();
		// Runs after this frame ends, so the scroll view resets against the grid as laid out
		// above.
		StartCoroutine (ResetScrollPosition ());

	}

	/// <summary>
	/// Finds the count stored for this troop in a preset by walking entry, "preset", "troops", tier
	/// key, then type key, matching keys as integers against Tier and Type; this is the shape
	/// GetSelectedTroops writes. A presetSlot of 0 falls back to SlotIndex, and a missing slot,
	/// tier or type returns 0. Example: troops {"2":{"5":300}} returns 300 for a tier 2, type 5
	/// troop.
	/// </summary>
	private uint GetTroopPresetValue(Troop troop, int presetSlot = 0)
	{
		int _slotIndex = presetSlot != 0 ? presetSlot : SlotIndex;
		foreach (KeyValuePair<int, JSONNode> entry in Game.Instance.MarchPresets)
		{
			if (entry.Key == _slotIndex)
			{
				JSONNode preset = entry.Value.GetValue("preset") as JSONNode;
				JSONNode troops = preset.GetValue("troops") as JSONNode;

				{
					foreach (KeyValuePair<string, JSONNode> item in troops.NodesWithKeys)
					{
						foreach (KeyValuePair<string, JSONNode> troopTier in troops.NodesWithKeys)
						{
							int tier = ConvertJson.ToInt32(troopTier.Key);
							if (tier == troop.Tier)
							{
								foreach (KeyValuePair<string, JSONNode> typeNode in troopTier.Value.NodesWithKeys)
								{
									int _type = ConvertJson.ToInt32(typeNode.Key);
									uint _numberOfSoldiers = ConvertJson.ToUInt32(typeNode.Value);
									if (_type == troop.Type)
									{
										return _numberOfSoldiers;
									}
								}
							}
						}
					}
				}
			}
		}
		return 0;
	}

	IEnumerator ResetScrollPosition () {
		yield return new WaitForEndOfFrame();
		// Drag amount 0,0 moves the view to its start before the position is recomputed.
		scrollView.SetDragAmount(0,0,false);
		scrollView.ResetPosition();
		scrollView.UpdatePosition();
		grid.Reposition();
	}

	private void SetStartMarchButtonState(uint numberOfTroops)
	{
		if (numberOfTroops == 0)
		{
			startMarchButton.isEnabled = false;
		}
		else
		{
			startMarchButton.isEnabled = true;
		}
	}

	/// <summary>
	/// True when the summed slider values do not exceed maxMarchSize, with equality counting as
	/// within. Example: 600 + 400 against a maximum of 1000 is true, 600 + 401 is false.
	/// </summary>
	public bool MarchSizeInLimits()
	{
		uint marchSize = 0;

		foreach(var slider in listOfItems)
		{
			marchSize += (uint) slider.currentSliderValue;
		}

		if(marchSize > maxMarchSize)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Recomputes the maximum, the selected total, load and travel time from the current sliders;
	/// runs on every slider check and whenever the lord toggle changes.
	/// </summary>
	public void UpdateDisplay()
	{
		bool containsSlotKey = Game.Instance.MarchPresets.ContainsKey(SlotIndex);
		// Save needs a non-empty selection and an empty slot; totalTroops here still holds the
		// previous call's value, since it is recomputed below.
		savePresetButton.isEnabled = totalTroops != 0 && !containsSlotKey ? true : false;
		UILordSelectorTroopsMenu lordSelector = lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>();

		uint marchSize = (uint) Game.Instance.Bonuses.GetRealMarchSize(Game.Instance.MarchSize, lordSelector.TakeLordInBattle);
		maxMarchSize = maxMarchSizeTarget == 0 ? marchSize : Math.Min(marchSize, maxMarchSizeTarget);
		totalTroops = 0;
		// 100000000 is a sentinel above any speed; it falls to the slowest speed among rows with
		// troops, so the march moves at its slowest unit. marchSizeFloat sums Load times count.
		float marchSpeed = 100000000, marchSizeFloat = 0;
		foreach(var slider in listOfItems)
		{
			totalTroops += (uint)slider.currentSliderValue;
			if ((marchSpeed > slider.GetTroop().RealSpeed) && (slider.currentSliderValue > 0))
			{
				marchSpeed = slider.GetTroop().RealSpeed;
			}

			marchSizeFloat += (slider.GetTroop().Load)*slider.currentSliderValue;
		}

		marchSizeLabel.text = Utils.FormatNumber(totalTroops) + " / " + Utils.FormatNumber(maxMarchSize);

		// The raw load is adjusted by bonuses, which depend on whether the lord goes along.
		int troopLoad = Game.Instance.Bonuses.GetRealTroopLoad((int)marchSizeFloat, lordSelector.TakeLordInBattle);

		// For a real march on a GoldKvK gather point the load is shown in thousands, rounded down:
		// 25400 becomes 25. QueueMax applies the same division.
		if (SlotIndex == 0 && marchType != March.Type.RallyJoin && GameManager.Instance.activeKingdomTile != null && GameManager.Instance.activeKingdomTile.cacheResource != null  && GameManager.Instance.activeKingdomTile.cacheResource is GatherPointCacheResource && GameManager.Instance.activeKingdomTile.cacheResource.MapResourceType == MapCacheResource.ResourceType.GoldKvK)
		{
			troopLoad = (int)Mathf.Floor(troopLoad / 1000f);
		}
		marchLoadLabel.text = Utils.FormatNumber(troopLoad);

		SetStartMarchButtonState(totalTroops);

		// Still above 999999 means no row had troops, so the timer shows zero.
		if (marchSpeed > 999999)
		{
			marchSpeed = 1.0f;
			marchDuration = 0;
		}
		else
		{
			// The slowest base speed is adjusted by bonuses and the march type, then turned into a
			// travel time from the user's position to the destination.
			marchSpeed = Game.Instance.Bonuses.GetMarchRealSpeed(marchSpeed, lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>().TakeLordInBattle, marchType);
			marchDuration = March.GetMarchTotalTimePreview(new Vector2(Game.Instance.User.X, Game.Instance.User.Y), GetFinishCoordinates(), marchSpeed);

		}
		marchTimer.text = Utils.FormatTime(marchDuration);
	}

	/// <summary>
	/// Removes diff troops from the given sliders by taking an even share from each, then recursing
	/// on what could not be taken. A slider short of its share drops to 0 and its shortfall joins
	/// the remainder of diff divided by the count; sliders at 0 then leave the list. The list is
	/// changed in place.
	/// </summary>
	private void HandleOverflow(List<UISelectMarchTroopsItem> _troopSelectors, int diff)
	{
		int overflow = 0;

		if (_troopSelectors.Count == 0)
		{
			return;
		}

		// Example: diff 10 over values 2, 20, 20 gives amount 3; the first drops to 0 owing 1, the
		// others become 17, and 10 mod 3 adds 1, making overflow 2. Two sliders remain and the
		// recursion takes 1 from each, ending at 0, 16, 16.
		int amount = diff / _troopSelectors.Count;

			for (int i = 0; i < _troopSelectors.Count; i++)
			{
				UISelectMarchTroopsItem item = (_troopSelectors[i]);
				if ((item.currentSliderValue - amount) < 0)
				{
					overflow += amount - item.currentSliderValue;
					item.currentSliderValue = 0;
				}
				else
				{
					item.currentSliderValue -= amount;
				}

			}

		overflow += diff % _troopSelectors.Count;
		_troopSelectors.RemoveAll(x => x.currentSliderValue <= 0);

		// Keeps only as many sliders as units still owed, dropping from the front, so each gives 1
		// on the next pass. Example: diff 1 over 3 sliders gives amount 0 and overflow 1, so the
		// first two are dropped and the last gives 1.
		if (_troopSelectors.Count > overflow)
		{
			int diff2 = _troopSelectors.Count - overflow;
			for (int j = 0; j < diff2; j++)
			{
				_troopSelectors.RemoveAt (0);
			}
		}


		if (overflow > 0 )
		{
			HandleOverflow(_troopSelectors, overflow);
		}


	}

	/// <summary>
	/// Positive by how many selected troops exceed the maximum: sliders summing to 1200 against
	/// 1000 give 200; zero or less means within limits.
	/// </summary>
	private int GetTotalOverflow()
	{
		return listOfItems.Sum(x => x.currentSliderValue) - (int)maxMarchSize;
	}

	/// <summary>
	/// Trims every other selected slider, leaving the one just moved (matched by type and tier) as
	/// the player set it. HandleOverflow shrinks tempList as it works, so the identical
	/// selectedSliders list is kept to refresh each trimmed row's label and slider position, count
	/// over the row's total, afterwards.
	/// </summary>
	public void CheckOverflow(UISelectMarchTroopsItem slider)
	{
		List<UISelectMarchTroopsItem> selectedSliders = listOfItems.FindAll(x => (x.troopType != slider.troopType || x.troopTier != slider.troopTier) && x.currentSliderValue > 0);
		List<UISelectMarchTroopsItem> tempList = listOfItems.FindAll(x => (x.troopType != slider.troopType || x.troopTier != slider.troopTier) && x.currentSliderValue > 0);


		HandleOverflow(tempList, GetTotalOverflow());

		foreach(UISelectMarchTroopsItem item in selectedSliders)
		{
			item.selectedNrOfSoldiersLabel.value = Utils.FormatNumber(item.currentSliderValue);
			item.slider.value = ((float)item.currentSliderValue / (float) item.TotalNrOfSoldiers);
		}
	}

	/// <summary>
	/// Called with the slider the player moved. The first UpdateDisplay refreshes totalTroops for
	/// the limit test; the second shows the trimmed values.
	/// </summary>
	public void CheckTroops(UISelectMarchTroopsItem slider)
	{
		UpdateDisplay();
		if (totalTroops > maxMarchSize)
		{
			CheckOverflow(slider);
		}

		UpdateDisplay();
	}
		
	/// <summary>
	/// Fills sliders in grid order up to the march maximum and, on a gather point, stops at the row
	/// where the selected load passes the resource left. Sliders are zeroed first, and when the
	/// lord selector is shown and the lord is neither in battle nor taken, the lord is added.
	/// </summary>
	public void QueueMax()
	{
		UILordSelectorTroopsMenu lordSelector = lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>();

		List<Transform> t = grid.GetChildList();

		for (int i = 0; i < listOfItems.Count; i++)
		{
			listOfItems[i].slider.value = 0;
		}

		if (showLordSelector && !lordSelector.IsLordInBattle && !lordSelector.TakeLordInBattle && !wonderReinforceNoKing)
			lordSelector.OnLordSelectorClick();

		totalTroops = 0;
		totalLoadSelected = 0;
		float marchLoadFloat = 0f;
		float percentage = 0.0f;
		bool resourceFilled = false;

		for (int i = 0; i < t.Count; i++)
		{
			UISelectMarchTroopsItem slider = t [i].GetComponent<UISelectMarchTroopsItem>();

			// Example: with 1000 free places, a row of 600 is set fully (1.0) and a row of 2000 is
			// set to 0.5.
			float nrTroopsThatFit = maxMarchSize - totalTroops;

			if (nrTroopsThatFit > slider.TotalNrOfSoldiers)
			{
				percentage = 1.0f;
			}
			else
			{
				percentage = nrTroopsThatFit / (float)slider.TotalNrOfSoldiers;
			}

			// Load capping applies only when the active tile holds a gather point; other targets
			// use the size limit alone.
			var gpCache = (GameManager.Instance.activeKingdomTile.cacheResource as GatherPointCacheResource);
			if (gpCache != null)
			{
				uint load = slider.GetTroop().Load;
				// marchLoadFloat accumulates across rows, so totalLoadSelected is the load of
				// everything queued so far.
				marchLoadFloat += (float)load * percentage * ((float)slider.TotalNrOfSoldiers);

				if (gpCache.MapResourceType != MapCacheResource.ResourceType.GoldKvK)
				{
					totalLoadSelected = Game.Instance.Bonuses.GetRealTroopLoad((int)marchLoadFloat, lordSelector.TakeLordInBattle);
				}
				else
				{
					totalLoadSelected = (int)Mathf.Floor(Game.Instance.Bonuses.GetRealTroopLoad((int)marchLoadFloat, lordSelector.TakeLordInBattle) / 1000f);
				}


				if (gpCache.ResourceQuantity < totalLoadSelected)
				{

					// The excess load is turned back into troops and removed from this row, and
					// the loop ends here. Example: 600 troops at 1.0 whose excess converts to 200
					// troops gives (600 - 200) / 600, about 0.667.
					int diff = totalLoadSelected - gpCache.ResourceQuantity;
					int diffTroops = gpCache.MapResourceType != MapCacheResource.ResourceType.GoldKvK ? Game.Instance.Bonuses.GetRealTroopFromLoad(diff, load, lordSelector.TakeLordInBattle) :
						Game.Instance.Bonuses.GetRealTroopFromLoad(diff, load / 1000f, lordSelector.TakeLordInBattle);

					percentage = (((float)slider.TotalNrOfSoldiers * percentage) - diffTroops) / (float)slider.TotalNrOfSoldiers;
					resourceFilled = true;
				}
			}

			slider.slider.value = percentage;
			if (resourceFilled){break;}
		}
		MetricsManagerHandler.Log_ActionKingdomView(new []{"Troop Selector", "Queue Max " + marchType.ToString()});
	}

	private bool isNull(object obj)
	{
		if (obj == null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Switches to the kingdom view and waits for the frame to finish before centering the grid on
	/// the user's position.
	/// </summary>
	IEnumerator ShowMarchOnMap(int currentNoOfMarches)
	{
		GameManager.Instance.uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().OpenKingdomView();
		yield return new WaitForEndOfFrame();
		KingdomGridHandler.Instance.CenterGridPosition(new Vector2(Game.Instance.User.X, Game.Instance.User.Y));
	}

	/// <summary>
	/// Destination for the current march: the caller's target for Reinforce, the rally owner's
	/// position for RallyJoin, otherwise the active tile's grid position. A preset slot returns the
	/// zero vector, which UpdateDisplay and the forest check then use.
	/// </summary>
	private Vector2 GetFinishCoordinates()
	{
		if (SlotIndex == 0)
		{
			switch (marchType)
			{
				case March.Type.Reinforce:
					return marchTargetCoordinates;
				case March.Type.RallyJoin:
				return Game.Instance.SelectedRally.Owner.Coordinates;
				default:
					return GameManager.Instance.activeKingdomTile.GetGridPosition();
			}
		}

		return new Vector2();
	}

	/// <summary>
	/// Starts a march only when a march slot is free and troops are selected; otherwise nothing
	/// happens. Monster attacks need 2000 stamina; gather and monster marches go straight on, while
	/// attacks, reinforcements and rallies first ask for confirmation if a peace shield with time
	/// left is active.
	/// </summary>
	public void BeginMarch()
	{
		GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.None;

		if (MarchManager.Instance.NrOfAvailableMarchesLeft > 0)
		{
			if (totalTroops > 0)
			{
				startCoordinates = new Vector2(Game.Instance.User.X, Game.Instance.User.Y);

				finishCoordinates = GetFinishCoordinates();

				JSONClass troopsJson = GetSelectedTroops();

				if (marchType == March.Type.AttackMonster && Game.Instance.HeroHandler.Stamina.Amount < 2000)
				{
					GameManager.Instance.StartCoroutine(ShowNotEnoughStaminaPopup());
					return;
				}

				if (marchType == March.Type.Gather || marchType == March.Type.AttackMonster)
				{
					BeginMarchHandler(finishCoordinates, troopsJson);
					return;
				}

				bool shieldActive = false;
				Booster shieldBooster = Game.Instance.ActiveBoosts.Find(x => x.IsPeaceShield());
				if (shieldBooster != null && shieldBooster.TimeLeft > 0)
				{
					shieldActive = true;
				}

				switch (marchType)
				{
					case March.Type.RallyStart:
					case March.Type.Attack:
					case March.Type.Reinforce:
					case March.Type.RallyJoin:
					{
						// A rally join travels to the rally owner's position, the same point
						// GetFinishCoordinates returns for it.
						Vector2 marchEndCoordinates = marchType == March.Type.RallyJoin ? Game.Instance.SelectedRally.Owner.Coordinates : finishCoordinates;
						if (shieldActive)
						{
							// Confirming the shield warning continues the march; declining only
							// closes the modal.
							GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() => { BeginMarchHandler(marchEndCoordinates, troopsJson); },
								GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal,
								I2.Loc.ScriptLocalization.ActiveShieldPopUp,
								I2.Loc.ScriptLocalization.Get("ActiveShieldPopUpDescription"));
							StartCoroutine(ShowModalWithConfirmation());
						}
						else
						{
							BeginMarchHandler(marchEndCoordinates, troopsJson);
						}
					}
						break;
					case March.Type.ReturningReinforce:
					case March.Type.ReturningAttackMonster:
						break;
				}
			}
			else
			{
				//No tropps selected
			}
		}
		else
		{
			//No available marches left
		}
	}

	/// <summary>
	/// Builds the troop payload keyed by tier number, then by troop type, holding only rows with a
	/// positive count, so tiers with nothing selected are left out. Tiers run from 1 to the highest
	/// tier among the rows. Example: 120 of tier 1 type 3 and none of tier 2 gives {"1":{"3":120}}.
	/// </summary>
	private JSONClass GetSelectedTroops()
	{
		JSONClass troopsJson = new JSONClass();

		int totalTiers = 0;
		listOfItems.ForEach(obj => { if ((int)obj.GetTroop().Tier > totalTiers) { totalTiers = (int)obj.GetTroop().Tier; } });

		for (int i = 1; i <= totalTiers; i++)
		{
			JSONClass tierJson = null;

			foreach (UISelectMarchTroopsItem obj in listOfItems)
			{
				if (obj.currentSliderValue > 0 && obj.GetTroop().Tier == i)
				{
					if (tierJson == null)
					{
						tierJson = new JSONClass();
					}
					tierJson.Add(obj.GetTroop().Type.ToString(), new JSONData(obj.currentSliderValue));

				}
			}

			if (tierJson != null)
			{
				troopsJson.Add(i.ToString(), tierJson);
			}
		}

		return troopsJson;
	}

	/// <summary>
	/// Returns a saved slot's name and locks the name input by disabling its collider; an empty
	/// slot gets the localized default with the slot number, the same text as the input's default.
	/// </summary>
	private string GetMarchPresetName()
	{
		foreach (KeyValuePair<int, JSONNode> entry in Game.Instance.MarchPresets)
		{
			if (entry.Key == SlotIndex)
			{
				JSONNode name = entry.Value.GetValue("name") as JSONNode;
				presetName.GetComponent<BoxCollider>().enabled = false;
				return (string) name;
			}
		}
		return I2.Loc.ScriptLocalization.MarchPreset + " " + SlotIndex;
	}
	/// <summary>
	/// Sends the preset through GameManager and mirrors it into MarchPresets in the shape
	/// GetTroopPresetValue and GetMarchPresetName read, so the slot shows as saved at once. The
	/// save button is enabled only for a slot with no entry, which keeps the Add from meeting an
	/// existing key. "hero" is written only when the lord goes.
	/// </summary>
	public void SaveMarchPreset()
	{
		UILordSelectorTroopsMenu lordSelector = lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>();
		JSONClass troopsJson = GetSelectedTroops();
		GameManager.Instance.SaveMarchPreset("march", presetName.value, SlotIndex, troopsJson, lordSelector.TakeLordInBattle);
		JSONClass modelJson = new JSONClass();
		modelJson.Add("type", "march");
		modelJson.Add("name", presetName.value);
		modelJson.Add("slot", SlotIndex);
		JSONClass presetJson = new JSONClass();
		presetJson.Add("troops", troopsJson);
		if (lordSelector.TakeLordInBattle)
		{
			presetJson.Add("hero", 1);
		}
		modelJson.Add("preset", presetJson);
		Game.Instance.MarchPresets.Add(SlotIndex, modelJson);
		UIWindow.GoBack();
	}

	/// <summary>
	/// Asks for confirmation, then resets the slot with the reset item, or shows an error when the
	/// player has none. The item is looked up when the dialog opens, not when it is confirmed.
	/// </summary>
	public void ResetMarchPreset()
	{
		ItemResetMarchPreset resetMarchItem = Game.Instance.Items.GetResetMarchPresetItem();

		GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
		{
			if (resetMarchItem == null)
			{
				GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.ResetMarchPresetItem,
					I2.Loc.ScriptLocalization.ActionNotCompleted,
					I2.Loc.ScriptLocalization.NoResetMarchPresetItem);
			}
			else
			{
				GameManager.Instance.ResetMarchPreset(resetMarchItem, SlotIndex);
			}
		}, () =>
		{
			GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
		}, I2.Loc.ScriptLocalization.March,
			I2.Loc.ScriptLocalization.ResetMarchPresetConfirmationDescription);
		UIModal.Instance.Show (GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0);
	}

	/// <summary>
	/// When the lord selector is shown, neither IsLordInBattle nor TakeLordInBattle is set, and
	/// this is not the wonder no-king case, the player is warned before marching without the lord.
	/// Both paths continue with the finishCoordinates field set in BeginMarch, which for a rally
	/// join already holds the rally owner's position.
	/// </summary>
	private void BeginMarchHandler(Vector2 coordFinished, JSONClass troopsJson)
	{
		UILordSelectorTroopsMenu lordSelector = lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>();
		if (showLordSelector && !lordSelector.IsLordInBattle && !lordSelector.TakeLordInBattle && !wonderReinforceNoKing)
		{
			StartCoroutine(ShowModalWithConfirmationCommander(lordSelector, troopsJson));
		}
		else
		{
			ContinueWithBeginMarch(finishCoordinates, troopsJson);
		}
	}

	/// <summary>
	/// Closes the window, plays the gather sound for reinforce and gather marches and the attack
	/// sound otherwise, then starts a rally with rallyTime or a march with the travel time from
	/// UpdateDisplay. The lord goes only when the selector was shown and taken.
	/// </summary>
	private void ContinueWithBeginMarch(Vector2 coordFinished, JSONClass troopsJson)
	{
		UIWindow.GoBack();
		UILordSelectorTroopsMenu lordSelector = lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>();
		if (marchType == March.Type.Reinforce || marchType == March.Type.Gather)
		{
			SoundManager.Instance.PlayGatherMarchSound();
		}
		else
		{
			SoundManager.Instance.PlayAttackMarchSound();
		}

		if(marchType == March.Type.RallyStart)
		{
			GameManager.Instance.StartRally(rallyTime, coordFinished, troopsJson, showLordSelector && lordSelector.TakeLordInBattle);
		}
		else
		{
			GameManager.Instance.StartMarch(coordFinished, marchType, marchDuration, troopsJson, showLordSelector && lordSelector.TakeLordInBattle);
		}
	}

	/// <summary>
	/// Shows the shared confirmation modal after the frame ends and fills it 0.1 seconds later.
	/// Confirming marches without the lord; declining calls OnLordSelectorClick, the same call
	/// QueueMax uses to add the lord, and closes the modal, leaving this window open to march
	/// again.
	/// </summary>
	IEnumerator ShowModalWithConfirmationCommander(UILordSelectorTroopsMenu lordSelector, JSONClass troopsJson)
	{
		yield return new WaitForEndOfFrame();
		UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0, true);
		yield return new WaitForSeconds(0.1f);
		GameManager.Instance.uiModals.generalModalWithConfirmation.CustomizeForNoCommander();
		GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
		{
			ContinueWithBeginMarch(finishCoordinates, troopsJson);
		}, () =>
		{
			lordSelector.OnLordSelectorClick();
			GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
		}, I2.Loc.ScriptLocalization.Warning, I2.Loc.ScriptLocalization.LordInfo + "\n\n" + I2.Loc.ScriptLocalization.MarchWithNoLord, true);
	}

	/// <summary>
	/// Shows, one frame later, the modal whose values BeginMarch set just before.
	/// </summary>
	IEnumerator ShowModalWithConfirmation()
	{
		yield return new WaitForEndOfFrame();
		UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0, true);
	}

	IEnumerator ShowNotEnoughStaminaPopup()
	{
		yield return new WaitForSeconds(0.2f);
		GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.Stamina, string.Empty, I2.Loc.ScriptLocalization.NotEnoughStamina);
	}

	/// <summary>
	/// Drops the item list and leaves preset mode, so a later normal opening starts with SlotIndex
	/// 0; rows are destroyed unless the game is shutting down.
	/// </summary>
	void OnDisable()
	{
		listOfItems = new List<UISelectMarchTroopsItem>();
		if (isPreset)
		{
			isPreset = false;
			SlotIndex = 0;
		}
		if(!GameManager.isShuttingDown)
			ClearView();
	}

	/// <summary>
	/// Removes every row from the grid; ListTroops builds fresh ones on the next opening.
	/// </summary>
	public void ClearView()
	{
		while(grid.transform.childCount > 0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}
	}
}
