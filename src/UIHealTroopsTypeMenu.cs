/**
 * @desc This script is for controlling the healing troops menu which pops-up when you tap on a troop type in the hospital.
 * 
 * ## HealTroopsDisplay Class
 * 
 * - UILabel name ==> placeholder for the troop name
 * - UILabel upkeep ==> placeholder for the troop upkeep
 * - UILabel type ==> placeholder for the troops type
 * - UISlider amountSlider ==> component for controlling the number of troops to heal
 * - UILabel foodResourceAmount, woodResourceAmount, ironResourceAmount, stoneResourceAmount, silverResourceAmount ==> placeholders for the resources needed for healing the troops
 * - UIInput amount ==> text input for specifying the number of troops that have to be healed
 * - UIButton queueHealButton ==> the button for starting the healing process
 *
 * ## UIHealTroopsTypeMenu Class
 *
 * ### Fields
 *
 * - HealTroopsDisplay troopsDisplay => class reference for the healing troops menu component
 * - Troop selectedTroop => the troop currently being healed
 *
 * ### Methods
 *
 * - ShowHealTroopTypeMenu() => method called when a troop type from the hospital is selected and the healing menu appears
 * - LessTroops() => decrement the troops to be healed by one
 * - MoreTroops() => increment the troops to be healed by one
 * - GetMaxTroopsResources() => calculate the maximum amount of troops that can be healed based on resources
 * - SetRequirements() => compute the number of troops to heal, the heal duration, upkeep and resources needed
 * - UpdateResources() => update the shown values of the resources for healing the troops
 * - CheckIfResourcesAreEnoughForTrain() => compares the resources needed with the resources that the player has
 * - QueueHeal() => add a new instance in the healing queue
 * - CheckSliderInput() => check if the value in the input field is a numeric one
 * - SetSliderInput() => update the slider value based on the input value
 * - ShowResourcesWindowForResource() => show the window for obtaining a resource
 *
 **/
using System;
using UnityEngine;
using I2.Loc;
using System.Linq;
using System.Collections;
using SimpleJson;
using System.Collections.Generic;

/// <summary>
/// Groups the menu's widget references into one serializable object so they can be set in the
/// inspector as a single field.
/// </summary>
[Serializable]
public class HealTroopsDisplay
{
    public UILabel name;
    public UILabel troopStrong;
    public UILabel troopWeak;
    public UILabel upkeep;
    public UILabel type;
    public UISprite troopIcon;
    public UISlider amountSlider;

    public GameObject resourceGrid;
    public UILabel foodResourceAmount;
    public UILabel woodResourceAmount;
    public UILabel ironResourceAmount;
    public UILabel stoneResourceAmount;
    public UILabel silverResourceAmount;

    public UILabel healDuration;
    public UIInput amount;
    public UIButton queueHealButton;
}

public class UIHealTroopsTypeMenu : MonoBehaviour {
    /// <summary>
    /// Resource ids passed to Game.Instance.getResource; they also identify the resource for the
    /// resources-items window.
    /// </summary>
    private const int STONE_RESOURCE = 1;
    private const int WOOD_RESOURCE = 2;
    private const int IRON_RESOURCE = 3;
    private const int FOOD_RESOURCE = 4;
    private const int SILVER_RESOURCE = 5;

    public HealTroopsDisplay troopsDisplay;
    
    private Troop selectedTroop;
    private uint foodRequired;
    private uint stoneRequired;
    private uint woodRequired;
    private uint ironRequired;
    private uint silverRequired;
    /// <summary>
    /// Number of troops the player currently chose to heal, derived from the slider in
    /// SetRequirements.
    /// </summary>
    private uint troopNumber;
    /// <summary>
    /// Upper bound the slider maps onto, set by SetRequirements; the slider steps and
    /// SetSliderInput divide by it, with a floor of 1 to avoid dividing by zero.
    /// </summary>
    private uint healableAmount;

    private UIDragScrollView dragObject;
    private UIInjuredTroopButton injuredTroops;

