/*
 * Fills a landmark tile modal with the name and bonus of the landmark at the active kingdom tile's
 * grid position. OnEnable first finds the landmark through GetLandmark, then formats its bonus
 * with GetLandmarkTileBonus.
 */
using UnityEngine;

public class UILandmarkTileModal : MonoBehaviour 
{
    public UILabel modalTitle;
    public UILabel modalBonus;
	private MapCacheResource cacheResource;
	private Landmark activeLandmark;

    private void OnEnable()
    {
        GetLandmark();

        modalTitle.text = activeLandmark.Name;
        modalBonus.text = GetLandmarkTileBonus(activeLandmark.ID);
    }

    /// <summary>
    /// Builds text from the localized Bonus word, then ": +", the value, "% " and the bonus name,
    /// e.g. a BonusValue of 10 gives "+10% " before the name; value and bonus ID come from
    /// Game.LandmarkBonuses keyed by landmark ID.
    /// </summary>
    public static string GetLandmarkTileBonus(uint landmarkID)
    {
        Game.LandmarkBonus landmarkBonus = Game.LandmarkBonuses[landmarkID];
        return I2.Loc.ScriptLocalization.Bonus + ": " 
            + "+" + landmarkBonus.BonusValue + "% " + Bonuses.Names[landmarkBonus.BonusID];
    }

	private void GetLandmark()
	{
        if(GameManager.Instance.activeKingdomTile != null)
        {
            cacheResource = GameManager.Instance.activeKingdomTile.cacheResource;
            for (int i = 0; i < Game.KingdomLandmarks.Length; i++)
            {
                if (Game.KingdomLandmarks[i].Coordinates == cacheResource.GridPosition)
                {
                    activeLandmark = Game.KingdomLandmarks[i];
                }
            }
        }	
	}
}
