/*
 * Fills in the popup for a castle tile on the kingdom map and routes its buttons to the matching
 * actions. OnEnable reads the selected tile's CastleCacheResource and fills the labels, in
 * mirrored order for right-to-left languages. It classifies the castle as the user's own, an
 * alliance member's or another player's, and checks whether the user may assign a wonder title.
 * SetUpVisuals then shows the matching button groups and resizes the panel anchors across frames.
 * Castles with several wonder titles cycle them with a fading coroutine, which OnDisable stops.
 * castleCachedResource and currentAllianceMember, set in OnEnable, are the state the button
 * handlers later read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class KingdomTileDetailsWindow : MonoBehaviour {

	#region Views

	[Header("Views")]
	public GameObject ally;
	public GameObject enemy;

	#endregion

	#region Top Commander

	public UILabel titleLabel;
	public UILabel ownerLabel;
	public UILabel powerLabel;
	public UILabel killsLabel;
	public UILabel allianceLabel;
	public UILabel kingdomLabel;
	public UILabel coordinatesLabel;

	#endregion

	#region Buttons

	public GameObject buttonsForOwnCity;
	public GameObject buttonsForOtherCities;

	public UIButton assignTitleButton;
	public UIButton bookmarkButton;

	public GameObject oneButtonContainer;
	public GameObject twoButtonsContainer;

	#endregion

	#region Bonus
	[Header("Tile bonus details")]
	public GameObject bonusContainer;
	public UILabel bonusLabel;
	#endregion

	#region Wonder Title Attributes

	[Header("Wonder Title")]
	public UILabel wonderTitleLabel;
	public UISprite wonderTitleBackgroundSprite;
	public Color goodColor;
	public Color badColor;
	public GameObject titleContainer;

	#endregion

	/// <summary>
	/// UIPanel on this same object, fetched in Awake; SetUpVisuals moves its top and bottom anchors
	/// to fit the visible sections.
	/// </summary>
	UIPanel modalWindowPanel;
	/// <summary>
	/// Built only when the castle belongs to another player of the user's alliance;
	/// ShowSendResourcesWindow passes it as the march target.
	/// </summary>
	AllianceMember currentAllianceMember;
	CastleCacheResource castleCachedResource;
	/// <summary>
	/// Handle of the running title-rotation coroutine, kept so OnDisable can stop it.
	/// </summary>
	Coroutine multipleTitlesCoroutine;

	void Awake() {
		modalWindowPanel = GetComponent<UIPanel>();
	}

	#region Baton Methods

	void OnEnable() {
		bool isOnLandmark = false;

		bool isMyCity = false;
		bool isSameAlliance = false;
		bool hasMarketplace = false;
		bool inMyKingdom = false;

		bool canAssignTitle = false;

		WorldTile worldTile = GameManager.Instance.activeKingdomTile;
		if (worldTile != null) {
			// Null when the tile holds no castle; in that case nothing below runs and the window
			// keeps its previous content.
			castleCachedResource = worldTile.cacheResource as CastleCacheResource;

			var smallWorldTile = GameManager.Instance.activeKingdomTile.LandmarkAreaID;
			if(smallWorldTile != null) {
				isOnLandmark = true;
				// A tile inside a landmark area shows that area's bonus text; SetUpVisuals uses
				// isOnLandmark to show the bonus container.
				bonusLabel.text = UILandmarkTileModal.GetLandmarkTileBonus((uint)smallWorldTile);
			}

			if (castleCachedResource != null) {
				string activeKindomName = Game.Instance.Kingdoms.GetDisplayKingdomName(castleCachedResource.GridPosition);
				titleLabel.text = worldTile.GetTileDisplayLocalizedNameString();

				// Right-to-left languages put the value first and the localized caption after a
				// reversed " :" separator. Left-to-right languages use "caption: value".
				if (I2.Loc.LocalizationManager.IsRight2Left) {
					powerLabel.text = "[FFFFAAFF]" + Utils.FormatNumber(castleCachedResource.Power) + "[-][b] :" + I2.Loc.ScriptLocalization.Power + "[/b]";
					ownerLabel.text = "[FFFFAAFF]" + castleCachedResource.AllianceAcronym + castleCachedResource.OwnerName + "[-][b] :" + I2.Loc.ScriptLocalization.Owner + "[/b]";
					// Zero kills is shown as "-" instead of a formatted number.
					killsLabel.text = (castleCachedResource.Kills > 0 ? Utils.FormatNumber(castleCachedResource.Kills) : "-") + "[b] :" + I2.Loc.ScriptLocalization.Kills + "[/b]";
					allianceLabel.text = "[FFFFAAFF]" + castleCachedResource.AllianceAcronym + castleCachedResource.AllianceName + "[-][b] :" + I2.Loc.ScriptLocalization.Alliance + "[/b]";
					kingdomLabel.text = "[FFFFAAFF]" + activeKindomName + "[-][b] :" + I2.Loc.ScriptLocalization.Kingdom + "[/b]";
					coordinatesLabel.text = "[FFFFAAFF] " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(castleCachedResource.GridPosition) + "[-][b] :" + I2.Loc.ScriptLocalization.KingdomCoord + "[/b]";
				} else {
					powerLabel.text = "[b]" + I2.Loc.ScriptLocalization.Power + ": [/b][FFFFAAFF]" + Utils.FormatNumber(castleCachedResource.Power) + "[-]";
					ownerLabel.text = "[b]" + I2.Loc.ScriptLocalization.Owner + ": [/b][FFFFAAFF]" + castleCachedResource.AllianceAcronym + castleCachedResource.OwnerName + "[-]";
					killsLabel.text = "[b]" + I2.Loc.ScriptLocalization.Kills + ": [/b]" + (castleCachedResource.Kills > 0 ? Utils.FormatNumber(castleCachedResource.Kills) : "-");
					allianceLabel.text = "[b]" + I2.Loc.ScriptLocalization.Alliance + ": [/b][FFFFAAFF]" + castleCachedResource.AllianceAcronym + castleCachedResource.AllianceName + "[-]";
					kingdomLabel.text = "[b]" + I2.Loc.ScriptLocalization.Kingdom + ": [/b][FFFFAAFF]" + activeKindomName + "[-]";
					coordinatesLabel.text = "[b]" + I2.Loc.ScriptLocalization.KingdomCoord + "[/b][FFFFAAFF] " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(castleCachedResource.GridPosition) + "[-]";
				}

				// A castle counts as the user's own when its grid position equals the user's X and
				// Y; the owner id is not compared here.
				if (Game.Instance.User.X == worldTile.GetGridPosition().x && Game.Instance.User.Y == worldTile.GetGridPosition().y) {
					isMyCity = true;
					MetricsManagerHandler.Log_ActionKingdomView(new string[]{"My Castle Tile","Open Castle Popup"});
				} else {
					MetricsManagerHandler.Log_ActionKingdomView(new string[]{"Castle Tile","Open Castle Popup"});
					// Alliance id 0 or less means the castle has no alliance, so two players
					// without an alliance are never treated as allies.
					if (castleCachedResource.AllianceID == Game.Instance.User.AllianceId && castleCachedResource.AllianceID > 0) {
						isSameAlliance = true;

						currentAllianceMember = new AllianceMember(castleCachedResource.OwnerID, castleCachedResource.OwnerName, Game.Instance.Kingdoms.GetRealKingdomId(castleCachedResource.GridPosition), (int)Game.Instance.Kingdoms.GetDisplayGridPosition(castleCachedResource.GridPosition).x, (int)Game.Instance.Kingdoms.GetDisplayGridPosition(castleCachedResource.GridPosition).y, castleCachedResource.AllianceStatus, 0, 0);

						hasMarketplace = Game.Instance.hasMarketplaceBuilding;

					}
					if (Game.Instance.User.KingdomId == Game.Instance.Kingdoms.GetRealKingdomId(worldTile.GetGridPosition())) {
						inMyKingdom = true;
					}
				}
					
				// TitleIds pairs a kingdom id (Key) with a WonderTitleKind value (Value), as
				// ShowTitle reads them.
				if(castleCachedResource.TitleIds.Count != 0) {
					ShowTitles(castleCachedResource.TitleIds);
				}

				int castleKingdomId = Game.Instance.Kingdoms.GetRealKingdomId(castleCachedResource.GridPosition);

				// The user may assign titles only if their wonder title for their own kingdom has
				// the value 1. FirstOrDefault returns a default pair with Value 0 when there is no
				// entry. Even then, a castle that already holds a title from its own kingdom
				// cannot get another.
				if (Game.Instance.User.MyWonderTitles.Count > 0 && Game.Instance.User.MyWonderTitles.FirstOrDefault(x => x.Key == Game.Instance.User.KingdomId).Value == 1) {
					canAssignTitle = !castleCachedResource.TitleIds.Any(x => x.Key == castleKingdomId);
				}

				// Only the first title decides whether the title banner and the taller top anchor
				// are used.
				WonderTitleKind wonderTitle = (WonderTitleKind)(castleCachedResource.TitleIds.Count > 0 ? castleCachedResource.TitleIds[0].Value : (int)WonderTitleKind.NotAssigned);
				StartCoroutine(SetUpVisuals(isOnLandmark, isMyCity, isSameAlliance, hasMarketplace, inMyKingdom, canAssignTitle, castleCachedResource.TitleIds.Count != 0 ? wonderTitle : WonderTitleKind.NotAssigned));
			}
		}
	}

	/// <summary>
	/// One title is drawn once. Two or more start the rotating coroutine, and an empty list leaves
	/// the banner untouched.
	/// </summary>
	void ShowTitles(List<KeyValuePair<int, int>> titles) {
		if (titles.Count > 0) {
			if (titles.Count == 1) {
				var title = titles[0];
				ShowTitle ((WonderTitleKind)title.Value, title.Key);
			} else {
				multipleTitlesCoroutine = StartCoroutine (ShowMultipleTitles (titles));
			}
		}
	}

	/// <summary>
	/// Rotates the banner through all titles until OnDisable stops it. The first title is shown
	/// without a fade for 2 s. Each later step fades out over transitionTime, swaps the text, and
	/// fades back in. The wait after the fade-in is 2.0 + 0.3 s, so each title stays fully visible
	/// for about 2 s. With 3 titles the order is 0, 1, 2, 0, … because of the modulo.
	/// </summary>
	IEnumerator ShowMultipleTitles(List<KeyValuePair<int, int>> titles) {
		bool firstTime = true;
		int currentTitle = 0;
		float transitionTime = 0.3f;

		while (titles.Count > 1) {

			if(firstTime) {
				ShowTitle ((WonderTitleKind)titles[currentTitle].Value, titles[currentTitle].Key);
				firstTime = false;

				yield return new WaitForSeconds(2.0f);
			}

			currentTitle = (currentTitle + 1) % titles.Count;

			TweenAlpha.Begin(titleContainer, transitionTime, 0.0f, 0.0f);
			yield return new WaitForSeconds(transitionTime);

			ShowTitle ((WonderTitleKind)titles[currentTitle].Value, titles[currentTitle].Key);
			TweenAlpha.Begin(titleContainer, transitionTime, 1.0f, 0.0f);
			yield return new WaitForSeconds(2.0f + transitionTime);
		}
	}

	void ShowTitle(WonderTitleKind title, int kingdomId) {
		// The localization key is "The" followed by the enum name. The kingdom id is converted to
		// its display form before it goes in brackets.
		wonderTitleLabel.text = I2.Loc.ScriptLocalization.Get("The" + title.ToString()).ToUpper() + " [" + Game.Instance.Kingdoms.GetDisplayKingdomId(kingdomId) + "]";
		// Title kinds with a numeric value of 9 or less get goodColor, and all higher values get
		// badColor.
		wonderTitleBackgroundSprite.color = (int)title <= 9 ? goodColor : badColor;
	}


	/// <summary>
	/// Runs as a coroutine because the assign-title button and panel anchors must wait for the end
	/// of a frame before they are re-targeted and refreshed.
	/// </summary>
	IEnumerator SetUpVisuals(bool isOnLandmark, bool isMyCity, bool isSameAlliance, bool hasMarketplace, bool inMyKingdom, bool canBeAssignedTitle, WonderTitleKind title) {
		bool hasWonderTitle = !(title == WonderTitleKind.NotAssigned);

		NGUITools.SetActive(bonusContainer, isOnLandmark);

		NGUITools.SetActive(assignTitleButton.gameObject, canBeAssignedTitle);
		buttonsForOwnCity.SetActive(isMyCity);
		buttonsForOtherCities.SetActive(!isMyCity);

		// The ally and enemy views appear only for castles in the user's own kingdom. Own castles
		// never set inMyKingdom, so both stay hidden for them.
		NGUITools.SetActive(ally, isSameAlliance && inMyKingdom);
		NGUITools.SetActive(enemy, !isSameAlliance && inMyKingdom);

		bool hasHighRank = Game.Instance.User.AllianceRank >= 4;
		bool userHasAlliance = Game.Instance.User.IsInAlliance;
		// The two-button layout needs all three of these: alliance rank 4 or higher, the user in
		// an alliance, and a target castle with no alliance. Otherwise the one-button layout is
		// shown, so exactly one of the two containers is active.
		NGUITools.SetActive(twoButtonsContainer, hasHighRank && userHasAlliance && castleCachedResource.AllianceID <= 0);
		NGUITools.SetActive(oneButtonContainer, !(hasHighRank && userHasAlliance && castleCachedResource.AllianceID <= 0));

		// The castle's grid position is compared as a single integer with each bookmark's
		// Coordinates1D; if it matches, the bookmark button is hidden.
		bool alreadyHasBookmark = Game.Instance.Bookmarks.Exists (x => x.Coordinates1D == Game.Instance.Kingdoms.GetGridPositionAsInt(castleCachedResource.GridPosition));
		NGUITools.SetActive(bookmarkButton.gameObject, !alreadyHasBookmark);

		// The panel's bottom offset depends on which view is visible: -133 for the own city and
		// for castles outside the user's kingdom, -192 for allies, and -251 for enemies, 59 more
		// for each step.
		if (isMyCity) {
			modalWindowPanel.bottomAnchor.absolute = -133;
		} else if (isSameAlliance && inMyKingdom) {
			modalWindowPanel.bottomAnchor.absolute = -192;
		} else if (!isSameAlliance && inMyKingdom) {
			modalWindowPanel.bottomAnchor.absolute = -251;
		} else {
			modalWindowPanel.bottomAnchor.absolute = -133;
		}

		if(canBeAssignedTitle) {
			// The assign button goes just below the panel's bottom edge: 2 units lower, or 42 when
			// the landmark bonus is shown. For example, an ally view on a landmark gives -192 - 42
			// = -234.
			int assigndTitleTopAnchor = modalWindowPanel.bottomAnchor.absolute - (isOnLandmark ? 40 + 2 : 2);

			UIWidget widget = assignTitleButton.GetComponent<UIWidget>();
			// The top anchor target is cleared, and then one frame passes before the top and
			// bottom anchors are re-attached to the left anchor's target.
			widget.topAnchor.target = null;
			yield return new WaitForEndOfFrame();
			Transform currentTarget = widget.leftAnchor.target;
			widget.topAnchor.target = currentTarget;
			widget.bottomAnchor.target = currentTarget;
			// Both anchors are placed relative to the target's middle (0.5). The bottom is put one
			// button height below the top, so the button keeps its height.
			widget.topAnchor.Set(0.5f, assigndTitleTopAnchor);
			widget.bottomAnchor.Set(0.5f, assigndTitleTopAnchor - assignTitleButton.GetComponent<UIWidget>().height);
		}

		NGUITools.SetActive(titleContainer, hasWonderTitle);
		if (hasWonderTitle) {
			modalWindowPanel.topAnchor.absolute = 150;
		} else {
			modalWindowPanel.topAnchor.absolute = 120;
		}
		// The panel anchors are refreshed first. The button's anchors are refreshed only after
		// another end of frame, once the panel has its new size.
		modalWindowPanel.ResetAndUpdateAnchors();
		yield return new WaitForEndOfFrame();
		assignTitleButton.GetComponent<UIWidget>().ResetAndUpdateAnchors();
	}
		
	#endregion

	/// <summary>
	/// Checks every rally and returns true if any rally owned by a member of the user's alliance
	/// targets this id; the loop does not stop at the first match.
	/// </summary>
	bool CheckTargetForAllianceRally(uint targetID) {
		bool retVal = false;

		foreach (KeyValuePair<uint, Rally> current in Game.Instance.Rallies) {
			if (current.Value.Owner.AllianceId == Game.Instance.User.AllianceId && current.Value.Target.ID == targetID) {
				retVal = true;
			}
		}

		return retVal;
	}

	/// <summary>
	/// Runs the rally preconditions in a fixed order, and the first failing one shows its
	/// notification and returns false, so at most one message appears. With no cached castle
	/// nothing is checked and true is returned. A castle below level 15 blocks a rally only when it
	/// has no alliance.
	/// </summary>
	bool CheckRallyButtonStatus() {
		bool retVal = true;
		if (castleCachedResource != null) {
			if (Game.Instance.hasHallOfWarBuilding == false) {
				UINotification.Instance.Show (I2.Loc.ScriptLocalization.RallyPointNoBuildingTitle, I2.Loc.ScriptLocalization.RallyPointNoBuildingMessage, "error_icon");
				retVal = false;
			} else if (Game.Instance.User.IsInAlliance == false) {
				UINotification.Instance.Show (I2.Loc.ScriptLocalization.RallyJoinAlliancePopUpTitle, I2.Loc.ScriptLocalization.RallyJoinAlliancePopUpMessage, "error_icon");
				retVal = false;
			} else if (castleCachedResource.Level < 15 && castleCachedResource.AllianceID <= 0) {
				UINotification.Instance.Show (I2.Loc.ScriptLocalization.RallyTargetNoAllianceTitle, I2.Loc.ScriptLocalization.RallyTargetNoAllianceMessage, "error_icon");
				retVal = false;
			} else if (Game.Instance.Rallies.ContainsKey((uint)Game.Instance.User.Id)) {
				UINotification.Instance.Show (I2.Loc.ScriptLocalization.OneRallyPerPlayerTitle, I2.Loc.ScriptLocalization.OneRallyPerPlayerMessage, "error_icon");
				retVal = false;
			} else if (CheckTargetForAllianceRally((uint)castleCachedResource.OwnerID)) {
				UINotification.Instance.Show (I2.Loc.ScriptLocalization.OneRallyPerPlayerPerAllianceTitle, I2.Loc.ScriptLocalization.OneRallyPerPlayerPerAllianceMessage, "error_icon");
				retVal = false;
			} else if (castleCachedResource.HasShield) {
				UINotification.Instance.Show (I2.Loc.ScriptLocalization.CantAttackUserHasShieldTitle, I2.Loc.ScriptLocalization.CantAttackUserHasShieldDescription, "error_icon");
				retVal = false;
			}
		}

		return retVal;
	}

	#region UI Control

	public void ShowSendResourcesWindow() {
		// March capacity is checked first; only when a march is free does the code show the main
		// UI and then check for the marketplace.
		if(MarchManager.Instance.NrOfAvailableMarchesLeft > 0) {
			if(!GameManager.Instance.uiScripts.uiKingdomViewTopMenu.IsMainUiVisible) {
				GameManager.Instance.uiScripts.uiKingdomViewTopMenu.InstantToggleFullScreen();
			}
			if(!Game.Instance.hasMarketplaceBuilding) {
				UINotification.Instance.Show (I2.Loc.ScriptLocalization.NoTradeHouseTitle, I2.Loc.ScriptLocalization.NoTradeHouseMessage, "error_icon");

			} else {
				GameManager.Instance.uiScripts.uiSendResources.SetMarch(currentAllianceMember);

			}
		} else {
			GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.MaxMarchCapacityReached, string.Empty, I2.Loc.ScriptLocalization.Get("MaxMarchCapacityReachedDescription", true, 40), true);
		}
	}

	public void SendReinforcements() {
		GameManager.Instance.uiModals.reinforceStatusModal.ShowReinforceModal(GameManager.Instance.activeKingdomTile.GetGridPosition());
	}

	public void ComposeMessage() {
		// The queued action is set before the message composer opens, ahead of the null check on
		// the receiver.
		GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.OpenTilePopup;
		CastleCacheResource receiver = GameManager.Instance.activeKingdomTile.cacheResource as CastleCacheResource;
		if (receiver != null) {
			DestinationUser destination = new DestinationUser(receiver);
			GameManager.Instance.ComposeMessage(destination, false);
		}
	}

	public void OpenRally() {
		if (CheckRallyButtonStatus()) {
			MilitaryManager.ShowRallyWindow();
		}
	}

	/// <summary>
	/// Logs the close event, choosing own or other castle by the same position comparison as
	/// OnEnable, and stops the title rotation so it does not keep running while the window is
	/// hidden.
	/// </summary>
	public void OnDisable() {
		WorldTile worldTile = GameManager.Instance.activeKingdomTile;
		if (Game.Instance.User.X == worldTile.GetGridPosition().x && Game.Instance.User.Y == worldTile.GetGridPosition().y) {
			MetricsManagerHandler.Log_ActionKingdomView(new string[]{"My Castle Tile","Close Castle Popup"});
		} else {
			MetricsManagerHandler.Log_ActionKingdomView(new string[]{"Castle Tile","Close Castle Popup"});
		}
		if (multipleTitlesCoroutine != null) {
			StopCoroutine(multipleTitlesCoroutine);
			multipleTitlesCoroutine = null;
		}
	}

	public void StartScout() {
		MilitaryManager.StartScout();
	}

	public void ShowAttackSelectTroops() {
		MilitaryManager.ShowAttackWindow();
	}

	public void AssignTitle() {
		UIWindow.Show(GameManager.Instance.uiWindows.uiWonderAssignTitlesView, true);
	}

	public void OpenBookmarkModal() {
		// At full capacity a confirmation modal is shown instead. Confirming opens the
		// bookmark-items view and cancelling closes the modal.
		if (Game.Instance.Bookmarks.Count == Game.Instance.BookmarksCapacity) {
			GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() => {
				GameManager.Instance.uiScripts.uiResourcesItemsAmountSpecific.ShowItemsAmountBookmarks();
			}, () => {
				GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
			}, 
				I2.Loc.ScriptLocalization.BookmarkWindowTitle,
				I2.Loc.ScriptLocalization.NoBookmarkItemAvailableInformation);
			UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0.0f);
		} else {
			bool isInAlliance = (castleCachedResource.AllianceID == Game.Instance.User.AllianceId && castleCachedResource.AllianceID > 0);
			bool isMyCity = castleCachedResource.OwnerID == Game.Instance.User.Id;

			// Own castles and castles of the user's alliance get bookmark type 2, and all others
			// get type 3. Here "own" means the owner id is the user's id, not the position
			// comparison used in OnEnable.
			int bookmarkType = isMyCity ? 2 : (isInAlliance ? 2 : 3);
			GameManager.Instance.uiModals.bookmarksModal.SetBookmarkModal(castleCachedResource.GridPosition, string.Empty, bookmarkType);
		}
	}

	public void CopyCoordinates() {
		GameManager.Instance.CopyCoordinates(castleCachedResource.GridPosition);
	}

	public void InviteInAlliance() {
		// The current window is closed before the invite action for the castle's owner is sent.
		UIWindow.GoBack();
		GameManager.Instance.AllianceMemberActions("invite", castleCachedResource.OwnerID);
	}

	#endregion
}
