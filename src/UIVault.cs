/*
 * Fills the vault capacity labels each time the panel is enabled. For each resource, it looks up
 * the capacity at the level of the building on the active tile. Any label left unassigned is
 * skipped.
 */
using UnityEngine;
using I2.Loc;

public class UIVault : MonoBehaviour 
{
	public UILabel foodLabel;
	public UILabel woodLabel;
	public UILabel stoneLabel;
	public UILabel ironLabel;
	public UILabel silverLabel;

	public void OnEnable()
	{
		// The level comes from the tile at GameManager.activeTileId, so that id must point at the
		// vault before the panel opens.
		int currentLevel = GameManager.buildingTiles [GameManager.activeTileId].Level;

		if (foodLabel != null)
		{
			foodLabel.text = Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetVaultCapacity((int)Resource.TypeResource.Food, currentLevel));
		}

		if (woodLabel != null)
		{
			woodLabel.text = Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetVaultCapacity((int)Resource.TypeResource.Wood, currentLevel));
		}

		if (stoneLabel != null)
		{
			stoneLabel.text = Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetVaultCapacity((int)Resource.TypeResource.Stone, currentLevel));
		}

		if (ironLabel != null)
		{
			ironLabel.text = Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetVaultCapacity((int)Resource.TypeResource.Iron, currentLevel));
		}

		if (silverLabel != null)
		{
			int silverCapacity = Game.Instance.Requirements.ConstructionRequirements.GetVaultCapacity((int)Resource.TypeResource.Silver, currentLevel);

			// A silver capacity of zero or less is shown as a dash instead of a number.
			silverLabel.text = silverCapacity <= 0 ? "-" : Utils.FormatNumber(silverCapacity);
		}
	}
}