    public void ShowHealTroopTypeMenu() {
        // The pressed button identifies the troop type through UIHospital.troopMenuEntries; an
        // unknown button skips the fill and only toggles the menu.
        var go = UIButton.current.gameObject;

        if(UIHospital.troopMenuEntries.TryGetValue(go, out selectedTroop))
        {
            injuredTroops = go.GetComponent<UIInjuredTroopButton>();

            troopsDisplay.name.text = selectedTroop.Name;
            troopsDisplay.upkeep.text = ScriptLocalization.Upkeep + ": " + selectedTroop.Upkeep;
            troopsDisplay.type.text = ScriptLocalization.TroopsType + " " + selectedTroop.TypeName;
            // Initial duration covers every injured troop of this type, for example 12 troops at
            // 30 seconds each give 360 seconds.
            troopsDisplay.healDuration.text = Utils.FormatTime((int)((float)injuredTroops.totalAmount * (float)selectedTroop.TimeNeededToHeal));
            troopsDisplay.amount.value = Utils.FormatNumber(injuredTroops.totalAmount);

            // A value of 1 puts the slider at its full end, which SetRequirements maps to the
            // whole healable amount.
            troopsDisplay.amountSlider.value = 1f;

            troopsDisplay.troopIcon.spriteName = "troop_tier_" + selectedTroop.Tier + "_" + selectedTroop.Type;

            // Each label opens an NGUI colour tag, and the loops below append the matching troop
            // entries inside it.
            troopsDisplay.troopStrong.text = ScriptLocalization.TroopsStrongPoints + ": [" + Utils.ColorToHex(Color.green) + "]";
            troopsDisplay.troopWeak.text = ScriptLocalization.TroopsWeakPoints + ": [" + Utils.ColorToHex(Color.red) + "]";

            foreach(var troop in Game.Instance.TroopStrongAgainst[(int)selectedTroop.Type]) {
                troopsDisplay.troopStrong.text += troop;
            }

            foreach(var troop in Game.Instance.TroopWeakAgainst[(int)selectedTroop.Type]) {
                troopsDisplay.troopWeak.text += troop;
            }

            MetricsManagerHandler.Log_ActionCityView("Heal", "Tier " + selectedTroop.Tier + " Troops Window");

            JSONNode typeData = selectedTroop.ResourcesNeededToHeal;
            object dummy;

            // The costs are cleared first, so a troop whose heal data lacks a resource does not
            // inherit the previous troop's cost for it.
            foodRequired = woodRequired = ironRequired = stoneRequired = silverRequired = 0;

            // All resource rows are hidden, and each row is shown again only when its key is
            // present in the heal data.
            NGUITools.SetActiveChildren(troopsDisplay.resourceGrid, false);

            if(typeData.TryGetValue("food", out dummy)) {
                foodRequired = ConvertJson.ToUInt32(typeData["food"]);
                NGUITools.SetActive(troopsDisplay.foodResourceAmount.cachedTransform.parent.gameObject, true);
            }

            if(typeData.TryGetValue("wood", out dummy)) {
                woodRequired = ConvertJson.ToUInt32(typeData["wood"]);
                NGUITools.SetActive(troopsDisplay.woodResourceAmount.cachedTransform.parent.gameObject, true);
            }

            if(typeData.TryGetValue("iron", out dummy)) {
                ironRequired = ConvertJson.ToUInt32(typeData["iron"]);
                NGUITools.SetActive(troopsDisplay.ironResourceAmount.cachedTransform.parent.gameObject, true);
            }

            if(typeData.TryGetValue("stone", out dummy)) {
                stoneRequired = ConvertJson.ToUInt32(typeData["stone"]);
                NGUITools.SetActive(troopsDisplay.stoneResourceAmount.cachedTransform.parent.gameObject, true);
            }
            if(typeData.TryGetValue("silver", out dummy)) {
                silverRequired = ConvertJson.ToUInt32(typeData["silver"]);
                NGUITools.SetActive(troopsDisplay.silverResourceAmount.cachedTransform.parent.gameObject, true);
            }

            //  now we get the maximum number of troops of this type that you can train depending on resources
            GetMaxTroopsResources();
            SetRequirements();

            // The grid is repositioned after rows were switched on or off so the visible rows
            // close up.
            troopsDisplay.resourceGrid.GetComponent<UIGrid>().repositionNow = true;
            troopsDisplay.resourceGrid.GetComponent<UIGrid>().Reposition();
        }

        // The menu toggles instead of simply opening, so a second tap on the same kind of button
        // closes it again.
        NGUITools.SetActive(gameObject, !gameObject.activeSelf);
        troopsDisplay.resourceGrid.GetComponent<UIGrid>().repositionNow = true;
        troopsDisplay.resourceGrid.GetComponent<UIGrid>().Reposition();
    }

