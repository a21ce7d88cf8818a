/*
 * Fills a building details window for a city tile and keeps its action buttons in step with any
 * running upgrade. OnEnable calls ShowDetails for the active tile, which reads the Building, sets
 * the header, tip, icon and timer, and turns on one content panel chosen by building type. For
 * some resource buildings it also fills entries and turns each pair into a stat row.
 * CheckBuildingState then picks the speed-up, help or free speed-up button and runs again on every
 * timer tick. OnDisable unsubscribes, destroys the rows and clears entries.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
/// <summary>
/// UI Building details.
/// </summary>
public class UIBuildingDetails : MonoBehaviour
{
	public BuildingDetailsHeader header;
	public BuildingDetailsEntry entry;
	public BuildingDetailsTypes contentType;
	public GameObject defaultMoreInfoButton;
	public GameObject detailsHolder;
	public GameObject anchorObject;
	public GameObject contentHolder;
	public UILabel windowTitle;
	public UILabel windowTip;
	public GameObject timeDisplayHolder;
	public UIQueueTimer timerDisplay;

	/// <summary>
	/// Set from the tile's Building each time ShowDetails runs.
	/// </summary>
	[ReadOnly]
	public int selectedBuildingType;
	[ReadOnly]
	public int selectedBuildingLevel;
	[ReadOnly]
    public int initLevelBuilding;

	/// <summary>
	/// Label-to-value pairs for the stat rows, filled in ShowDetails and cleared in OnDisable.
	/// Dictionary.Add throws on a repeated key, so this must be empty when a resource building is
	/// shown.
	/// </summary>
	private Dictionary<string, long> entries = new Dictionary<string, long> ();

	private int currentTileId;
	/// <summary>
	/// Upgrade timer for the current tile, or null when IsBuildingOnTile finds none.
	/// CheckBuildingState, RequestHelp and UseFreeSpeedUp all read it, so ShowDetails has to run
	/// first.
	/// </summary>
	private UpgradeBuildingTimer buildingOnTile;

	public void ShowDetails (int? tileId = null)
	{
		header.upgradeButtonLabel.text = ScriptLocalization.Upgrade;

		// With no argument the window shows GameManager.activeTileId, which is how OnEnable calls
		// it.
		if (!tileId.HasValue)
			currentTileId = GameManager.activeTileId;
		else
			currentTileId = tileId.Value;

		buildingOnTile = Game.Instance.IsBuildingOnTile(currentTileId);

		Building building = GameManager.buildingTiles[currentTileId];


		bool isUrban = GameManager.cityTiles[currentTileId].CompareTag ("Urban");

		// Upgrade is disabled once the next level would pass the cap. For example, with a cap of
		// 20, level 19 can upgrade and level 20 cannot.
		if ((building.Level + 1) > Game.constructionMaxLevel)
			header.upgradeButton.isEnabled = false;
		else
			header.upgradeButton.isEnabled = true;


		selectedBuildingType = building.Type;
		selectedBuildingLevel = building.Level;
		header.buildingLevel.text = ScriptLocalization.Level + " "  + building.Level + "/" +  Game.constructionMaxLevel;
		windowTitle.text = building.Name;

		// Building type 11 hides the whole tip panel. The tip text is still set below.
		if (building.Type == 11)
			NGUITools.SetActive(windowTip.transform.parent.gameObject, false);
		else
			NGUITools.SetActive(windowTip.transform.parent.gameObject, true);

		windowTip.text = building.HelpTip;
		if(LocalizationManager.IsRight2Left)
		{    
			windowTip.text = LocalizationManager.ApplyRTLfix(windowTip.text,40,false) ;
		}

		// Urban tiles draw the icon from the urban atlas and others from the rural one. The sprite
		// name set below is the type's stringId plus a tier suffix that steps every five levels:
		// level 3 gives _1, 12 gives _3, exactly 20 gives _5, and 21 or more gives _6.
		if (isUrban)
			header.buildingIcon.atlas = TextureHandler.Instance.urbanBuildingsAtlas.Reference;
		else
			header.buildingIcon.atlas = TextureHandler.Instance.ruralBuildingsAtlas.Reference;
		
		EventDelegate.Add (header.useSpeedUpButton.onClick, timerDisplay.SetTimerForSpeedupWindow);
		EventDelegate.Add (header.requestHelpButton.onClick, RequestHelp);

		// The timer panel shows only while an upgrade on this tile still has time left.
		if (buildingOnTile != null && buildingOnTile.TimeLeft > 0)
        {
            NGUITools.SetActive(timeDisplayHolder.gameObject, true);
            timerDisplay.DisplayTimer(buildingOnTile);
        }
        else
        {
            NGUITools.SetActive(timeDisplayHolder.gameObject, false);
        }
		// Set icon
        if (selectedBuildingLevel < 5)
            header.buildingIcon.spriteName = BuildingsTypes.stringId[selectedBuildingType] + "_1";
        else if (selectedBuildingLevel >= 5  && selectedBuildingLevel < 10)
            header.buildingIcon.spriteName =  BuildingsTypes.stringId[selectedBuildingType] + "_2";
        else if (selectedBuildingLevel >= 10  && selectedBuildingLevel < 15)
            header.buildingIcon.spriteName =  BuildingsTypes.stringId[selectedBuildingType] + "_3";
        else if (selectedBuildingLevel >= 15  && selectedBuildingLevel < 20)
            header.buildingIcon.spriteName =  BuildingsTypes.stringId[selectedBuildingType] + "_4";
        else if (selectedBuildingLevel == 20)
            header.buildingIcon.spriteName =  BuildingsTypes.stringId[selectedBuildingType] + "_5";
        else if (selectedBuildingLevel >= 21)
            header.buildingIcon.spriteName =  BuildingsTypes.stringId[selectedBuildingType] + "_6";

        // All content panels and the more-info button are hidden first, so only the one picked by
        // the switch stays visible.
        NGUITools.SetActiveChildren(detailsHolder, false);
        NGUITools.SetActive(defaultMoreInfoButton, false);

		// Each listed type turns on its own panel on contentType, and every other type uses the
		// default panel.
		switch (selectedBuildingType)
		{

			case 4:
				NGUITools.SetActive(contentType.vault, true);
			break;

			case 10:
				NGUITools.SetActive(contentType.barracks, true);
			break;

			case 11:
				NGUITools.SetActive(contentType.university, true);
			break;

			case 12:
				NGUITools.SetActive(contentType.hospital, true);
			break;

			case 1:
				NGUITools.SetActive(contentType.castle, true);
			break;

			// Towers
			case 13:
				NGUITools.SetActive(contentType.watchtower, true);
			break;

			// Econ buildings
			case 14:
				NGUITools.SetActive(contentType.marketplace, true);					
				break;
			case 15:
				NGUITools.SetActive(contentType.goldMine, true);
				break;

			case 16:
				NGUITools.SetActive(contentType.embassy, true);
			break;

            case 17:
                NGUITools.SetActive(contentType.hallOfWar, true);
                break;

			default:
                NGUITools.SetActive(contentType._default, true);

			    // Types 2, 5, 6, 7, 8 and 9 get the more-info button. All of them except 2 also
			    // get stat rows.
			    if (selectedBuildingType == 5 ||
                    selectedBuildingType == 2 ||
			        selectedBuildingType == 6 ||
			        selectedBuildingType == 7 ||
			        selectedBuildingType == 8 ||
			        selectedBuildingType == 9)
			    {
			       NGUITools.SetActive(defaultMoreInfoButton, true);
			    }

			    if (selectedBuildingType == 5 || selectedBuildingType == 6 ||
			        selectedBuildingType == 7 || selectedBuildingType == 8 ||
			        selectedBuildingType == 9)
			    {

			        string resourceName = Game.Instance.getResource(building.ResourceType).Name;
                    string resourceCapacityLabel = string.Empty;

			      entries.Add(ScriptLocalization.HourlyIncome,(long)Game.Instance.Requirements.ConstructionRequirements.getBuildingIncome(building.Type, building.Level));

			        // The capacity label is picked by the resource's Name. A name outside the five
			        // checked leaves the label empty, and that row is still added.
			        if (resourceName == "Food")
                        resourceCapacityLabel = ScriptLocalization.CityFoodCapacity;
			        if (resourceName == "Iron")
                        resourceCapacityLabel = ScriptLocalization.CityOreCapacity;
			        if (resourceName == "Stone")
                        resourceCapacityLabel = ScriptLocalization.CityStoneCapacity;
			        if (resourceName == "Silver")
                        resourceCapacityLabel = ScriptLocalization.CitySilverCapacity;
					if (resourceName == "Wood")
						resourceCapacityLabel = ScriptLocalization.CityWoodCapacity;

			      entries.Add(resourceCapacityLabel,(long)Game.Instance.getResource(building.ResourceType).Capacity);  
			      entries.Add(ScriptLocalization.OverallHourlyIncome, (long) Game.Instance.getResource(building.ResourceType).OverallHourlyIncome); 
			     
			        // Only type 6 adds an upkeep row, stored negated so it is shown as a negative
			        // value.
			        if (selectedBuildingType == 6)
			            entries.Add(ScriptLocalization.TotalHourlyUpkeep, -(long) Game.Instance.getResource(building.ResourceType).Upkeep); 

			        // Each pair becomes one row under entry.grid through ShowBuildingStats.
			        foreach (KeyValuePair<string,long> entry in entries)
			            ShowBuildingStats(entry.Key,entry.Value);    
			    }

			    break;
		}
	}

	private void ShowBuildingStats(string label, long value)
	{
		// Instantiates entry.row under entry.grid and expects it to have children named Name and
		// Value that carry UILabels.
		GameObject go = NGUITools.AddChild(entry.grid, entry.row);
		UIWidget uiWidget = go.GetComponent<UIWidget> ();

		go.transform.Find ("Name").GetComponent<UILabel> ().text = label;
		// Positive values get the first color tag and zero or negative values the second, followed
		// by the number from Utils.FormatNumber.
		go.transform.Find ("Value").GetComponent<UILabel> ().text = (value > 0 ?  "[B5E121]" : "[D8004CFF]") + Utils.FormatNumber(value);

		// Left and right are anchored to anchorObject with a 15 inset on each side, so the row
		// matches its width.
		uiWidget.leftAnchor.target = anchorObject.transform;
		uiWidget.leftAnchor.absolute = 15;

		uiWidget.rightAnchor.target = anchorObject.transform;
		uiWidget.rightAnchor.absolute = -15;

		uiWidget.ResetAndUpdateAnchors();
	}

	private void CheckBuildingState()
    {
        if (buildingOnTile != null)
        {
            // The free speed-up allowance comes from the VIP level table when VIP is active, and
            // is 5 otherwise. It is multiplied by 60 before being compared with TimeLeft, so
            // without VIP the limit is 300.
            uint freeSpeedupMinutes = Game.Instance.VipState.IsActive ? Game.VIPLevels[Game.Instance.VipState.Level].FreeSpeedUp : 5u;

            // Exactly one of the three buttons is shown. Free speed-up appears when time left is
            // within the limit, for example 250 against 300. Otherwise request help appears if
            // none was asked for and the user is in an alliance, and failing both the paid
            // speed-up appears.
            if (buildingOnTile.TimeLeft <= freeSpeedupMinutes * 60)
            {
				NGUITools.SetActive(header.useSpeedUpButton.gameObject, false);
				NGUITools.SetActive(header.requestHelpButton.gameObject, false);
				NGUITools.SetActive(header.freeSpeedUpButton.gameObject, true);
            }
            else if(!buildingOnTile.isHelpRequested()
            && Game.Instance.User.IsInAlliance)
            {
               NGUITools.SetActive(header.requestHelpButton.gameObject, true);
               NGUITools.SetActive(header.freeSpeedUpButton.gameObject, false);
                NGUITools.SetActive(header.useSpeedUpButton.gameObject, false);
            }
            else
            {
				NGUITools.SetActive(header.useSpeedUpButton.gameObject, true);
				NGUITools.SetActive(header.requestHelpButton.gameObject, false);
                NGUITools.SetActive(header.freeSpeedUpButton.gameObject, false);
            }
        }
        else
        {
			// With no upgrade on the tile, all three buttons and the timer panel are hidden.
			NGUITools.SetActive(header.useSpeedUpButton.gameObject, false);
			NGUITools.SetActive(header.requestHelpButton.gameObject, false);
			NGUITools.SetActive(header.freeSpeedUpButton.gameObject, false);
            NGUITools.SetActive(timeDisplayHolder.gameObject, false);
        }
	}

	   private void RequestHelp()
    {
        if (buildingOnTile != null)
        {
            GameManager.Instance.RequestHelp(buildingOnTile);
        }
    }
  
	private void OnEnable()
	{
		// ShowDetails runs first because it sets buildingOnTile and currentTileId, which
		// CheckBuildingState and the demolish check below use.
		ShowDetails ();

        // QueueTick reruns CheckBuildingState on each timer tick, so the buttons switch once the
        // free threshold is reached.
        timerDisplay.QueueTick += OnQueueTick;
		// Repositions the stat rows that ShowDetails has just added.
		entry.grid.GetComponent<UIGrid>().Reposition();

		CheckBuildingState ();

        // Demolish is enabled only if a building exists on the active tile, its type may be
        // demolished, and the tile is not listed in currentlyBuildingTileId.
        Building buildingTemp = Game.Instance.GetBuilding(GameManager.activeTileId);

        if (buildingTemp != null)
        {
            int buildingTemptType = buildingTemp.Type;
            bool canDemolish = Game.Instance.Requirements.ConstructionRequirements.CanDemolish(buildingTemptType);

            if (canDemolish && !GameManager.currentlyBuildingTileId.Contains(currentTileId))
                header.demolishButton.isEnabled = true;
            else
                header.demolishButton.isEnabled = false;
        }
        else
            header.demolishButton.isEnabled = false;
	}
	

	private void OnDisable()
	{
        timerDisplay.QueueTick -= OnQueueTick;
		// During shutdown the rows and entries are left alone. Otherwise rows are destroyed from
		// the last child down, and entries is emptied so the next ShowDetails can add the same
		// labels again.
		if (!GameManager.isShuttingDown) {
			for (int i = entry.grid.transform.childCount - 1; i >= 0; i--) {
				Destroy (entry.grid.transform.GetChild (i).gameObject);
			}

			entries.Clear ();
		}
	}

	public void DemolishButton()
	{
		// Returns without opening the modal unless CheckIfEnoughGoldAvailable passes for 1 gold.
		if (!GameManager.Instance.CheckIfEnoughGoldAvailable(1))
			return;
		
		// The confirm action is InstantDemolish, and cancel closes the modal and logs a metrics
		// event.
		GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(GameManager.Instance.InstantDemolish,  
		                                                                     () =>
		                                                                                 {
		 GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
			MetricsManagerHandler.Log_ActionCityView("Demolish", "Instant Demolish Cancel button");
		} , ScriptLocalization.Demolish, ScriptLocalization.Get ("AreYouSureDemolishPopUp",true), false);
		UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0);
	}

	public void UseFreeSpeedUp()
	{
		// Passes buildingOnTile as it stands, which is null when no upgrade is running on the
		// tile.
		GameManager.Instance.UseFreeSpeedUp(buildingOnTile);
	}

    void OnQueueTick(QueueTimer upgradeTimer)
    {
        // Ignores the timer argument and re-evaluates the buttons for buildingOnTile.
        CheckBuildingState();
    }
}
