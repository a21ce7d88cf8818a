/*
 * Hospital window that lists injured troops, lets the player choose how many of each to heal, and
 * totals the resource, time and gold cost of that choice. ResetView rebuilds one button per
 * injured tier and type and records each button with its troop in the static troopMenuEntries map.
 * UpdateTroop and QueueAll change the selected amounts on those buttons, and UpdateCosts then
 * re-sums the costs from the buttons and refreshes the header. Heal and InstantHeal turn the
 * selection into tier-to-type JSON for GameManager.StartHeal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;

public class UIHospital : MonoBehaviour 
{
	//Links
	public GameObject troopButtonPrefab;
	public GameObject healTroopsMenu;
	public UIGrid grid;
	public UIScrollView scrollView;
	public GameObject defaultMoreInformationButton;
	public UIProgressBar progressBarCapacity;
	public UILabel progressBarLabel;
	public UILabel selectedHealLabel;
	public UILabel foodCostLabel;
	public UILabel ironCostLabel;
	public UILabel silverCostLabel;
	public UILabel stoneCostLabel;
	public UILabel woodCostLabel;
	public GameObject noTroopsToHealContainer;
	public GameObject bottomButtons;
	public UIButton queueAllButton;
	public UIButton healButton;
	public UIButton instantHealButton;
	public UILabel healButtonTimeLabel;
	public UILabel instantHealButtonGoldCostLabel;
	public GameObject troopsAreHealingGameObject;

	// static
	public static Dictionary<GameObject, Troop> troopMenuEntries = new Dictionary<GameObject, Troop> ();
	/// <summary>
	/// Beds still free during QueueAll's allocation. Set to the full bed capacity on enable.
	/// </summary>
	[HideInInspector] public uint bedsLeftInHospital = 0;
	/// <summary>
	/// Sum of the selected amounts on all buttons, recomputed by UpdateCosts.
	/// </summary>
	[HideInInspector] public uint selectedNoTroops;

	//private
	private uint totalTroops;
	private uint foodCost;
	private uint ironCost;
	private uint silverCost;
	private uint stoneCost;
	private uint woodCost;
	private List<Troop> troopList;
	/// <summary>
	/// Seconds needed to heal the selection: each amount times its per-troop heal time, summed.
	/// </summary>
	private float healTime;
	private int goldCosts;
	/// <summary>
	/// Bed capacity read on enable. It caps QueueAll's allocation and the size of a heal request.
	/// </summary>
	private uint maxAllowedTroops;

	public void OnEnable()
	{
		// Closes the heal type menu so the window reopens on the list.
		if (healTroopsMenu.activeSelf)
			NGUITools.SetActive(healTroopsMenu, false);
		maxAllowedTroops = (uint)Game.Instance.BuildingCapacities.GetHospitalBeds();
		bedsLeftInHospital = maxAllowedTroops;
		ResetView ();
		// Subscribed after the first build so that later injured-troop updates rebuild the list
		// while enabled. OnDisable removes the subscription.
		GameManager.UpdateInjuredTroops += this.ResetView;
		grid.Reposition ();
		scrollView.ResetPosition ();
	}

	public void OnDisable()
	{
		ClearChildren ();
		GameManager.UpdateInjuredTroops -= this.ResetView;
		// Stops any pending UpdateHeader or UpdateQueueAll coroutine so it does not keep running
		// on a hidden window.
		this.StopAllCoroutines();
	}

	public void ClearChildren()
	{
		troopMenuEntries.Clear ();

		// Children are collected before any are destroyed, so the grid transform is not changed
		// while it is being enumerated.
		List<GameObject> childs = new List<GameObject> ();
		foreach (Transform child in grid.transform)
			childs.Add (child.gameObject);

		childs.ForEach (delegate(GameObject child){
			Destroy(child);
		});
	}

	/// <summary>
	/// Rebuilds from scratch. It zeroes every selection and cost total, recreates the buttons, then
	/// refreshes the header with current resource amounts.
	/// </summary>
	public void ResetView()
	{
		ClearChildren ();

		healButtonTimeLabel.text = Utils.FormatTime (0);
		instantHealButtonGoldCostLabel.text = "0";
		totalTroops = 0;
		selectedNoTroops = 0;
		healTime = 0;
		goldCosts = 0;
		foodCost = ironCost = silverCost = stoneCost = woodCost = 0;

		troopList = GameManager.Instance.troops;

		AddTroopsButtons ();

		// Resource order is food, wood, iron, stone, silver. UpdateInfoHeader reads the list by
		// index in this order.
		List<ulong> resourcesAvailable = new List<ulong> ();
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.FOOD).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.WOOD).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.IRON).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.STONE).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.SILVER).Amount);
		UpdateInfoHeader (resourcesAvailable);
		NGUITools.SetActive(defaultMoreInformationButton, true);

		// While a heal is running, the in-progress marker replaces the more-information button.
		if (GameManager.isHealingTroopsInProgress) 
		{
			grid.GetComponent<UIGrid> ().Reposition ();
			NGUITools.SetActive (troopsAreHealingGameObject, true);
			NGUITools.SetActive (defaultMoreInformationButton, false);
		} 
		else 
		{
			NGUITools.SetActive (troopsAreHealingGameObject, false);
		}

		// The empty-state panel appears only when nothing is injured and no heal is running.
		if (Game.Instance.UserInjuredTroops.Count <= 0) 
		{
			if(!GameManager.isHealingTroopsInProgress)
			{
				noTroopsToHealContainer.SetActive(true);
				NGUITools.SetActive(defaultMoreInformationButton, false);
			}
		} 
		else 
		{
			noTroopsToHealContainer.SetActive(false);
		}
	}

	/// <summary>
	/// Writes the selected and injured counts and the capacity bar. Each cost is coloured when its
	/// available amount is lower. Both heal buttons are enabled only when every cost is covered and
	/// at least one troop is selected.
	/// </summary>
	private void UpdateInfoHeader(List<ulong> resourcesAvailable)
	{
		selectedHealLabel.text = Utils.FormatNumber ((long)selectedNoTroops) + string.Empty;
		progressBarLabel.text = Utils.FormatNumber (totalTroops) + "/" + Utils.FormatNumber (Game.Instance.BuildingCapacities.GetHospitalBeds());
		// For example, 150 injured with 600 beds fills the bar to 0.25.
		progressBarCapacity.value = totalTroops / (float)Game.Instance.BuildingCapacities.GetHospitalBeds();

		string foodColor = "FFFFFF";
		string ironColor = "FFFFFF";
		string silverColor = "FFFFFF";
		string stoneColor = "FFFFFF";
		string woodColor = "FFFFFF";

		bool isHealPossible = true;

		if (resourcesAvailable[0] < foodCost) 
		{
			foodColor = "D8004C"+"FF"; //purple = red + 100 alpha
			isHealPossible = false;
		}
		
		if (resourcesAvailable[1] < woodCost) 
		{
			woodColor = "D8004C"+"FF"; //purple = red + 100 alpha
			isHealPossible = false;
		}
		
		if (resourcesAvailable[2] < ironCost) 
		{
			ironColor = "D8004C"+"FF"; //purple = red + 100 alpha
			isHealPossible = false;
		}
		
		if (resourcesAvailable[3] < stoneCost) 
		{
			stoneColor = "D8004C"+"FF"; //purple = red + 100 alpha
			isHealPossible = false;
		}
		
		if (resourcesAvailable[4] < silverCost) 
		{
			silverColor = "D8004C"+"FF"; //purple = red + 100 alpha
			isHealPossible = false;
		}

		// The bracketed hex prefix is an NGUI colour tag that tints the label text.
		foodCostLabel.text = "[" + foodColor + "]" + Utils.FormatNumberKilo (foodCost);
		ironCostLabel.text = "[" + ironColor + "]" + Utils.FormatNumberKilo (ironCost);
		silverCostLabel.text = "[" + silverColor + "]" + Utils.FormatNumberKilo (silverCost);
		stoneCostLabel.text = "[" + stoneColor + "]" + Utils.FormatNumberKilo (stoneCost);
		woodCostLabel.text = "[" + woodColor + "]" + Utils.FormatNumberKilo (woodCost);

		if (!isHealPossible || selectedNoTroops == 0) 
		{
			healButton.isEnabled = false;
			instantHealButton.isEnabled = false;
		}
		else
		{
			healButton.isEnabled = true;
			instantHealButton.isEnabled = true;
		}

		healButtonTimeLabel.text = Utils.FormatTime(healTime);
		instantHealButtonGoldCostLabel.text = goldCosts.ToString();
	}

	/// <summary>
	/// Adds a button for each troop whose tier and type has a non-zero injured count and wires its
	/// click to open the heal type menu. Each button's injured count is added to totalTroops.
	/// </summary>
	private void AddTroopsButtons()
	{
		totalTroops = 0;
		uint noTroopsInjured = 0;
		foreach (Troop troop in troopList) 
		{
			// Injured data is keyed first by the tier as a string, then by the type as a string. A
			// missing tier skips the troop.
			var tierJSON = Game.Instance.UserInjuredTroops [troop.Tier.ToString ()];
			if (tierJSON == null)
				continue;
			if (tierJSON.TryGetValue (troop.Type.ToString (), out var injured)) 
			{
				noTroopsInjured = ConvertJson.ToUInt32 (injured);
			} 
			else
				noTroopsInjured = 0;

			if (noTroopsInjured == 0)
				continue;

			GameObject newBtn = NGUITools.AddChild(grid.gameObject, troopButtonPrefab); 
			UIInjuredTroopButton btnProperties = newBtn.GetComponent<UIInjuredTroopButton>();
			btnProperties.Set(noTroopsInjured, 0, troop.Tier, troop.Type, troop.Name, "troop_tier_" + troop.Tier + "_" + troop.Type);
			newBtn.name = "Tier: " + troop.Tier + " Type: " + troop.Type;

			UIButton btnActive = newBtn.GetComponent<UIButton>();
			EventDelegate.Add(btnActive.onClick, GameManager.Instance.uiScripts.uiHealTroopsTypeMenu.ShowHealTroopTypeMenu);

			troopMenuEntries.Add(newBtn, troop);

			totalTroops += noTroopsInjured;

		}
		selectedHealLabel.text = Utils.FormatNumber (totalTroops);
		grid.GetComponent<UIGrid> ().Reposition ();
	}

	/// <summary>
	/// Sets the selected amount on the button matching tier and type, then recomputes every cost
	/// against current resources, without the queue-all follow-up.
	/// </summary>
	public void UpdateTroop(uint tier, uint type, uint selectedNoTroops)
	{
		List<GameObject> troopObjects = troopMenuEntries.Keys.ToList ();
		foreach(GameObject troopObject in troopObjects)
		{
			UIInjuredTroopButton troopProperties = troopObject.GetComponent<UIInjuredTroopButton>();

			if(troopProperties != null && troopProperties.Tier == tier && troopProperties.Type == type)
			{
				troopObject.GetComponent<UIInjuredTroopButton>().UpdateAmounts(selectedNoTroops);
			}
		}
		List<ulong> resourcesAvailable = new List<ulong> ();
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.FOOD).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.WOOD).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.IRON).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.STONE).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.SILVER).Amount);
		UpdateCosts (resourcesAvailable, false);
	}

	/// <summary>
	/// Re-sums each button's selected amount times its troop's per-unit heal time and resource
	/// costs. For example, 10 selected at 20 food and 30 seconds each add 200 food and 300 seconds.
	/// When anything is selected, it restarts a half-second coroutine: UpdateQueueAll if queueAll
	/// is set, otherwise UpdateHeader.
	/// </summary>
	private void UpdateCosts(List<ulong> resourcesAvailable, bool queueAll)
	{
		selectedNoTroops = 0;
		foodCost = ironCost = silverCost = stoneCost = woodCost = 0;
		healTime = 0;
		goldCosts = 0;

		foreach(KeyValuePair<GameObject, Troop> troopMenuEntry in troopMenuEntries)
		{
			UIInjuredTroopButton troopProperties = troopMenuEntry.Key.GetComponent<UIInjuredTroopButton>();
			selectedNoTroops += troopProperties.selectedAmount;
			healTime += troopProperties.selectedAmount * (float)troopMenuEntry.Value.TimeNeededToHeal;

			var resourceNeeded = troopMenuEntry.Value.ResourcesNeededToHeal;

			// Only resources present in the troop's cost data add to the totals.
			if (resourceNeeded.TryGetValue ("food", out var value))
			{
				uint foodCostPerTroop = ConvertJson.ToUInt32 (resourceNeeded ["food"]);
				foodCost += foodCostPerTroop * troopProperties.selectedAmount;
			} 			

			if (resourceNeeded.TryGetValue ("wood", out value))
			{
				uint woodCostPerTroop = ConvertJson.ToUInt32 (resourceNeeded ["wood"]);
				woodCost += woodCostPerTroop * troopProperties.selectedAmount;
			}

			if (resourceNeeded.TryGetValue ("iron", out value))
			{
				uint ironCostPerTroop = ConvertJson.ToUInt32 (resourceNeeded ["iron"]);
				ironCost += ironCostPerTroop * troopProperties.selectedAmount;
			}

			if (resourceNeeded.TryGetValue ("stone", out value))
			{
				uint stoneCostPerTroop = ConvertJson.ToUInt32 (resourceNeeded ["stone"]);
				stoneCost += stoneCostPerTroop * troopProperties.selectedAmount;
			}

			if (resourceNeeded.TryGetValue ("silver", out value))
			{
				uint silverCostPerTroop = ConvertJson.ToUInt32 (resourceNeeded ["silver"]);
				silverCost += silverCostPerTroop * troopProperties.selectedAmount;
			}
		}

		healTime = (int)healTime; //truncated to whole seconds

		// Gold comes from the whole-second time and is forced to 0 when that time is 0.
		goldCosts = Game.Instance.InstantBuildCosts.getGoldNeeded ((int)healTime);
		if (healTime == 0)
			goldCosts = 0;

		UpdateInfoHeader (resourcesAvailable);
		if (selectedNoTroops > 0 && queueAll) 
		{
			StopAllCoroutines();
			StartCoroutine(UpdateQueueAll(0.5f));
		}
		else if(selectedNoTroops > 0 && !queueAll)
		{
			StopAllCoroutines();
			StartCoroutine(UpdateHeader(0.5f));
		}
	}

	/// <summary>
	/// After the delay, reruns QueueAll unless the heal type menu is open, in which case it only
	/// refreshes the header.
	/// </summary>
	IEnumerator UpdateQueueAll(float secs)
	{
		yield return new WaitForSeconds(secs);
		if (!GameManager.Instance.uiScripts.uiHospital.healTroopsMenu.activeSelf)
			QueueAll ();
		else
			StartCoroutine (UpdateHeader (0.5f));
	}

	/// <summary>
	/// Recomputes costs with fresh resource amounts after the delay. Because the selection is
	/// non-zero, UpdateCosts schedules this coroutine again, so the header refreshes every half
	/// second until coroutines are stopped.
	/// </summary>
	IEnumerator UpdateHeader(float secs)
	{
		yield return new WaitForSeconds(secs);
		List<ulong> resourcesAvailable = new List<ulong> ();
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.FOOD).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.WOOD).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.IRON).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.STONE).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.SILVER).Amount);

		UpdateCosts (resourcesAvailable, false);
	}

	/// <summary>
	/// Returns per-troop costs in the order food, wood, iron, stone, silver, matching the resource
	/// lists, with 0 for any resource the troop does not need.
	/// </summary>
	private List<ulong> GetCostToHealPerTroop(Troop troop)
	{
		var resourcesNeeded = troop.ResourcesNeededToHeal;

		List<ulong> resourceCost = new List<ulong> ();

		ulong data = 0;

		if (resourcesNeeded.TryGetValue ("food", out var value)) {
			data = ConvertJson.To_UInt64 (resourcesNeeded ["food"]);
		}

		resourceCost.Add (data);

		data = 0;

		if (resourcesNeeded.TryGetValue ("wood", out value)) {
			data = ConvertJson.To_UInt64 (resourcesNeeded ["wood"]);
		}

		resourceCost.Add (data);

		data = 0;

		if (resourcesNeeded.TryGetValue ("iron", out value)) {
			data = ConvertJson.To_UInt64 (resourcesNeeded ["iron"]);
		}

		resourceCost.Add (data);

		data = 0;

		if (resourcesNeeded.TryGetValue ("stone", out value)) {
			data = ConvertJson.To_UInt64 (resourcesNeeded ["stone"]);
		}

		resourceCost.Add (data);

		data = 0;

		if (resourcesNeeded.TryGetValue ("silver", out value)) {
			data = ConvertJson.To_UInt64 (resourcesNeeded ["silver"]);
		}

		resourceCost.Add (data);

		return resourceCost;
	}
	
	/// <summary>
	/// Greedy allocation that first zeroes every selection. It then walks the buttons in map order,
	/// giving each type as many troops as the remaining resources and free beds allow. The cost of
	/// each allocation is subtracted from a working resource list.
	/// </summary>
	public void QueueAll()
	{
		List<ulong> resourcesAvailable = new List<ulong> ();
		uint troops = 0;

		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.FOOD).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.WOOD).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.IRON).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.STONE).Amount);
		resourcesAvailable.Add (Game.Instance.getResource (ResourcesTypes.SILVER).Amount);

		// The untouched copy goes to UpdateCosts, so the header compares costs with the real
		// amounts rather than with what is left after subtraction.
		List<ulong> resourcesCopy = new List<ulong>(resourcesAvailable);

		int i = 0;
		List<GameObject> troopButtons = troopMenuEntries.Keys.ToList ();
		List<Troop> troopDatas = troopMenuEntries.Values.ToList ();

		for (; i < troopMenuEntries.Count; i++) 
		{
			// Reset current number of selected troops to 0
			GameObject troopButton = troopButtons [i];
			UIInjuredTroopButton troopProperties = troopButton.GetComponent<UIInjuredTroopButton> ();
			troopProperties.UpdateAmounts (0);
		}

		i = 0;
		for (; i < troopMenuEntries.Count; i++) 
		{
			// Add as much of the current troop to the heal list as possible.
			GameObject troopButton = troopButtons [i];
			UIInjuredTroopButton troopProperties = troopButton.GetComponent<UIInjuredTroopButton> ();

			List<ulong> troopCost = GetCostToHealPerTroop (troopDatas [i]);

			uint totalNoTroops = troopProperties.totalAmount;
			// Starts as a large value so that resources with a zero price never limit the count.
			uint troopsPossible = 999999999;
			// Recomputed on each pass from the troops allocated so far.
			bedsLeftInHospital = maxAllowedTroops - troops;

			for (int j = 0; j < resourcesAvailable.Count; j++) 
			{
				ulong troopPrice = troopCost [j];

				if (troopPrice == 0) 
				{
					troopsPossible = (uint)Mathf.Min ((float)troopsPossible, (float)troopsPossible);
				} 
				else 
				{
					// Integer division: 1000 food at 30 per troop allows 33.
					ulong num = resourcesAvailable [j] / troopPrice;
					troopsPossible = (uint)System.Math.Min ((ulong)troopsPossible, num);
				}

			}

			//if troopsPossible < totalNoTroops, all of the deaths have either been given to te hospital or we queued all we could already
			if (troopsPossible >= totalNoTroops) 
			{
				// Every injured troop of this type is affordable, so all are taken unless fewer
				// beds remain, in which case the remaining beds are filled.
				if (totalNoTroops < bedsLeftInHospital) 
				{
					troopProperties.UpdateAmounts (totalNoTroops);
					troops += totalNoTroops;
					for (int j = 0; j < resourcesAvailable.Count; j++) 
					{
						resourcesAvailable [j] -= totalNoTroops * troopCost [j];
					}
				} 
				else 
				{
					troopProperties.UpdateAmounts (bedsLeftInHospital);
					troops += bedsLeftInHospital;
					for (int j = 0; j < resourcesAvailable.Count; j++) 
					{
						resourcesAvailable [j] -= bedsLeftInHospital * troopCost [j];
					}
				}
			} 
			else 
			{
				// Resources limit this type, so it takes what it can afford or what fits, and
				// allocation ends with this type.
				if (troopsPossible < bedsLeftInHospital) 
				{
					troopProperties.UpdateAmounts (troopsPossible);
					troops += troopsPossible;
				} 
				else 
				{
					troopProperties.UpdateAmounts (bedsLeftInHospital);
					troops += bedsLeftInHospital;
				}

				break;
			}

			// bedsLeftInHospital was computed before this pass's allocation, so this stops after a
			// pass that started with no free beds.
			if (bedsLeftInHospital == 0)
				break;
		}

		// Passing true makes UpdateCosts schedule UpdateQueueAll. The allocation is then redone
		// every half second while the type menu stays closed.
		UpdateCosts (resourcesCopy, true);
	}

	/// <summary>
	/// Requests a timed heal for the current selection when it is non-empty and within bed
	/// capacity, then closes the windows. Otherwise it shows a generic error notification.
	/// </summary>
	public void Heal()
	{
		uint nrOfTroops = 0;
		var healObject = GenerateJsonWithCurrentSelectedTroops (ref nrOfTroops);
		if (nrOfTroops > 0 && nrOfTroops <= maxAllowedTroops) 
		{
			GameManager.Instance.StartHeal (healObject, false);
			UIWindow.ShowClean (null, true);
		} 
		else 
			UINotification.Instance.Show (I2.Loc.ScriptLocalization.ActionNotCompleted, I2.Loc.ScriptLocalization.PleaseTryAgainLater, "error_icon");
	}

	/// <summary>
	/// Works like Heal, but first requires enough gold for goldCosts and asks StartHeal for an
	/// instant heal.
	/// </summary>
	public void InstantHeal()
	{
		if (!GameManager.Instance.CheckIfEnoughGoldAvailable (goldCosts))
			return;

		uint nrOfTroops = 0;
		var healObject = GenerateJsonWithCurrentSelectedTroops (ref nrOfTroops);
		if (nrOfTroops > 0 && nrOfTroops <= maxAllowedTroops) 
		{
			GameManager.Instance.StartHeal (healObject, true);
			UIWindow.ShowClean (null, true);
		} 
		else 
			UINotification.Instance.Show (I2.Loc.ScriptLocalization.ActionNotCompleted, I2.Loc.ScriptLocalization.PleaseTryAgainLater, "error_icon");
	}

	/// <summary>
	/// Builds {tier: {type: amount}} for tiers 1 up to the highest listed tier, leaving out tiers
	/// with nothing selected. For example, 5 selected of tier 1 type 2 give {"1":{"2":5}}.
	/// totalNrOfTroops is added to, not reset, so callers pass it in as 0.
	/// </summary>
	public SimpleJson.JSONClass GenerateJsonWithCurrentSelectedTroops(ref uint totalNrOfTroops)
	{
		List<Troop> troops = troopMenuEntries.Values.ToList ();
		List<GameObject> troopButtons = troopMenuEntries.Keys.ToList ();
		SimpleJson.JSONClass healObject = new SimpleJson.JSONClass ();

		uint maxKnownTier = 0;
		foreach (Troop t in troops) 
		{
			if (t.Tier > maxKnownTier)
				maxKnownTier = t.Tier;
		}

		for (int tier = 1; tier <= (int)maxKnownTier; tier++) 
		{
			SimpleJson.JSONClass type = null;
			foreach (GameObject troopButton in troopButtons) 
			{
				UIInjuredTroopButton troopProperties = troopButton.GetComponent<UIInjuredTroopButton> ();
				if (troopProperties.selectedAmount > 0 && troopProperties.Tier == tier) 
				{
					totalNrOfTroops += troopProperties.selectedAmount;
					if (type == null)
						type = new SimpleJson.JSONClass ();
					// Amounts are written as float JSON values.
					type.Add (troopProperties.Type.ToString (), (float)troopProperties.selectedAmount);
				}
			}
			if(type != null)
				healObject.Add (tier.ToString (), type);
		}
		Debug.Log ("final --- " + healObject.ToString ());
		return healObject;
	}
}