    public void LessTroops() {
        // One step equals one troop. With 40 healable troops the slider moves by 0.025.
        troopsDisplay.amountSlider.value -= 1.0f/(float)System.Math.Max(healableAmount, 1u);
    }

    public void MoreTroops() {
        troopsDisplay.amountSlider.value += 1.0f/(float)System.Math.Max(healableAmount, 1u);
    }

    /// <summary>
    /// Divides each stock by its per-troop cost, with a floor of one troop, for every resource this
    /// troop needs.
    /// </summary>
    public void GetMaxTroopsResources() {
        uint[] maxFromResource = new uint[5];
        uint foodAmount = 0;
        uint woodAmount = 0;
        uint ironAmount = 0;
        uint stoneAmount = 0;
        uint silverAmount = 0;

        if(foodRequired > 0) {
            foodAmount = (uint)(Game.Instance.getResource(FOOD_RESOURCE).Amount / foodRequired);
            foodAmount = (uint)Mathf.Max(foodAmount, 1);
            maxFromResource[0] = foodAmount;
        }

        if(woodRequired > 0) {
            woodAmount = (uint)(Game.Instance.getResource(WOOD_RESOURCE).Amount / woodRequired);
            woodAmount = (uint)Mathf.Max(woodAmount, 1);
            maxFromResource[1] = woodAmount;
        }

        if(ironRequired > 0) {
            ironAmount = (uint)(Game.Instance.getResource(IRON_RESOURCE).Amount / ironRequired);
            ironAmount = (uint)Mathf.Max(ironAmount, 1);
            maxFromResource[2] = ironAmount;
        }

        if(stoneRequired > 0) {
            stoneAmount = (uint)(Game.Instance.getResource(STONE_RESOURCE).Amount / stoneRequired);
            stoneAmount = (uint)Mathf.Max(stoneAmount, 1);
            maxFromResource[3] = stoneAmount;
        }

        if(silverRequired > 0) {
            silverAmount = (uint)(Game.Instance.getResource(SILVER_RESOURCE).Amount / silverRequired);
            silverAmount = (uint)Mathf.Max(silverAmount, 1);
            maxFromResource[4] = silverAmount;
        }
	}

