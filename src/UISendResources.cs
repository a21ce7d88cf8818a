/*
 * Builds the window for sending resources to an alliance member as a trade march. SetMarch stores
 * the target member before showing the window and computes the start and finish coordinates and
 * the march duration. OnEnable fills the tax, load and destination labels from that stored member.
 * Each resource selector reports changes to UpdateResources, which totals the sliders, subtracts
 * the marketplace tax and, when the net load is above capacity, trims the other selectors through
 * CheckOverflow and HandleOverflow. StartMarch packs the nonzero amounts into resourcesJson and
 * passes them, with the route, to GameManager.StartTradeMarch.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using I2.Loc;
using SimpleJson;

[Serializable]
public class ResourcesDisplay
{
    public UILabel stone;
    public UILabel wood;
    public UILabel food;
    public UILabel iron;
    public UILabel silver;
}

/// <summary>
/// Route and timing computed by SetMarch and read by StartMarch, plus the JSON of amounts that
/// StartMarch fills.
/// </summary>
[Serializable]
public class ResourceSendDetails
{
    public Vector2 startCoordinates;
    public Vector2 finishCoordinates;
    public float marchDuration;
    public JSONClass resourcesJson = new JSONClass();
}

public class UISendResources : MonoBehaviour {

    public ResourcesDisplay resourcesHeader;
    public List<UIResourceSelector> resourceSelectors;
    public ResourceSendDetails resourceSendDetails;
    public UILabel resourceLoad;
    public UILabel taxRate;
    public UILabel taxValue;
    public UILabel duration;
    public UIButton startMarchButton;
    public UILabel destinationInfo;
    public int totalResources;
    public int totalTax;                    
    public int totalResourcesTax {
        get {
            // Tax is a floored percentage of the gross amount: with a 10 percent tax and 1005
            // selected, floor(100.5) gives 100.
            int tax = Mathf.FloorToInt(Game.Instance.MarketplaceTax / 100f * totalResources);
            return tax;
        }
    }
    public int totalLoadSelected;
    private AllianceMember m_AllianceMember;

    public void OnEnable() {

        // A new JSON object on each enable keeps amounts from an earlier send from carrying over.
        resourceSendDetails.resourcesJson = new JSONClass();

        if(LocalizationManager.IsRight2Left)
        {
            // Right-to-left languages get the percentage before the label with the colon mirrored;
            // the bracket codes are NGUI color tags.
            taxRate.text = "[ff4e1a]" + Utils.FormatNumberDecimal(Game.Instance.MarketplaceTax, 1) + "%[-][fff4b8] :" + ScriptLocalization.TotalTax + "[-]";
        }else
        {
            taxRate.text = "[fff4b8]" + ScriptLocalization.TotalTax + ": [-][ff4e1a]" + Utils.FormatNumberDecimal(Game.Instance.MarketplaceTax, 1) + "%[-]";
        }
        resourceLoad.text = " 0 /" + Game.Instance.MarketplaceCapacity;
        startMarchButton.isEnabled = false;

		// Alliance rank 3 or higher also shows the member's kingdom and coordinates; lower ranks
		// see only the name.
		if(Game.Instance.User.AllianceRank >= 3)
        {
            if(LocalizationManager.IsRight2Left)
            {
                destinationInfo.text = "[fff4b8]" + m_AllianceMember.DisplayY + " :Y" + "  " + m_AllianceMember.DisplayX + " :X" + "  " + Game.Instance.Kingdoms.GetDisplayKingdomId(m_AllianceMember.RealK) + " :K" + "]" + "  " + m_AllianceMember.Name + " ][-]" + ":" + ScriptLocalization.SendingResourceTo ;
            }else
            {
                destinationInfo.text = ScriptLocalization.SendingResourceTo + ": [fff4b8]" + m_AllianceMember.Name + " " +
                    "[K: " + Game.Instance.Kingdoms.GetDisplayKingdomId(m_AllianceMember.RealK) + "  X: " + m_AllianceMember.DisplayX + "  Y: " + m_AllianceMember.DisplayY + "]" +
                    "[-]";
            }         
        }else{
            destinationInfo.text = ScriptLocalization.SendingResourceTo + ": [fff4b8]" + m_AllianceMember.Name;
        }
            
        // The resource header labels refresh about once a second while the window is enabled, and
        // OnDisable cancels the repeat.
        InvokeRepeating("UpdateResourcesDisplay", 0.001f, 1f);
    }

    public void OnDisable() {
        CancelInvoke("UpdateResourcesDisplay");
    }

    void UpdateResourcesDisplay() {
        
        // Resource ids as used here: 1 stone, 2 wood, 3 iron, 4 food, 5 silver.
        resourcesHeader.food.text = Game.Instance.getResource(4).LabelText;
        resourcesHeader.iron.text = Game.Instance.getResource(3).LabelText;
        resourcesHeader.silver.text = Game.Instance.getResource(5).LabelText;
        resourcesHeader.stone.text = Game.Instance.getResource(1).LabelText;
        resourcesHeader.wood.text = Game.Instance.getResource(2).LabelText;

    }



    /// <summary>
    /// Removes diff units from the given selectors as evenly as possible, changing the list as it
    /// goes. Each selector gives diff / count. One that holds less drops to 0 and passes its
    /// shortfall on, and the remainder of the division is passed on too. The rest is then handled
    /// recursively.
    /// </summary>
    void HandleOverflow(List<UIResourceSelector> activeResourceSelectors, int diff) {

        int newDiff = 0;

        // With no selectors left, nothing is trimmed and whatever overflow remains stays.
        if (activeResourceSelectors.Count == 0) {
            return;
        }
        int diffPerSlider = diff / activeResourceSelectors.Count;

        for (int i = 0; i < activeResourceSelectors.Count; i++) {

            var currentSlider = activeResourceSelectors[i];
            if ((currentSlider.currentSliderValue - diffPerSlider) < 0) {
                newDiff += (diffPerSlider - currentSlider.currentSliderValue);
                currentSlider.currentSliderValue = 0;
            }
            else {
                currentSlider.currentSliderValue -= diffPerSlider;
            }
        }

        // Example: diff 10 over 100, 2 and 50 takes 3 each. The 2 drops to 0 with a shortfall of
        // 1, and the remainder adds 1 more. The remaining 2 units then take 1 each from 97 and 47,
        // leaving 96, 0 and 46.
        newDiff += diff % activeResourceSelectors.Count;

        activeResourceSelectors.RemoveAll(x => x.currentSliderValue <= 0);

        // When fewer units remain than selectors, only the last newDiff selectors are kept, so
        // each gives exactly one unit in the next round; with newDiff 0 the list is emptied.
        if (activeResourceSelectors.Count > newDiff) {
            int removeCount = activeResourceSelectors.Count - newDiff;
            for (int i = 0; i < removeCount; i++) {
                activeResourceSelectors.RemoveAt(0);
            }
        }



        if (newDiff > 0) {
            HandleOverflow(activeResourceSelectors, newDiff);
        }
    }

    int GetTotalOverflow() {
        // Positive when the gross total of all selectors is above the gross amount the capacity
        // allows.
        return resourceSelectors.Sum(x => x.currentSliderValue) - GetMaxResources();
    }

    int GetMaxResources()
    {
       // Gross amount whose net after tax equals the capacity: capacity 9000 at a 10 percent tax
       // gives floor(9000 * 100 / 90) = 10000.
       return Convert.ToInt32(Math.Floor(Game.Instance.MarketplaceCapacity * 100f / (100f - Game.Instance.MarketplaceTax)));
   }

    public void CheckOverflow(UIResourceSelector slider) {
        // Both lists hold the other selectors that have resources. The capacity list is used up by
        // HandleOverflow, so the separate display list is what refreshes the trimmed inputs and
        // sliders.
        List<UIResourceSelector> resourceSlidersForDisplay = resourceSelectors.FindAll(x => x.resourceType != slider.resourceType && x.currentSliderValue > 0);
        List<UIResourceSelector> resourceSlidersForCapacity = resourceSelectors.FindAll(x => x.resourceType != slider.resourceType && x.currentSliderValue > 0);
        HandleOverflow(resourceSlidersForCapacity, GetTotalOverflow());
        foreach (var resourceSlider in resourceSlidersForDisplay) {
            resourceSlider.input.value = Utils.FormatNumber(resourceSlider.currentSliderValue);

            // The slider position is the trimmed amount over that selector's own maximum.
            resourceSlider.slider.value = (resourceSlider.currentSliderValue) / (float)resourceSlider.maxResources;
        }
    }

    void UpdateTotalLoad() {
        totalResources = 0;
        foreach (var resourceSelector in resourceSelectors) {
            totalResources += resourceSelector.currentSliderValue;
        }
        totalLoadSelected = totalResources - totalResourcesTax;
    }

    public void UpdateResources(UIResourceSelector slider) {

        UpdateTotalLoad();

        // Overflow is tested on the net load against capacity. The total is computed again
        // afterwards because trimming changed the selectors' values.
        if (totalLoadSelected > Game.Instance.MarketplaceCapacity) {
            CheckOverflow(slider);
        }
        UpdateTotalLoad();

        totalTax = totalResourcesTax;
        UpdateDisplay();

    }

    public void UpdateDisplay() {
        // Tax is shown as a negative amount; the start button is enabled only when some resource
        // is selected.
        taxValue.text = totalResourcesTax == 0 ? "0" : "-" + Utils.FormatNumber(totalResourcesTax);
        resourceLoad.text = Utils.FormatNumber(totalLoadSelected) + " / " + Utils.FormatNumber(Game.Instance.MarketplaceCapacity);

        if(totalResources == 0)
        {
            startMarchButton.isEnabled = false;
        }else
        {
            startMarchButton.isEnabled = true;
        }
    }

    public void SetMarch(AllianceMember allianceMember) {
		m_AllianceMember = allianceMember;
        UIWindow.Show(GameManager.Instance.uiWindows.sendResources);

        // The member's displayed coordinates in their kingdom are converted to grid coordinates,
        // while the start is the user's own X and Y.
        Vector2 finishCordinates = Game.Instance.Kingdoms.GetGridPositionFromRealKingdom(allianceMember.DisplayX, allianceMember.DisplayY, allianceMember.RealK);

        resourceSendDetails.startCoordinates = new Vector2(Game.Instance.User.X, Game.Instance.User.Y);
        resourceSendDetails.finishCoordinates = new Vector2(finishCordinates.x, finishCordinates.y);

        // Bonuses.GetMarchRealSpeed adjusts the trade march base speed, and the duration is a
        // preview computed from the two positions.
        float marchSpeed = Game.Instance.Bonuses.GetMarchRealSpeed(Game.Instance.TradeMarchBaseSpeed, true, March.Type.Trade);

        resourceSendDetails.marchDuration = March.GetMarchTotalTimePreview(
            resourceSendDetails.startCoordinates,
            resourceSendDetails.finishCoordinates,
            marchSpeed);

		duration.text = ScriptLocalization.TimeScouting + ": " + Utils.FormatTime(resourceSendDetails.marchDuration);
        // Set replaces any earlier handler, so repeated SetMarch calls keep one StartMarch
        // binding.
        EventDelegate.Set(startMarchButton.onClick, StartMarch);
    }

    public void StartMarch()
    {
        // A free march slot is required; otherwise only the max-capacity modal is shown.
        if (MarchManager.Instance.NrOfAvailableMarchesLeft > 0)
        {
            foreach (var resourceSelector in resourceSelectors)
            {
                if (resourceSelector.currentSliderValue != 0)
                {
                    // Keys are the numeric resource type as a string, and zero amounts are left
                    // out; the amounts sent are the gross slider values.
                    resourceSendDetails.resourcesJson.Add(((int)resourceSelector.resourceType).ToString(), new JSONData(resourceSelector.currentSliderValue));
                }
            }
            GameManager.Instance.StartTradeMarch(resourceSendDetails.finishCoordinates, resourceSendDetails.marchDuration, resourceSendDetails.resourcesJson);
            UIWindow.ShowClean(null);
        }
        else
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.MaxMarchCapacityReached, string.Empty, ScriptLocalization.Get("MaxMarchCapacityReachedDescription", true, 40));
    }
}
