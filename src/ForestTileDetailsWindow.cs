/*
 * Fills in a popup for an empty map tile from the tile currently selected in GameManager and logs
 * that it was opened. OnEnable reads the tile's cached resource and sets the labels for kingdom,
 * coordinates and teleport items owned. It shows a warning when a peace-shield boost has time
 * left. It enables the teleport button only when the position is inside a defined kingdom and not
 * on its border. StartTeleport hands off to MilitaryManager.
 */
using UnityEngine;

public class ForestTileDetailsWindow : MonoBehaviour {

	public UILabel kingdomLabel;
	public UILabel coordinatesLabel;
	public UILabel numberOfTeleportsLabel;
	public UIButton teleportButton;
	public UIWidget activeShieldWarning;
	public UIWidget content;

	private MapCacheResource cacheResource;

	#region Baton Methods

	void OnEnable() {
		if(GameManager.Instance.activeKingdomTile != null) {
			// When no tile is selected, every widget keeps its previous state and only the metrics
			// event below is logged.
			cacheResource = GameManager.Instance.activeKingdomTile.cacheResource;

			if(cacheResource != null) {
				// Stays 0 when the special-items list holds no ItemTeleport, so the label shows 0
				// instead of failing.
				int teleports = 0;
				Item teleportGroup = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Special).Find(x => x is ItemTeleport);
				if(teleportGroup != null) {
					teleports = teleportGroup.Amount;
				}

				Booster actvieBoost = Game.Instance.ActiveBoosts.Find(x => x.IsPeaceShield());

				if(actvieBoost != null && actvieBoost.TimeLeft > 0) {
					NGUITools.SetActive(activeShieldWarning.gameObject, true);

					// The content's bottom edge follows the warning's visibility: 15 when it is
					// shown, and 15 plus the warning's height when it is hidden. For example, a
					// 40-high warning gives 55, so the content moves down over the freed space.
					content.bottomAnchor.absolute = 15;
				} else {
					NGUITools.SetActive(activeShieldWarning.gameObject, false);

					content.bottomAnchor.absolute = 15 + activeShieldWarning.height;
				}

				string kingdomName = Game.Instance.Kingdoms.GetDisplayKingdomName(cacheResource.GridPosition);

				kingdomLabel.text = "[b]" + I2.Loc.ScriptLocalization.Kingdom + ": [/b][FFFFAAFF]" + kingdomName + "[-]";
				coordinatesLabel.text = "[b]" + I2.Loc.ScriptLocalization.KingdomCoord + " [/b][FFFFAAFF]" + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(cacheResource.GridPosition) + "[-]";
				numberOfTeleportsLabel.text = "[b]" + I2.Loc.ScriptLocalization.NumberOfTeleportsAvailable + ": [/b][FFFFAAFF]" + teleports + "[-]";

				if(Game.Instance.Kingdoms.IsOnKingdomBorder(cacheResource.GridPosition) || !Game.Instance.Kingdoms.IsKingdomDefined(cacheResource.GridPosition)) {
					teleportButton.isEnabled = false;
				} else {
					teleportButton.isEnabled = true;
				}
			} else {
				// A selected tile without a cached resource leaves the labels as they were but
				// still blocks teleporting.
				teleportButton.isEnabled = false;
			}
		}
		MetricsManagerHandler.Log_ActionKingdomView(new string[]{"Empty Tile","Open Empty Tile Popup"});
	}

	#endregion

	#region UI Control

	public void StartTeleport() {
		MilitaryManager.StartTeleport();
	}

	#endregion
}