    public void SetRequirements() {
        // troops number in hospital
        uint bedsLeft = (uint)Game.Instance.BuildingCapacities.GetHospitalBeds();   //  we get total number of beds
        // bedsLeftInHospital is kept by the hospital and rewritten by QueueHeal after each queued
        // heal.
        uint bedsInUse = GameManager.Instance.uiScripts.uiHospital.bedsLeftInHospital;
        uint restOfBeds = 0;

        // With no explicit selection the cap is the free beds, limited by the injured count. With
        // 100 total beds, 40 free and 150 injured, the cap is 40. With 30 injured, it is 30.
        if(injuredTroops.selectedAmount == 0) {
            if(injuredTroops.totalAmount > bedsLeft) {
                restOfBeds = System.Math.Min(bedsInUse, bedsLeft); //  is the minimum between the total number of beds and the number of unused beds
            }
            else {
                restOfBeds = System.Math.Min(injuredTroops.totalAmount, bedsInUse);
            }
        }
        else {
            restOfBeds = injuredTroops.selectedAmount;
        }

        healableAmount = restOfBeds;
        // During a slider change the slider position is scaled onto the cap, so 0.5 of 40 gives
        // 20. Called from elsewhere, with no current progress bar, the full cap is used.
        var sliderValue = UIProgressBar.current != null ? Mathf.Lerp(0, restOfBeds, UIProgressBar.current.value) : restOfBeds;
        // We get the number of troops you want to actually heal
        troopNumber = Convert.ToUInt32(sliderValue);

        troopsDisplay.healDuration.text = Utils.FormatTime((int)((float)troopNumber * (float)selectedTroop.TimeNeededToHeal));
        troopsDisplay.amount.value = Utils.FormatNumber(troopNumber);
        troopsDisplay.upkeep.text = ScriptLocalization.Upkeep + ": " + Utils.FormatNumber(troopNumber * selectedTroop.Upkeep);
        // Labels and colours are refreshed before the check so the button state matches the
        // numbers shown.
        UpdateResources();
        var resourcesAreEnough = CheckIfResourcesAreEnoughForTrain();
        // The heal button needs both enough of every resource and at least one troop.
        if(resourcesAreEnough && troopNumber > 0)
            troopsDisplay.queueHealButton.isEnabled = true;
        else
            troopsDisplay.queueHealButton.isEnabled = false;
    }

    /// <summary>
    /// Each label reads "cost/stock" for the chosen troop count. A resource this troop does not
    /// need shows 0 as its cost, and its row stays hidden.
    /// </summary>
    public void UpdateResources() {
        troopsDisplay.foodResourceAmount.text = Utils.FormatNumberKilo(foodRequired * troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(FOOD_RESOURCE).Amount);
        troopsDisplay.woodResourceAmount.text = Utils.FormatNumberKilo(woodRequired * troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(WOOD_RESOURCE).Amount);
        troopsDisplay.ironResourceAmount.text = Utils.FormatNumberKilo(ironRequired * troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(IRON_RESOURCE).Amount);
        troopsDisplay.stoneResourceAmount.text = Utils.FormatNumberKilo(stoneRequired * troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(STONE_RESOURCE).Amount);
        troopsDisplay.silverResourceAmount.text = Utils.FormatNumberKilo(silverRequired * troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(SILVER_RESOURCE).Amount);

        UpdateResourceLabelColors();
    }

    public void UpdateResourceLabelColors() {
        // The stock is widened to long before subtracting, so a cost above the stock gives a
        // negative leftover and a red label.
        long leftOverValue = (long)Game.Instance.getResource(FOOD_RESOURCE).Amount - (foodRequired * troopNumber);

        if(leftOverValue < 0) {
            troopsDisplay.foodResourceAmount.color = Color.red;
        }
        else {
            troopsDisplay.foodResourceAmount.color = Color.green;
        }

        leftOverValue = (long)Game.Instance.getResource(WOOD_RESOURCE).Amount - (woodRequired * troopNumber);

        if(leftOverValue < 0) {
            troopsDisplay.woodResourceAmount.color = Color.red;
        }
        else {
            troopsDisplay.woodResourceAmount.color = Color.green;
        }

        leftOverValue = (long)Game.Instance.getResource(IRON_RESOURCE).Amount - (ironRequired * troopNumber);

        if(leftOverValue < 0) {
            troopsDisplay.ironResourceAmount.color = Color.red;
        }
        else {
            troopsDisplay.ironResourceAmount.color = Color.green;
        }

        leftOverValue = (long)Game.Instance.getResource(STONE_RESOURCE).Amount - (stoneRequired * troopNumber);

        if(leftOverValue < 0) {
            troopsDisplay.stoneResourceAmount.color = Color.red;
        }
        else {
            troopsDisplay.stoneResourceAmount.color = Color.green;
        }

        leftOverValue = (long)Game.Instance.getResource(SILVER_RESOURCE).Amount - (silverRequired * troopNumber);

        if(leftOverValue < 0) {
            troopsDisplay.silverResourceAmount.color = Color.red;
        }
        else {
            troopsDisplay.silverResourceAmount.color = Color.green;
        }
    }

