/*
 * Builds and keeps refreshing an NGUI window that shows what the next level of a building or
 * research costs and grants, and routes its two header buttons to a normal start or a gold-paid
 * instant start. ShowConstructionRequirements or ShowResearchRequirements sets m_RequirementType,
 * the selected type and the target level, then calls GetRequirements. GetRequirements fills the
 * requirement and reward grids, works out goldCost and records in areRequirementsMet whether every
 * condition holds. OnEnable wires the header buttons for the current mode and runs Check once,
 * which enables or disables the buttons, rebuilds every row through UpdateInterface and
 * repositions the grids. OnDisable removes the handlers and rows, and unmet rows get click
 * handlers that open shortcut windows for the missing resource, building, research or busy
 * builder.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;


/// <summary>
/// A Show...Requirements call should come before the window is enabled: those calls clear the
/// header button handlers, and only OnEnable (or SetResearchButtons) adds them back, choosing the
/// handlers from m_RequirementType.
/// </summary>
public class UIBuildingRequirements : MonoBehaviour {

    public RequirementsItem requirements;
    public Rewards rewards;
    public BuildingRequirementsHeader header;
    public GameObject moreInformationButton;
    public GameObject anchorObject;
    /// <summary>
    /// Holds a building type id in construction mode and a research type id in research mode.
    /// UpdateInterface and the start actions read it back, so it must match the mode in
    /// m_RequirementType.
    /// </summary>
    public int selectedType;
    /// <summary>
    /// The level being shown, which is the next level rather than the owned one (current level + 1,
    /// or 1 for a new building).
    /// </summary>
    public int selectedTypeLevel;
    public UILabel windowTitle;
    public UILabel windowTip;
    public UIScrollView scrollView;
    /// <summary>
    /// Reset to true at the start of every GetRequirements pass and set to false by any unmet row.
    /// Check copies it into the enabled state of both header buttons.
    /// </summary>
    private bool areRequirementsMet = true;
    /// <summary>
    /// Serves as the period of the repeating Check loop and as the full length of the blink on
    /// unmet row icons (half up, half down).
    /// </summary>
    private float timeToRefresh = 2f;
    private string originalTimeText;
    private string realTimeText;
    /// <summary>
    /// Chooses the urban or rural atlas for the header icon. ShowConstructionRequirements sets it
    /// from the "Urban" tag of the tile or menu button.
    /// </summary>
    private bool isUrbanBuilding;
    /// <summary>
    /// Worked out in GetRequirements from the bonus-adjusted build time. Both the cost label and
    /// the instant start methods read it, so it is only current after a GetRequirements pass.
    /// </summary>
    private int goldCost;
	/// <summary>
	/// The first item in the item requirements goes to firstItem; every later item overwrites
	/// secondItem. The two open-window callbacks read these fields when clicked.
	/// </summary>
	private Item firstItem = null;
	private Item secondItem = null;
	/// <summary>
	/// Overwritten by each item row as it is read, so it holds the amount of the most recent item
	/// when a callback uses it.
	/// </summary>
	private uint itemAmountRequired = 0;
	private uint firstItemAmountRequired = 0;
	/// <summary>
	/// Selects construction or research handling throughout: time bonuses, header icon, extra rows,
	/// button handlers and the lookups into Requirements.
	/// </summary>
	private Requirements.RequirementType m_RequirementType;
    /// <summary>
    /// Set to the research id of an unmet research row just before that row's button is wired. The
    /// button copies the value at that moment.
    /// </summary>
    private ResearchTypes.Type m_ResearchType;
    /// <summary>
    /// Called by name through an EventDelegate built in AddButtonForNotEnoughResources. The
    /// resource type and quantity are stored on the window component before it is shown, so that
    /// window opens already focused on the shortfall.
    /// </summary>
    public void ShowResourcesWindowForNotEnoughResources(int resourceType, int neededQuantity)
    {
        UIResourcesItemsAmount resourcesItemsAmount = GameManager.Instance.uiWindows.resourcesItemsQuantity.gameObject.GetComponent<UIResourcesItemsAmount>();
        resourcesItemsAmount.selectedResource = resourceType;
        // Callers pass a positive shortfall, so the cast to uint keeps its value.
        resourcesItemsAmount.selectedQuantity = (uint)neededQuantity;
        UIWindow.Show(GameManager.Instance.uiWindows.resourcesItemsQuantity, true);
    }
    /// <summary>
    /// Makes a whole requirement row clickable: the collider catches clicks, UIButton fires onClick
    /// and UIDragScrollView lets drags on the row still scroll the list. Nothing is added if the
    /// row has no UIWidget.
    /// </summary>
    public void AddButtonForNotEnoughResources(GameObject go, int resourceType, int quantityNeeded)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            BoxCollider boxCollider = widget.gameObject.AddComponent<BoxCollider>();
            UIButton uiButton = widget.gameObject.AddComponent<UIButton>();
            widget.gameObject.AddComponent<UIDragScrollView>();

            // The 60 unit height matches the 60 per row that GetRequirements uses when sizing the
            // requirements panel.
            boxCollider.size = new Vector3(widget.width, 60f, 0);

            // An EventDelegate built from a method name looks up that method on this component and
            // exposes its parameters in declaration order. Index 0 is the resource type and index
            // 1 is the quantity.
            EventDelegate eventDelegate = new EventDelegate(this, "ShowResourcesWindowForNotEnoughResources");
            eventDelegate.parameters[0].value = resourceType;
            eventDelegate.parameters[1].value = quantityNeeded;
            // Set replaces whatever onClick held, so one row never fires two handlers.
            EventDelegate.Set(uiButton.onClick, eventDelegate);
        }
    }
    /// <summary>
    /// Same clickable-row setup as above, for the "building in progress" row. It has no parameters
    /// and opens the builder speed-up confirmation.
    /// </summary>
    public void AddButtonForBuildinginProgress(GameObject go)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            BoxCollider boxCollider = widget.gameObject.AddComponent<BoxCollider>();
            UIButton uiButton = widget.gameObject.AddComponent<UIButton>();
            widget.gameObject.AddComponent<UIDragScrollView>();

            boxCollider.size = new Vector3(widget.width, 60f, 0);

            EventDelegate eventDelegate = new EventDelegate(this, "ShowSpeedUpBuilding");
            EventDelegate.Set(uiButton.onClick, eventDelegate);
        }
    }
    /// <summary>
    /// Same clickable-row setup, for an unmet research row. It must be called right after
    /// m_ResearchType is set for that row.
    /// </summary>
    public void AddButtonForUnfulfilledResearch(GameObject go)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            BoxCollider boxCollider = widget.gameObject.AddComponent<BoxCollider>();
            UIButton uiButton = widget.gameObject.AddComponent<UIButton>();
            widget.gameObject.AddComponent<UIDragScrollView>();

            boxCollider.size = new Vector3(widget.width, 60f, 0);

            EventDelegate eventDelegate = new EventDelegate(this, "ShowUnfulfilledResearch");
            // The parameter is created from the current m_ResearchType value. Each row therefore
            // keeps the research it was built for, even after the loop moves on and changes the
            // field.
            eventDelegate.parameters[0] = new EventDelegate.Parameter(m_ResearchType);
            EventDelegate.Set(uiButton.onClick, eventDelegate);
        }
    }

    /// <summary>
    /// Closes every window, returns to the city view and asks GameManager to highlight buildings of
    /// the given type at the given level.
    /// </summary>
    public void HighlightOn(int buildingType, int maxLevel)
    {
        UIWindow.CloseAll();
        UIWindow.Show(GameManager.Instance.uiWindows.cityView, true);
        GameManager.Instance.HighlighBuilding(buildingType, maxLevel);        
    }

    /// <summary>
    /// Same return to the city view as HighlightOn, but asks GameManager to guide the player to
    /// upgrade that building type to the given level. Unmet building rows are wired to this.
    /// </summary>
    public void GuideOn(int buildingType, int maxLevel)
    {
        UIWindow.CloseAll();
        UIWindow.Show(GameManager.Instance.uiWindows.cityView, true);
        GameManager.Instance.GuideBuildingUpgrade(buildingType, maxLevel);
    }

    /// <summary>
    /// Despite its name, this wires the row to GuideOn. The building type and the required level
    /// are bound as its two parameters.
    /// </summary>
    public void AddButtonBuildingHighlight(GameObject go, int buildingType, int maxLevel)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            BoxCollider boxCollider = widget.gameObject.AddComponent<BoxCollider>();
            UIButton uiButton = widget.gameObject.AddComponent<UIButton>();
            widget.gameObject.AddComponent<UIDragScrollView>();

            boxCollider.size = new Vector3(widget.width, 60f, 0);

            EventDelegate eventDelegate = new EventDelegate(this, "GuideOn");
            eventDelegate.parameters[0].value = buildingType;
            eventDelegate.parameters[1].value = maxLevel;
            EventDelegate.Set(uiButton.onClick, eventDelegate);
        }
    }
    /// <summary>
    /// Clickable-row setup for the "research in progress" row. Clicking opens the research speed-up
    /// confirmation.
    /// </summary>
    public void AddButtonForResearchProgress(GameObject go)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            BoxCollider boxCollider = widget.gameObject.AddComponent<BoxCollider>();
            UIButton uiButton = widget.gameObject.AddComponent<UIButton>();
            widget.gameObject.AddComponent<UIDragScrollView>();
            boxCollider.size = new Vector3(widget.width, 60f, 0);
            EventDelegate eventDelegate = new EventDelegate(this, "ShowSpeedUpResearch");
            EventDelegate.Set(uiButton.onClick, eventDelegate);
        }
    }
    /// <summary>
    /// Maps a building level to the sprite tier suffix. Examples: 3 gives 1, 12 gives 3, 19 gives
    /// 4, 20 gives 5, 21 gives 6, and 22 or more gives 7. Zero or negative levels fall into tier 1.
    /// </summary>
    private int GetBuildingIconLevel(int realLevel)
    {
        if (realLevel < 5)
        {
            return 1;
        }
        else if (realLevel >= 5 && realLevel < 10)
        {
            return 2;
        }
        else if (realLevel >= 10 && realLevel < 15)
        {
            return 3;
        }
        else if (realLevel >= 15 && realLevel < 20)
        {
            return 4;
        }
        else if (realLevel == 20)
        {
            return 5;
        }
        else if (realLevel == 21)
        {
            return 6;
        }
        else
        {
            return 7;
        }
    }

    /// <summary>
    /// Unity cannot start a coroutine on an inactive GameObject, so the refresh is skipped while
    /// the window is hidden. OnEnable runs the same single Check pass when the window shows again.
    /// </summary>
    public void ForceRefresh()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        StartCoroutine(Check(true));
    }
	/// <summary>
	/// Opens the item window for firstItem, using the amount recorded for that item when its row
	/// was read.
	/// </summary>
	public void OpenGetFirstItemsWindow() {
		GameManager.Instance.uiScripts.uiShowItems.ShowSpecialItems (firstItemAmountRequired, firstItem);
	}
	
	public void OpenGetSecondItemsWindow() {
		GameManager.Instance.uiScripts.uiShowItems.ShowSpecialItems (itemAmountRequired, secondItem);
	}

    /// <summary>
    /// Turns the open window into the requirements view of the research that blocks the current
    /// one. The grids are emptied here and rebuilt by ShowNewResearch.
    /// </summary>
    private void ShowUnfulfilledResearch(ResearchTypes.Type _researchType)
    {
        Utils.ClearChildren(requirements.grid.transform);
        Utils.ClearChildren(rewards.grid.transform);

        StopCoroutine(Check(true));
        StartCoroutine(ShowNewResearch(_researchType));
    }

    private IEnumerator ShowNewResearch(ResearchTypes.Type _researchType)
    {
        // This short wait gives the cleared rows at least one frame to go before the new
        // research's rows are added and the grids repositioned.
        yield return new WaitForSeconds(0.1f);

        // ShowResearchRequirements clears both header button handlers. OnEnable will not run again
        // while the window stays open, so SetResearchButtons below has to add them back.
        ShowResearchRequirements(_researchType);
        requirements.grid.GetComponent<UIGrid>().Reposition();
        rewards.grid.GetComponent<UIGrid>().Reposition();

        yield return new WaitForEndOfFrame();
        
        SetResearchButtons();

        // A single Check pass sets the header buttons from the new areRequirementsMet and rebuilds
        // the rows for the new research.
        StartCoroutine(Check(true));
    }

    // Get Requirements
    public void GetRequirements(int selectedType, int selectedLevel)
	{
		// GetRequirements adds rows in a fixed order: busy-builder or busy-research row, required
		// researches, required buildings, items, resources, then rewards and bonuses. Every unmet
		// row turns red, blinks and sets areRequirementsMet to false. Callers must empty both
		// grids first, because rows are only ever appended here.
		string tempItemAmountRequired;
		string tempItemHas;
		string textToShow =  string.Empty;
        string itemBaseName;
        string itemSpriteName = string.Empty;
		// Clearing the item slots makes the first item of this pass take firstItem again instead
		// of reusing one from a previous pass.
		firstItem = secondItem = null;
		areRequirementsMet = true;
		this.selectedType = selectedType;
        selectedTypeLevel = selectedLevel;
        uint requiredResourceAmount;
        ulong neededResourceAmount;

        // buildTime is the base duration. The bonus-adjusted time shown as "real time" uses
        // construction bonuses or research bonuses by mode. The gold price is taken from the
        // adjusted time, so speed bonuses also lower the instant cost.
        int buildTime = Game.Instance.Requirements.getTimeNeeded(m_RequirementType, selectedType, selectedLevel);
        int instantBuildTime = 0;
        if (m_RequirementType == Requirements.RequirementType.Construction)
        {
            instantBuildTime = Game.Instance.Bonuses.GetConstructionRealTime(buildTime);
        }
        else
        {
            instantBuildTime = Game.Instance.Bonuses.GetResearchRealTime(buildTime);
        }

        goldCost = Game.Instance.InstantBuildCosts.getGoldNeeded(instantBuildTime);

        originalTimeText =  I2.Loc.ScriptLocalization.OriginalTime;
        realTimeText = I2.Loc.ScriptLocalization.RealTime;
        // The square-bracket codes are NGUI color tags, and [-] ends the last color. Each label is
        // a pale title line followed by the formatted time on a second line.
        header.originalTime.text = ("[FAFBAA]" + originalTimeText + "[-]\n[CDEB8B]" + Utils.FormatTime(buildTime));
        header.realTime.text = ("[FAFBAA]" + realTimeText + "[-]\n[CDEB8B]" + Utils.FormatTime(instantBuildTime));

        int buildingLevel;
        if (m_RequirementType == Requirements.RequirementType.Construction)
        {
            if (isUrbanBuilding)
            {
                header.buildingIcon.atlas = TextureHandler.Instance.urbanBuildingsAtlas.Reference;
            }
            else
            {
                header.buildingIcon.atlas = TextureHandler.Instance.ruralBuildingsAtlas.Reference;
            }

            // The header sprite is the building's id plus a tier suffix, following the same level
            // bands as GetBuildingIconLevel. Levels 21 and 22 both use the _6 sprite.
            if (selectedLevel < 5)
            {
                header.buildingIcon.spriteName = BuildingsTypes.stringId[selectedType] + "_1";
            }
            else if (selectedLevel >= 5 && selectedLevel < 10)
            {
                header.buildingIcon.spriteName = BuildingsTypes.stringId[selectedType] + "_2";
            }
            else if (selectedLevel >= 10 && selectedLevel < 15)
            {
                header.buildingIcon.spriteName = BuildingsTypes.stringId[selectedType] + "_3";
            }
            else if (selectedLevel >= 15 && selectedLevel < 20)
            {
                header.buildingIcon.spriteName = BuildingsTypes.stringId[selectedType] + "_4";
            }
            else if (selectedLevel == 20)
            {
                header.buildingIcon.spriteName = BuildingsTypes.stringId[selectedType] + "_5";
            }
            else if (selectedLevel == 21)
            {
                header.buildingIcon.spriteName = BuildingsTypes.stringId[selectedType] + "_6";
            }
            else if(selectedLevel == 22)
            {
                header.buildingIcon.spriteName = BuildingsTypes.stringId[selectedType] + "_6";
            }

            // Only the listed building types show the more-information button. All other
            // construction types and all research hide it.
            if (selectedType == BuildingsTypes.WALLS || selectedType == BuildingsTypes.STOREHOUSE || selectedType == BuildingsTypes.HOUSE || selectedType == BuildingsTypes.BARRACKS || selectedType == BuildingsTypes.HOSPITAL || selectedType == BuildingsTypes.WATCHTOWER || selectedType == BuildingsTypes.MARKETPLACE || selectedType == BuildingsTypes.EMBASSY || selectedType == BuildingsTypes.HALL_OF_WAR)
            {
                NGUITools.SetActive(moreInformationButton, true);
            }
            else
            {
                NGUITools.SetActive(moreInformationButton, false);
            }
            // The gold mine adds a Facebook row. It counts as met only when the
            // account is Facebook-authenticated; otherwise the row shows a connect button that
            // opens the Facebook modal and marks the requirements unmet.
            if (selectedType == BuildingsTypes.GOLD_MINE)
            {
                GameObject grid = NGUITools.AddChild(requirements.grid, requirements.fbRow);
                UIRequirementItem requirement = grid.GetComponent<UIRequirementItem>();

                if (AccountManager.IsFbAuthentificated)
                {
                    requirement.statusIcon.enabled = true;
                    requirement.statusIcon.spriteName = "mark_check";
                    NGUITools.SetActive(requirements.fbConnectButton, false);
                    requirements.fbLabel.text = "[FFFFAAFF]" + I2.Loc.ScriptLocalization.ConnectToFacebook;
                    areRequirementsMet = true;
                }
                else
                {
                    requirement.statusIcon.enabled = false;
                    NGUITools.SetActive(requirements.fbConnectButton, true);
                    requirements.fbConnectButton.GetComponent<UIModalButton>().view = GameManager.Instance.uiModals.facebookModal.gameObject;
                    requirements.fbLabel.text = "[D8004CFF]" + I2.Loc.ScriptLocalization.ConnectToFacebook;
                    areRequirementsMet = false;
                }

                requirement.label.text = "[FFFFAAFF]"+ I2.Loc.ScriptLocalization.ConnectToFacebook;

                // Every row is stretched between the anchor object's edges with a 45 unit inset on
                // each side. The same insets are used in AddRequirementRow and AddRewardRow.
                UIWidget widget = grid.GetComponent<UIWidget>();
                widget.leftAnchor.target = anchorObject.transform;
                widget.leftAnchor.absolute = 45;
                widget.rightAnchor.target = anchorObject.transform;
                widget.rightAnchor.absolute = -45;
                widget.ResetAndUpdateAnchors();
            }

            // With no free builder, a row shows the time left on the fastest running build. It
            // does not clear areRequirementsMet; StartBuild handles this case by opening the
            // speed-up confirmation instead.
            if (Game.Instance.GetFreeBuilder() == 0)
            {
                GameObject row = AddRequirementRow("construction_icon", "[D8004CFF]" + I2.Loc.ScriptLocalization.BuildingInProgress + " " + Utils.FormatTime(Game.Instance.GetFastestBuildTimer().TimeLeft), false, null, false, true);
                AddButtonForBuildinginProgress(row);
                UISprite icon = row.transform.Find("Icon").GetComponent<UISprite>();
                // The construction icon is drawn as a simple sprite at a fixed width of 78 rather
                // than the template's layout.
                icon.type = UIBasicSprite.Type.Simple;
                icon.width = 78;
                row.name = "00001";
            }
        }

        // Research mode uses the research atlas for the header and never shows the
        // more-information button.
        if (m_RequirementType == Requirements.RequirementType.Research)
        {
            header.buildingIcon.atlas = TextureHandler.Instance.researchAtlas.Reference;
            header.buildingIcon.spriteName = ResearchTypes.stringId[selectedType];
            NGUITools.SetActive(moreInformationButton, false);
            if (GameManager.isResearchInProgress)
            {
                // A running research blocks the start only when it is the same research type being
                // viewed. For any other type the row is shown, and StartResearch turns the click
                // into a speed-up offer.
                if (selectedType == Game.Instance.ResearchTimer.TypeId)
                {
                    areRequirementsMet = false;
                }
                GameObject row = AddRequirementRow("research_icon", "[D8004CFF]" + I2.Loc.ScriptLocalization.ResearchInProgress + " " + Utils.FormatTime(Game.Instance.ResearchTimer.TimeLeft), false, null, false, true);
                AddButtonForResearchProgress(row);
                UISprite icon = row.transform.Find("Icon").GetComponent<UISprite>();
                icon.type = UIBasicSprite.Type.Simple;
                icon.width = 78;
                row.name = "00001";
            }
            // Research Types
            IEnumerator<KeyValuePair<string, JSONNode>> nodes2 = Game.Instance.Requirements.ResearchRequirements.getResearchesNeeded(selectedType, selectedLevel);

            if (nodes2 != null)
            {
                while (nodes2.MoveNext())
                {
                    buildingLevel = ConvertJson.ToInt32(nodes2.Current.Key);
                    textToShow = ResearchTypes.names[ConvertJson.ToInt32(nodes2.Current.Key)];
                    itemBaseName = ResearchTypes.stringId[ConvertJson.ToInt32(nodes2.Current.Key)] ;

                    bool resourceOK = true;

                    bool showButton = false;

                    // Example: if level 3 is required and the owned level is 2, the row turns red
                    // and blinks, and clicking it switches the window to that research.
                    if (Game.Instance.Researches[buildingLevel].CurrentLevel < ConvertJson.ToByte(nodes2.Current.Value))
                    {
                        showButton = true;
                        m_ResearchType = (ResearchTypes.Type) buildingLevel;
                        textToShow = "[D8004CFF]" + textToShow + " " + I2.Loc.ScriptLocalization.Level + " " + (string)nodes2.Current.Value + "[-]";
                        resourceOK = false;
                        areRequirementsMet = false;
                    }
                    else
                    {
                        resourceOK = true;
                        textToShow = "[FFFFAAFF]" + textToShow + " " + I2.Loc.ScriptLocalization.Level + " " + (string)nodes2.Current.Value + "[-]";
                    }
                    GameObject row = AddRequirementRow(itemBaseName, textToShow, resourceOK, TextureHandler.Instance.researchAtlas.Reference);
                    row.name = "0002";
                    if (showButton)
                    {
                        AddButtonForUnfulfilledResearch(row);
                    }
                }
            }
        }
		// Building Types
		IEnumerator<KeyValuePair<string, JSONNode>> nodes1 = Game.Instance.Requirements.getBuildingsNeeded(m_RequirementType, selectedType, selectedLevel);

		// Runs in both modes. Keys are required building type ids and values are required levels.
		// The icon atlas is chosen per required building from whether its id is urban.
		if (nodes1 != null) {
			UIAtlas atlasToUse = null;
			while (nodes1.MoveNext ()) {
				buildingLevel = ConvertJson.ToInt32(nodes1.Current.Key);
                bool isUrbanBuilding = BuildingsTypes.IsUrban(BuildingsTypes.stringId[ConvertJson.ToInt32(nodes1.Current.Key)]);
                if (isUrbanBuilding)
                {
                    atlasToUse = TextureHandler.Instance.urbanBuildingsAtlas.Reference;
                }
                else
                {
                    atlasToUse = TextureHandler.Instance.ruralBuildingsAtlas.Reference;
                }
                textToShow = BuildingsTypes.names[ConvertJson.ToInt32(nodes1.Current.Key)];
                itemBaseName = BuildingsTypes.stringId[ConvertJson.ToInt32(nodes1.Current.Key)].ToLower();
                // The icon tier comes from the level required of this building.
                itemSpriteName = itemBaseName + "_" + GetBuildingIconLevel(ConvertJson.ToInt32(nodes1.Current.Value));

				bool resourceOK = true;
				// A building type missing from m_BuildingsMaxLevel counts as unmet. Example: if
				// level 5 is required and the highest owned level is 4, the row is red and
				// clicking guides the player to upgrade that building to 5.
				if (!Game.Instance.m_BuildingsMaxLevel.ContainsKey(buildingLevel) || ConvertJson.ToInt32(nodes1.Current.Value) > Game.Instance.m_BuildingsMaxLevel[buildingLevel])
                {
                    textToShow = "[D8004CFF]" + textToShow + " " + I2.Loc.ScriptLocalization.Level + " " + (string)nodes1.Current.Value + "[-]";
					resourceOK = false;
                    areRequirementsMet = false;
				}
				else 
                {
					resourceOK = true;
                    textToShow = "[FFFFAAFF]"+textToShow+ " " + I2.Loc.ScriptLocalization.Level + " " + (string)nodes1.Current.Value + "[-]";
                }
				GameObject row = AddRequirementRow(itemSpriteName, textToShow, resourceOK, atlasToUse);
                row.name = "0003";
                if (!resourceOK)
                {
                    AddButtonBuildingHighlight(row, buildingLevel, ConvertJson.ToInt32(nodes1.Current.Value));
                }
			}

		}

		// Item Types
		JSONArray nodes = Game.Instance.Requirements.GetItemsNeeded (m_RequirementType, selectedType, selectedLevel);
		// Each array entry is an object with "id" and "amount". The owned count comes from
		// GetItemsNoOwned for that id.
		if (nodes != null) {
			foreach (JSONNode node in nodes) {
				string itemId  = ConvertJson.ToString (node.GetValue ("id"));
				itemAmountRequired = ConvertJson.ToUInt32 (node.GetValue ("amount"));				
				int itemAmountHasNoOwned = Game.Instance.Items.GetItemsNoOwned (itemId);

				Item currentItem = Game.Instance.Items.GetItem (itemId);

                textToShow =  currentItem.GetTitle ();
				tempItemAmountRequired = Utils.FormatNumber ((long)itemAmountRequired);
				tempItemHas = Utils.FormatNumber ((long)itemAmountHasNoOwned);

                itemSpriteName = currentItem.GetIconSpriteName ();

				bool resourceOK = true;
			    bool showCheckIcon = true;
			    bool showActionButton = false;

			    // Only for Special treatment for Items that open windows for adding them to the bag.
			    EventDelegate.Callback buttonCallback = null;
			    // The first item gets the first-item callback; every later item overwrites
			    // secondItem and gets the second-item callback.
			    if (firstItem == null) {
			        firstItem = currentItem;
			        firstItemAmountRequired = itemAmountRequired;
			        buttonCallback = OpenGetFirstItemsWindow;
			    } else {
			        secondItem = currentItem;
			        buttonCallback = OpenGetSecondItemsWindow;
                }

				// Example: holding 2 of 5 needed gives a red "2 / 5" label, hides the check icon
				// and shows the action button that opens the item window.
				if (itemAmountHasNoOwned < itemAmountRequired)
                {
				    showCheckIcon = false;
				    showActionButton = true;
					textToShow = "[D8004CFF]"+textToShow +"  " + tempItemHas +" / "+tempItemAmountRequired+ "[-]";
					resourceOK = false;
                    areRequirementsMet = false;
				}
				else 
                {
				    showCheckIcon = true;
				    showActionButton = false;
                    resourceOK = true;
                    textToShow = "[FFFFAAFF]"+textToShow +"  " + tempItemHas +" / "+tempItemAmountRequired+ "[-]";
				}
				// The hideActionButton argument is passed straight to SetActive, so true shows the
				// button. Here it is true only for unmet items.
				GameObject row = AddRequirementRow (itemSpriteName, textToShow, resourceOK, TextureHandler.Instance.gameAtlas.Reference, showActionButton, showCheckIcon, buttonCallback);
                row.name = "0002";
			}
		}

        // Resources Types
		IEnumerator<KeyValuePair<string, JSONNode>> nodes0 = Game.Instance.Requirements.getResourcesNeeded(m_RequirementType, selectedType, selectedLevel);

        // Keys are resource type ids and values are required amounts. neededResourceAmount
        // actually holds the amount the player owns.
        if (nodes0 != null)
        {
            while (nodes0.MoveNext())
            {
                requiredResourceAmount = ConvertJson.ToUInt32(nodes0.Current.Value);
                neededResourceAmount = Game.Instance.getResource(ConvertJson.ToInt32(nodes0.Current.Key)).Amount;

                bool resourceOK = true;
                // The icon sprite name comes from the map gather type for the resource,
                // lower-cased, with a "_s" suffix.
                itemSpriteName = ResourcesTypes.GetMapGatherResourceType(ConvertJson.ToInt32(nodes0.Current.Key )).ToString().ToLower() + "_s";

				// When short, only the owned part is colored red and the color then switches back
				// for " / required". Example: owning 3200 of 5000 shows a red 3200 next to 5000.
				if (neededResourceAmount < requiredResourceAmount)
                {
					tempItemHas = "[D8004CFF]"+Utils.FormatNumber((long)neededResourceAmount) + "[-][FFFFAAFF]";
					resourceOK = false;
                    areRequirementsMet = false;
				}
				else 
                {
					resourceOK = true;
					tempItemHas = "[FFFFAAFF]"+Utils.FormatNumber((long)neededResourceAmount);
				}
				tempItemAmountRequired = Utils.FormatNumber ((long)requiredResourceAmount);
				GameObject row = AddRequirementRow(itemSpriteName, tempItemHas +" / "+tempItemAmountRequired, resourceOK, TextureHandler.Instance.gameAtlas.Reference);
                row.name = "0004";
                if (!resourceOK)
                {
                    // The shortfall is computed only when owned < required, so the unsigned
                    // subtraction stays positive. Example: 5000 - 3200 passes 1800 to the
                    // resources window.
                    AddButtonForNotEnoughResources(row, ConvertJson.ToInt32(nodes0.Current.Key), (int)(requiredResourceAmount-neededResourceAmount) );
                }
            }
        }

        // After adding all the requirement rows, adjust the height of the grid
        int totalHeight = (requirements.grid.transform.childCount * 60) + 100;
        // The panel behind the requirements grid is sized to 60 per row plus 100. Example: 6 rows
        // give 460. Its anchors are then reset so the new height takes effect.
        UIWidget requirementsWidget = requirements.grid.transform.parent.GetComponent<UIWidget>();
        requirementsWidget.height = totalHeight;
        requirementsWidget.leftAnchor.absolute = 0;
        requirementsWidget.rightAnchor.absolute = 0;
        requirementsWidget.ResetAndUpdateAnchors();

		// we get the rewards, as xp and power.
		IEnumerator<KeyValuePair<string, JSONNode>> nodes4 = Game.Instance.Requirements.getRewards(m_RequirementType, selectedType, selectedLevel);

		// Reward keys pick the icon and label. Unknown keys fall through to a generic row with the
		// key turned into a readable title.
		if (nodes4 != null) {
			while (nodes4.MoveNext()) {
				switch (nodes4.Current.Key) {
				case "resources":
					string itemAtlas = string.Empty;
					JSONNode reward = nodes4.Current.Value;
					// Resource capacity rewards are looked up under the string keys "1" to "5".
					// Each key that is present adds one "increased capacity" row.
					for (int i = 1; i < 6; i++) {
						object item;
						if (reward.TryGetValue (i.ToString (), out item)) {

							itemAtlas = ResourcesTypes.stringId [ConvertJson.ToInt32 (i)].ToLower () + "_s";
							textToShow = Utils.FormatNumber ((long)ConvertJson.ToInt32 (item));

							AddRewardRow (itemAtlas, I2.Loc.ScriptLocalization.IncreasedCapacity + ": " + textToShow);
						}
					}
                    break;
				case "power":
					textToShow = I2.Loc.ScriptLocalization.Power + ": " + ConvertJson.ToString (Utils.FormatNumber ((long)ConvertJson.ToInt32 (nodes4.Current.Value)));
					AddRewardRow ("power_s", textToShow, TextureHandler.Instance.gameAtlas.Reference);
					break;
				case "xp":
				    // If a lord-XP booster is active, its percent is added using whole-number
				    // math. Example: 200 XP with a 25 bonus shows 200 + 200*25/100 = 250; 201
				    // shows 251 because the fraction is dropped.
				    Booster booster = Game.Instance.ActiveBoosts.Find(x => x.BoosterName == ItemsHandler.AvailableBoosts["moreLordXp"]);
				    long xpResources = ConvertJson.ToInt32 (nodes4.Current.Value);
				    if (booster != null) {
				        xpResources = xpResources + (xpResources * booster.BonusValue) / 100;
				    }
				    textToShow = ConvertJson.ToString (Utils.FormatNumber ((long)xpResources));
				    AddRewardRow ("xp_s", I2.Loc.ScriptLocalization.XPResource + ": " + textToShow, TextureHandler.Instance.gameAtlas.Reference);
					break;
				case "collectionLimit":
					// The label is built from the key name itself, and the value is prefixed with
					// "+".
					textToShow = Utils.FormatCamelCaseStrings (nodes4.Current.Key, true) + ": +" + ConvertJson.ToString (Utils.FormatNumber ((long)ConvertJson.ToInt32 (nodes4.Current.Value)));
					AddRewardRow ("gold_s", textToShow, TextureHandler.Instance.gameAtlas.Reference);
					break;
				case "allianceHelp":
					// The raw string value is shown without number formatting.
					textToShow = I2.Loc.ScriptLocalization.HelpAllTitleWindow + ": " + ConvertJson.ToString (nodes4.Current.Value.Value);
					AddRewardRow ("alliance help all", textToShow, TextureHandler.Instance.gameAtlas.Reference);
					break;
				case "extraMarchCapacity":
					textToShow = I2.Loc.ScriptLocalization.ExtraMarchCapacity + ": " + ConvertJson.ToString (nodes4.Current.Value.Value);
					AddRewardRow (string.Empty, textToShow, TextureHandler.Instance.gameAtlas.Reference);
					break;                    
				case "taxReduction":
					// The percent sign is appended to the raw value before it is shown.
					textToShow = I2.Loc.ScriptLocalization.TaxReduction + ": " + ConvertJson.ToString (nodes4.Current.Value.Value + "%");
					AddRewardRow (string.Empty, textToShow, TextureHandler.Instance.gameAtlas.Reference);
					break;                    
				case "kingTaxReduction":
					textToShow = I2.Loc.ScriptLocalization.KingTax + ": " + ConvertJson.ToString (nodes4.Current.Value.Value + "%");
					AddRewardRow (string.Empty, textToShow, TextureHandler.Instance.gameAtlas.Reference);
					break;
				case "resourceHelpCapacity":
					textToShow = I2.Loc.ScriptLocalization.ResourceHelpCapacity + ": " + ConvertJson.ToString (Utils.FormatNumber ((long)ConvertJson.ToInt32 (nodes4.Current.Value)));
					AddRewardRow (string.Empty, textToShow, TextureHandler.Instance.gameAtlas.Reference);                    
					break;
				case "reinforceCapacity":
					textToShow = I2.Loc.ScriptLocalization.ReinforceCapacity + ": " + ConvertJson.ToString (Utils.FormatNumber ((long)ConvertJson.ToInt32 (nodes4.Current.Value)));
					AddRewardRow ("reinforce_icon", textToShow, TextureHandler.Instance.gameAtlas.Reference);
					break;
				case "rallyCapacity" :
					textToShow = I2.Loc.ScriptLocalization.RallyCapacity + ": " + ConvertJson.ToString (Utils.FormatNumber ((long)ConvertJson.ToInt32 (nodes4.Current.Value)));
					AddRewardRow ("rally_icon", textToShow, TextureHandler.Instance.gameAtlas.Reference);
					break;
                default:
                    textToShow = Utils.FormatCamelCaseStrings (nodes4.Current.Key, true) + ": " + ConvertJson.ToString (Utils.FormatNumber ((long)ConvertJson.ToInt32 (nodes4.Current.Value)));
                    AddRewardRow ("advisor_circle", textToShow, TextureHandler.Instance.gameAtlas.Reference);
                    break;
				}
			}
		}

        // Get Bonuses
        IEnumerator<KeyValuePair<string, JSONNode>> nodes5 = Game.Instance.Requirements.getBonuses(m_RequirementType, selectedType, selectedLevel);
        // Each bonus is shown as a percent row without an icon. Convert.ToInt64 parses the raw
        // string, so a non-numeric value throws a FormatException.
        if (nodes5 != null)
        {
            while (nodes5.MoveNext())
            {
                // Zero bonuses are skipped so they don't show as "0%" rows.
                if (Convert.ToInt64(nodes5.Current.Value.Value) == 0) {
                    continue;
                }
                switch (nodes5.Current.Key)
                {
                    case "trainingSpeed":                        
                        textToShow = I2.Loc.ScriptLocalization.ResearchTrainingSpeed + ": " + ConvertJson.ToString(nodes5.Current.Value.Value + "%");
                        AddRewardRow(string.Empty, textToShow);
                        break;
                    case "researchSpeed":
                        textToShow = I2.Loc.ScriptLocalization.ResearchSpeedBonus + ": " + ConvertJson.ToString(nodes5.Current.Value.Value + "%");
                        AddRewardRow(string.Empty, textToShow);
                        break;
                    case "troopDefense":
                        textToShow = I2.Loc.ScriptLocalization.ResearchTroopDefense + ": " + ConvertJson.ToString(nodes5.Current.Value.Value + "%");
                        AddRewardRow(string.Empty, textToShow);
                        break;
                    case "troopAttackDebuff":
                        textToShow = I2.Loc.ScriptLocalization.WatchTowerMoreInforRightColumnHeader + ": " + ConvertJson.ToString(nodes5.Current.Value.Value + "%");
                        AddRewardRow(string.Empty, textToShow);
                        break;
                    case "tradeMarchSpeed":
                        textToShow = I2.Loc.ScriptLocalization.TradeHouseRightColumnHeader + ": " + ConvertJson.ToString(nodes5.Current.Value.Value + "%");
                        AddRewardRow(string.Empty, textToShow);
                        break;
                    default:
                        textToShow = Utils.FormatCamelCaseStrings(nodes5.Current.Key, true) + ": " + ConvertJson.ToString(nodes5.Current.Value.Value + "%");
                        AddRewardRow(string.Empty, textToShow);
                        break;
                }
            }
        }

        // Queried in both modes with selectedType and the target level. A non-zero result is
        // matched against research type constants to pick the label; otherwise a generic
        // "Benefits" row is added.
        float benefits = Game.Instance.Requirements.ResearchRequirements.getBenefits(selectedType, selectedLevel);
        if (benefits != 0)
        {
            switch(selectedType)
            {
                case ResearchTypes.advancedVaultResearch:
                    textToShow = I2.Loc.ScriptLocalization.ResearchAdvancedVaultBonus + ": " + Utils.FormatNumber((ulong)benefits);
                    AddRewardRow(string.Empty, textToShow);
                    break;
                case ResearchTypes.advancedMarchSlotResearch:
                    textToShow = I2.Loc.ScriptLocalization.ResearchMarchSlotBonus + ": " + Utils.FormatNumber((ulong)benefits);
                    AddRewardRow(string.Empty, textToShow);
                    break;
                case ResearchTypes.advancedEquipmentSlotResearch:
                    textToShow = I2.Loc.ScriptLocalization.ResearchEquipmentSlotBonus + ": " + Utils.FormatNumber((ulong)benefits);
                    AddRewardRow(string.Empty, textToShow);
                    break;
                case ResearchTypes.advancedEquipmentSkillPresetResearch:
                    textToShow = I2.Loc.ScriptLocalization.ResearchEquipmentSkillPresetBonus + ": " + Utils.FormatNumber((ulong)benefits);
                    AddRewardRow(string.Empty, textToShow);
                    break;
                case ResearchTypes.advancedMarchPresetResearch:
                    textToShow = I2.Loc.ScriptLocalization.ResearchMarchPresetBonus + ": " + Utils.FormatNumber((ulong)benefits);
                    AddRewardRow(string.Empty, textToShow);
                    break;
                case ResearchTypes.wonderRallyCapacityResearch:
                    textToShow = I2.Loc.ScriptLocalization.ResearchWonderRallyCapacityBonus + ": " + Utils.FormatNumber((ulong)benefits);
                    AddRewardRow(string.Empty, textToShow);
                    break;
                case ResearchTypes.attackRallyCapacityResearch:
                    textToShow = I2.Loc.ScriptLocalization.ResearchAttackRallyCapacityBonus + ": " + Utils.FormatNumber((ulong)benefits);
                    AddRewardRow(string.Empty, textToShow);
                    break;
                default:
                    textToShow = "Benefits" + ": " + Utils.FormatNumber((ulong)benefits);
                    AddRewardRow(string.Empty, textToShow);
                    break;
            }            
        }
    }

    // Row for requirements
	private  GameObject AddRequirementRow(string iconName, string labelText, bool statusIconOK, UIAtlas atlas = null, bool hideActionButton = false, bool showStatusIcon = true, EventDelegate.Callback buttonAction = null){
		// Adds one row from the requirements template. An unmet row gets the X mark and a blinking
		// icon; a met row gets the check mark. The action button callback, when given, replaces
		// any handler the row had.
		if (atlas == null)
        {
			atlas = TextureHandler.Instance.gameAtlas.Reference;
		}
		GameObject newItem = NGUITools.AddChild (requirements.grid, requirements.row);
		UIRequirementItem item = newItem.GetComponent<UIRequirementItem> ();
        // The check or X icon is hidden entirely when showStatusIcon is false, as for the
        // in-progress rows.
        item.statusIcon.enabled = showStatusIcon;
        if (statusIconOK)
        {
			item.statusIcon.spriteName = "mark_check";
		}
        else 
        {
			item.statusIcon.spriteName = "mark_x";
		}
		item.icon.atlas = atlas;
		item.icon.spriteName = iconName;
		item.label.text = "[FFFFAAFF]"+ labelText;

		if (buttonAction != null) {
			EventDelegate.Set(item.actionButton.onClick, buttonAction);
		} else {
			// Without a callback the list is emptied, so a row never keeps a handler that came
			// with the template.
			item.actionButton.onClick.Clear ();
		}

		// Despite the parameter name, true activates the action button.
		NGUITools.SetActive (item.actionButton.gameObject, hideActionButton);

		UIWidget widget = newItem.GetComponent<UIWidget>();
		widget.leftAnchor.target = anchorObject.transform;
		widget.leftAnchor.absolute = 45;
		widget.rightAnchor.target = anchorObject.transform;
		widget.rightAnchor.absolute = -45;

		if (!statusIconOK)
        {
            // A parpadear
            GameObject gameObject = newItem.transform.Find("Icon").gameObject;
            Sequence runLoreText = new Sequence();
            // The icon grows to 1.4 times its scale over timeToRefresh/2 (1 second), then shrinks
            // back over the same time. One blink lasts as long as one refresh period.
            runLoreText.Append(HOTween.To(gameObject.transform, timeToRefresh/2, new TweenParms().Prop("localScale", 1.4f*gameObject.transform.localScale) .Ease(EaseType.Linear)));
            // The target is the scale read while the sequence is built. It is a Vector3 copy, so
            // the icon returns exactly to its starting size.
            runLoreText.Append(HOTween.To(gameObject.transform, timeToRefresh/2, new TweenParms().Prop("localScale", gameObject.transform.localScale).Ease(EaseType.Linear)));
            runLoreText.Play(); 
		}

		widget.ResetAndUpdateAnchors(); 
		return newItem;
	}

    // Row for rewards
	private GameObject AddRewardRow(string iconName, string labelText, UIAtlas atlas = null, bool hideActionButton = false){
		// Adds one row from the rewards template. Reward rows never show a status icon, and the
		// action button stays hidden unless hideActionButton is true.
		if (atlas == null)
        {
			atlas = TextureHandler.Instance.gameAtlas.Reference;
		}
		GameObject newItem = NGUITools.AddChild (rewards.grid, rewards.row);
		UIRequirementItem item = newItem.GetComponent<UIRequirementItem> ();
		item.icon.atlas = atlas;
		item.statusIcon.enabled = false;

		item.icon.spriteName = iconName;
		item.label.text = "[FFFFAAFF]"+labelText;

		NGUITools.SetActive (item.actionButton.gameObject, hideActionButton);

		UIWidget widget = newItem.GetComponent<UIWidget>();
		widget.leftAnchor.target = anchorObject.transform;
		widget.leftAnchor.absolute = 45;
		widget.rightAnchor.target = anchorObject.transform;
		widget.rightAnchor.absolute = -45;
		widget.ResetAndUpdateAnchors(); 
		return newItem;
	}

    /// <summary>
    /// With onStart true, Check does a single pass at once; otherwise it repeats every
    /// timeToRefresh seconds. Each pass sets the buttons, waits to the end of the frame, rebuilds
    /// all rows and then sets the buttons again from the fresh result.
    /// </summary>
    private IEnumerator Check(bool onStart = false)
    {
        while (true)
        {
            if (!onStart)
            {
                yield return new WaitForSeconds(timeToRefresh);
            }
            if (m_RequirementType == Requirements.RequirementType.Construction)
            {
                header.buildButton.isEnabled = areRequirementsMet;
                header.instantBuildButton.isEnabled = areRequirementsMet;
            }
            else if (m_RequirementType == Requirements.RequirementType.Research)
            {
                header.buildButton.isEnabled = areRequirementsMet;
                header.instantBuildButton.isEnabled = areRequirementsMet;
            }
            // Enabling the buttons and rebuilding in the same frame after ForceRefresh does not
            // take, so the rebuild waits to the end of the frame.
            yield return new WaitForEndOfFrame(); // I need to wait for a frame to have activated the buttons after a call from ForceRefresh
            // UpdateInterface runs GetRequirements again, which recomputes areRequirementsMet. The
            // button state below therefore reflects current resources and timers.
            UpdateInterface();
            requirements.grid.GetComponent<UIGrid>().Reposition();
            rewards.grid.GetComponent<UIGrid>().Reposition();
            if (m_RequirementType == Requirements.RequirementType.Construction)
            {
                header.buildButton.isEnabled = areRequirementsMet;
                header.instantBuildButton.isEnabled = areRequirementsMet;
            }
            else if (m_RequirementType == Requirements.RequirementType.Research)
            {
                header.buildButton.isEnabled = areRequirementsMet;
                header.instantBuildButton.isEnabled = areRequirementsMet;
            }
            if (onStart)
            {
                yield break;
            }
        }
    }

	/// <summary>
	/// Resets the scroll position and grid layout, runs one Check pass and adds the header handlers
	/// for the current mode. Add appends to the existing handlers, so this relies on the Show
	/// methods or OnDisable having cleared them first.
	/// </summary>
	void OnEnable(){
        scrollView.ResetPosition();
        rewards.grid.GetComponent<UIGrid>().Reposition();
        requirements.grid.GetComponent<UIGrid>().Reposition();
		StartCoroutine(Check(true));
        if (m_RequirementType == Requirements.RequirementType.Research)
        {
            EventDelegate.Add(header.buildButton.GetComponent<UIButton>().onClick, new EventDelegate.Callback(StartResearch));
            EventDelegate.Add(header.instantBuildButton.GetComponent<UIButton>().onClick, new EventDelegate.Callback(StartInstantResearch));
        }
        else
        {
            EventDelegate.Add(header.buildButton.GetComponent<UIButton>().onClick, new EventDelegate.Callback(StartBuild));
            EventDelegate.Add(header.instantBuildButton.GetComponent<UIButton>().onClick, new EventDelegate.Callback(StartInstantBuild));
        }
	}

    /// <summary>
    /// Restores the research handlers after ShowResearchRequirements cleared them while the window
    /// was already open.
    /// </summary>
    private void SetResearchButtons()
    {
            EventDelegate.Add(header.buildButton.GetComponent<UIButton>().onClick, new EventDelegate.Callback(StartResearch));
            EventDelegate.Add(header.instantBuildButton.GetComponent<UIButton>().onClick, new EventDelegate.Callback(StartInstantResearch));
    }
    /// <summary>
    /// NGUITools.Destroy detaches each child from its parent before destroying it, so childCount
    /// drops right away and the loops end. The rows are then rebuilt from the stored type and
    /// level.
    /// </summary>
    private void UpdateInterface()
    {
        while (requirements.grid.transform.childCount > 0)
        {
                NGUITools.Destroy(requirements.grid.transform.GetChild(0).gameObject);
        }
        while (rewards.grid.transform.childCount > 0)
        {
            NGUITools.Destroy(rewards.grid.transform.GetChild(0).gameObject);
        }
        GetRequirements(selectedType, selectedTypeLevel);
    }

	/// <summary>
	/// Clears both header handlers so the next OnEnable can add fresh ones without doubling them.
	/// </summary>
	void OnDisable()
    {
		header.buildButton.GetComponent<UIButton>().onClick.Clear();
        header.instantBuildButton.GetComponent<UIButton>().onClick.Clear();

        // Row teardown is skipped while GameManager.isShuttingDown is set.
        if (!GameManager.isShuttingDown) {
            for (int i = requirements.grid.transform.childCount - 1; i >= 0; i--) {
                Destroy (requirements.grid.transform.GetChild (i).gameObject);
            }
            for (int i = rewards.grid.transform.childCount - 1; i >= 0; i--) {
                Destroy (rewards.grid.transform.GetChild (i).gameObject);
            }
            StopCoroutine (Check (false));
        }
	}

	/// <summary>
	/// buildingLevel only chooses between upgrading the building on the active tile (greater than
	/// 0) and placing a new building (0 or less). Labels are set after GetRequirements, because
	/// goldCost is computed there.
	/// </summary>
	public void ShowConstructionRequirements(int buildingLevel)
	{
		m_RequirementType = Requirements.RequirementType.Construction;
		header.buildButton.GetComponent<UIButton>().onClick.Clear();
		header.instantBuildButton.GetComponent<UIButton>().onClick.Clear();
		string buildButtonString;
        string instantBuildButtonString;
		if (buildingLevel > 0) {
			int id = GameManager.activeTileId;
			isUrbanBuilding = (GameManager.cityTiles [id].CompareTag ("Urban"));
			selectedType = GameManager.buildingTiles [id].Type;
			// An upgrade shows the tile's current level plus one.
			GetRequirements (selectedType, GameManager.buildingTiles [id].Level + 1);
			buildButtonString = I2.Loc.ScriptLocalization.Upgrade;
			instantBuildButtonString = I2.Loc.ScriptLocalization.InstantUpgrade;
		} else {
            // UIButton.current is only set while an NGUI click is being handled, so this branch
            // must be reached from a build-menu button's click. If the button is not in the menu
            // entries, no rebuild happens and selectedType and goldCost keep their earlier values.
            GameObject go = UIButton.current.gameObject;
            ConstructBuildingMenuEntry entry;
            if (UIConstructBuilding.constructBuildingMenuEntries.TryGetValue(go, out entry))
            {
                selectedType = entry.BuildingType;
                isUrbanBuilding = go.CompareTag("Urban");
                GetRequirements(selectedType, 1);
            }

            buildButtonString = I2.Loc.ScriptLocalization.Build;
			instantBuildButtonString = I2.Loc.ScriptLocalization.InstantBuild;
		}
		header.instantBuildButtonLabel.text = instantBuildButtonString;
        header.instantBuildCostButtonLabel.text = Utils.FormatNumber((ulong)goldCost);
		header.buildButtonLabel.text = buildButtonString;
		windowTitle.text = BuildingsTypes.names[selectedType];
		windowTip.text = BuildingsTypes.descriptions[selectedType];
	}


    /// <summary>
    /// Switches to research mode and shows the research's next level. Header handlers are cleared
    /// here and added back by OnEnable or SetResearchButtons.
    /// </summary>
    public void ShowResearchRequirements(ResearchTypes.Type researchType)
    {
        header.buildButton.GetComponent<UIButton>().onClick.Clear();
        header.instantBuildButton.GetComponent<UIButton>().onClick.Clear();
        // Logs that the research window was opened, tagged with the research type name.
        MetricsManagerHandler.Log_ActionCityView(new string[] { "Research", "Open Research Item Window", researchType.ToString() });
        m_RequirementType = Requirements.RequirementType.Research;
        int level = Game.Instance.Researches[(int)researchType].CurrentLevel + 1;
        selectedType = (int)researchType;
        windowTitle.text = ResearchTypes.names[(int)researchType];
        windowTip.text = ResearchTypes.details[(int)researchType];
        GetRequirements(selectedType, level);
        header.instantBuildButtonLabel.text = I2.Loc.ScriptLocalization.InstantResearch;
        // The cost label is filled after GetRequirements, because goldCost is computed there.
        header.instantBuildCostButtonLabel.text = Utils.FormatNumber((ulong)goldCost);
        header.buildButtonLabel.text = I2.Loc.ScriptLocalization.Research;
    }

    /// <summary>
    /// While any research is running, the research button turns into a speed-up offer instead of
    /// starting a second research.
    /// </summary>
    private void StartResearch()
    {
        if (GameManager.isResearchInProgress)
        {
            ShowSpeedUpResearch();
        }
        else
        {
            GameManager.Instance.StartResearch(selectedType, selectedTypeLevel);
        }
    }

    /// <summary>
    /// The confirm action checks ResearchTimer again when it is clicked, because the research may
    /// have finished while the modal was open. In that case the modal just closes.
    /// </summary>
    public void ShowSpeedUpResearch()
    {
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
        {
            if (Game.Instance.ResearchTimer != null)
            {
                UISpeedUpItems.timerPressed = Game.Instance.ResearchTimer;
                UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems, true);
            }
            else
            {
                GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
            }
        }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, I2.Loc.ScriptLocalization.ResearchInProgress, I2.Loc.ScriptLocalization.ResearchInProgressSpeedUpCurrentResearch);
        GameManager.Instance.uiModals.generalModalWithConfirmation.CustomizeForSpeedUp();
        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
    }

    /// <summary>
    /// Returns without starting when CheckIfEnoughGoldAvailable reports too little gold. The cost
    /// passed on is the goldCost from the last GetRequirements pass.
    /// </summary>
    private void StartInstantResearch()
    {
        if (!GameManager.Instance.CheckIfEnoughGoldAvailable(goldCost)) {
            return;
        }
        GameManager.Instance.StartInstantResearch(selectedType, selectedTypeLevel, goldCost);
    }

    /// <summary>
    /// The cases are checked in order: no free builder opens the speed-up confirmation; building
    /// type 1 at level 6, while beginner teleports are available, asks for confirmation before
    /// building; everything else builds at once.
    /// </summary>
    private void StartBuild()
    {
        if (Game.Instance.GetFreeBuilder() == 0)
        {
            ShowSpeedUpBuilding();
        }
        else if (Game.Instance.Items.AreBeginnerTeleportsAvailable() && selectedType == 1 && selectedTypeLevel ==  6)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
            {
                GameManager.Instance.CreateBuilding(selectedType);
            }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, I2.Loc.ScriptLocalization.BeginnerTeleportWarningTitle, I2.Loc.ScriptLocalization.BeginnerTeleportWarningDescription);
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        }
        else
        {
            GameManager.Instance.CreateBuilding(selectedType);
        }
    }

    /// <summary>
    /// The confirm action checks again for a free builder when it is clicked. Only if all builders
    /// are still busy does it open the speed-up items on the fastest build timer; otherwise the
    /// modal closes.
    /// </summary>
    public void ShowSpeedUpBuilding()
    {
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
        {
            if (Game.Instance.GetFreeBuilder() == 0)
            {
                UISpeedUpItems.timerPressed = Game.Instance.GetFastestBuildTimer();
                UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems, true);
            }
            else
            {
                GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
            }
        }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, I2.Loc.ScriptLocalization.BuildingInProgress, I2.Loc.ScriptLocalization.BuildInProgressSpeedUpCurrentBuild);
        GameManager.Instance.uiModals.generalModalWithConfirmation.CustomizeForSpeedUp();
        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
    }

    /// <summary>
    /// Gold is checked first, then the same beginner-teleport confirmation as StartBuild. Unlike
    /// StartBuild, there is no free-builder check on this path.
    /// </summary>
    private void StartInstantBuild()
    {
        if (!GameManager.Instance.CheckIfEnoughGoldAvailable(goldCost))
        {
            return;
        }
        if (Game.Instance.Items.AreBeginnerTeleportsAvailable() && selectedType == 1 && selectedTypeLevel == 6)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
            {
                GameManager.Instance.InstantBuild(selectedType);
            }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, I2.Loc.ScriptLocalization.BeginnerTeleportWarningTitle, I2.Loc.ScriptLocalization.BeginnerTeleportWarningDescription);
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        }
        else
        {
            GameManager.Instance.InstantBuild(selectedType);
        }
    }
}