    /// <summary>
    /// Returns false at the first resource whose total cost exceeds the stock. A resource with zero
    /// cost always passes.
    /// </summary>
    public bool CheckIfResourcesAreEnoughForTrain() {
        if(foodRequired * troopNumber > Game.Instance.getResource(FOOD_RESOURCE).Amount) {
            return false;
        }

        if(woodRequired * troopNumber > Game.Instance.getResource(WOOD_RESOURCE).Amount) {
            return false;
        }

        if(ironRequired * troopNumber > Game.Instance.getResource(IRON_RESOURCE).Amount) {
            return false;
        }

        if(stoneRequired * troopNumber > Game.Instance.getResource(STONE_RESOURCE).Amount) {
            return false;
        }

        if(silverRequired * troopNumber > Game.Instance.getResource(SILVER_RESOURCE).Amount) {
            return false;
        }

        return true;
    }

    public void QueueHeal() {
        // The hospital receives the troop tier, type and count, and the free-bed count is then
        // recomputed from total beds minus the hospital's selectedNoTroops as read after that
        // call.
        GameManager.Instance.uiScripts.uiHospital.UpdateTroop(selectedTroop.Tier, selectedTroop.Type, troopNumber);
        GameManager.Instance.uiScripts.uiHospital.bedsLeftInHospital = (uint)Game.Instance.BuildingCapacities.GetHospitalBeds() - GameManager.Instance.uiScripts.uiHospital.selectedNoTroops;
        NGUITools.SetActive(gameObject, false);
    }

    void Awake() {
        // The scroll view in the building-details window is looked up once so OnEnable and
        // OnDisable can switch its dragging off and on.
        dragObject = GameManager.Instance.uiWindows.buildingDetails.GetComponentInChildren<UIDragScrollView>();
    }

    /// <summary>
    /// Resources can change while the menu is open, so labels and the heal button are re-evaluated
    /// every second until OnDisable stops this loop.
    /// </summary>
    IEnumerator Check() {
        while(true) {
            yield return new WaitForSeconds(1);
            yield return new WaitForEndOfFrame();

            UpdateResources();
            var resourcesAreEnough = CheckIfResourcesAreEnoughForTrain();
            if(resourcesAreEnough && troopNumber > 0)
                troopsDisplay.queueHealButton.isEnabled = true;
            else
                troopsDisplay.queueHealButton.isEnabled = false;
        }
    }

    /// <summary>
    /// Runs on each edit of the amount field. NGUI symbols are stripped first, empty text is left
    /// alone, and text that is zero or not a number becomes 1. A value above the injured total is
    /// clamped to that total, so with 25 injured an entry of 40 becomes 25.
    /// </summary>
    public void CheckSliderInput()
    {
        var value = UIInput.current.value;
        value = NGUIText.StripSymbols(value);

        if(!System.String.IsNullOrEmpty(value))
        {
            float checkAmount;
            if(System.Single.TryParse(value, out checkAmount))
            {
                if(checkAmount == 0)
                {
                    UIInput.current.value = "1";
                }
                else if(checkAmount > (float)injuredTroops.totalAmount)
                {
                    UIInput.current.value = injuredTroops.totalAmount.ToString();
                }
            }
            else
            {
                UIInput.current.value = "1";
            }
        }
    }

    public void SetSliderInput()
    {
        //Disable input value changed event
        EventDelegate.Remove(troopsDisplay.amount.onChange, CheckSliderInput);

        // The typed count becomes a slider fraction of the healable amount, rounded to six places.
        // With 20 typed and 40 healable the slider goes to 0.5, which SetRequirements turns back
        // into 20. Empty or zero text selects the full amount.
        if(!System.String.IsNullOrEmpty(troopsDisplay.amount.value) && System.Single.Parse(troopsDisplay.amount.value) != 0f)
            troopsDisplay.amountSlider.value = (float)System.Math.Round((System.Decimal)(System.Single.Parse(troopsDisplay.amount.value) / (float)System.Math.Max(healableAmount, 1u)), 6);
        else
            troopsDisplay.amountSlider.value = 1f;

        //Enable input value changed event
        EventDelegate.Add(troopsDisplay.amount.onChange, CheckSliderInput);
    }

    public void ShowTroopStats() {
        GameManager.Instance.uiModals.troopStats.SetTroop(selectedTroop);
        UIModal.Instance.Show(GameManager.Instance.uiModals.troopStats.gameObject, 0);
    }

    public void ShowResourcesWindowFood() {
	     // The shortfall passed on is the cost minus the stock when the stock is short, else 0.
	     // With 300 food and a cost of 500, 200 is passed.
	     long leftOverValue = (long)Game.Instance.getResource(FOOD_RESOURCE).Amount - (foodRequired * troopNumber);
        ShowResourcesWindowForResource(FOOD_RESOURCE, leftOverValue < 0 ? (uint)(-leftOverValue) : 0);
    }

    public void ShowResourcesWindowWood() {
        long leftOverValue = (long)Game.Instance.getResource(WOOD_RESOURCE).Amount - (woodRequired * troopNumber);
        ShowResourcesWindowForResource(WOOD_RESOURCE, leftOverValue < 0 ? (uint)(-leftOverValue) : 0);
    }

    public void ShowResourcesWindowIron() {
        long leftOverValue = (long)Game.Instance.getResource(IRON_RESOURCE).Amount - (ironRequired * troopNumber);
        ShowResourcesWindowForResource(IRON_RESOURCE, leftOverValue < 0 ? (uint)(-leftOverValue) : 0);
    }

    public void ShowResourcesWindowStone() {
        long leftOverValue = (long)Game.Instance.getResource(STONE_RESOURCE).Amount - (stoneRequired * troopNumber);
        ShowResourcesWindowForResource(STONE_RESOURCE, leftOverValue < 0 ? (uint)(-leftOverValue) : 0);
    }

    public void ShowResourcesWindowSilver() {
        long leftOverValue = (long)Game.Instance.getResource(SILVER_RESOURCE).Amount - (silverRequired * troopNumber);
        ShowResourcesWindowForResource(SILVER_RESOURCE, leftOverValue < 0? (uint)(-leftOverValue) : 0);
    }

    /// <summary>
    /// The target window's resource and quantity are set before it is shown, so it opens with them
    /// already in place.
    /// </summary>
    public void ShowResourcesWindowForResource(int resourceType, uint neededQuantity) {
        var resourceItemsQuantity = GameManager.Instance.uiWindows.resourcesItemsQuantity.gameObject.GetComponent<UIResourcesItemsAmount>();

        resourceItemsQuantity.selectedResource = resourceType;
        resourceItemsQuantity.selectedQuantity = neededQuantity;

        UIWindow.Show(GameManager.Instance.uiWindows.resourcesItemsQuantity, true);
    }

    void Start() {
        // The slider drives the requirements, every edit of the amount field is validated, and a
        // submitted amount moves the slider.
        EventDelegate.Add(troopsDisplay.amountSlider.onChange, SetRequirements);
        EventDelegate.Add(troopsDisplay.amount.onChange, CheckSliderInput);
        EventDelegate.Add(troopsDisplay.amount.onSubmit, SetSliderInput);
    }

    void OnEnable() {
        if(dragObject != null)
            dragObject.enabled = false;
        // The coroutine is started by name because StopCoroutine with a string in OnDisable only
        // stops coroutines started that way.
        StartCoroutine("Check");
    }

    void OnDisable() {
        if(dragObject != null)
            dragObject.enabled = true;
        StopCoroutine("Check");
    }
}
