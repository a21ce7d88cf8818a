/*
 * Shows the cost, travel time and forest warning for scouting the active kingdom tile, and keeps
 * the scout button in step with whether resource 5 covers the cost. OnEnable computes all of this
 * once and then polls UpdateCostStatus every second until OnDisable. isScoutButtonEnabled records
 * the button state that both methods set, and StartScout passes it on.
 */
using System;
using UnityEngine;

public class UIScoutModal : MonoBehaviour
{
  public UILabel coordinatesLabel;

  public UILabel scoutCostValueLabel;
  public UILabel scoutDurationValueLabel;
  public UIWidget marchSlowWorningHolder;

  public UIButton scoutButton;
  private uint scoutCost;
  public bool isScoutButtonEnabled;
  
  public void OnEnable()
  {
    WorldTile worldTile = GameManager.Instance.activeKingdomTile;

    // The cost comes from the tile's watchtower level. For any other kind of cache resource,
    // scoutCost keeps its value from the last time the modal was enabled, or 0.
    if (worldTile.cacheResource is BuildingCacheResource) {
      BuildingCacheResource buildingCacheResource = worldTile.cacheResource as BuildingCacheResource;
      this.scoutCost = Game.Instance.Requirements.ConstructionRequirements.GetScoutCost((byte) buildingCacheResource.WatchtowerLevel);
    } else if (worldTile.cacheResource is GatheringCacheResource) {
      GatheringCacheResource gatheringCacheResource = worldTile.cacheResource as GatheringCacheResource;
      this.scoutCost = Game.Instance.Requirements.ConstructionRequirements.GetScoutCost((byte) gatheringCacheResource.WatchtowerLevel);
    }

    this.coordinatesLabel.text = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(worldTile.GetGridPosition());

    // An unaffordable cost gets one color tag and a disabled button and collider; an affordable
    // cost gets another tag and an enabled button.
    if (this.scoutCost > Game.Instance.getResource(5).Amount) {
      this.scoutCostValueLabel.text = "[D8004CFF]" + Utils.FormatNumber(this.scoutCost) + " " + I2.Loc.ScriptLocalization.SilverResource;
      this.scoutButton.GetComponent<Collider>().enabled = false;
      this.scoutButton.isEnabled = false;
      this.isScoutButtonEnabled = false;
    } else {
      this.scoutCostValueLabel.text = "[B5E121FF]" + Utils.FormatNumber(this.scoutCost) + " " + I2.Loc.ScriptLocalization.SilverResource;
      this.scoutButton.GetComponent<Collider>().enabled = true;
      this.scoutButton.isEnabled = true;
      this.isScoutButtonEnabled = true;
    }
    // A base speed of 2 is adjusted by the player's bonuses, with the hero's resting state passed
    // in, before the march time from the player's position to the tile is previewed.
    float speedModifier = 2f;
    speedModifier = Game.Instance.Bonuses.GetMarchRealSpeed(speedModifier, Game.Instance.HeroHandler.Hero.Status == Hero.HeroStatus.Resting, March.Type.None);
    float travelTime = March.GetMarchTotalTimePreview(new Vector2((float) Game.Instance.User.X, (float) Game.Instance.User.Y), GameManager.Instance.activeKingdomTile.GetGridPosition(), speedModifier);
    this.scoutDurationValueLabel.text = Utils.FormatTime(travelTime);

    if ((int) March.IntersectsForest(new Vector2((float) Game.Instance.User.X, (float) Game.Instance.User.Y), GameManager.Instance.activeKingdomTile.GetGridPosition()) != 0) {
      NGUITools.SetActive(this.marchSlowWorningHolder.gameObject, true);
    } else {
      NGUITools.SetActive(this.marchSlowWorningHolder.gameObject, false);
    }

    InvokeRepeating("UpdateCostStatus", 0.001f, 1f);
  }

  public void OnDisable()
  {
    CancelInvoke("UpdateCostStatus");
  }

  private void UpdateCostStatus()
  {
    // Each branch runs only when affordability differs from the recorded button state, so the
    // label and button are rewritten only on a change and not every second.
    if (scoutCost > Game.Instance.getResource(5).Amount && isScoutButtonEnabled)
    {
      this.scoutCostValueLabel.text = "[D8004CFF]" + Utils.FormatNumber(this.scoutCost) + " " + I2.Loc.ScriptLocalization.SilverResource + "[-]";
      this.scoutButton.GetComponent<Collider>().enabled = false;
      this.scoutButton.isEnabled = false;
      this.isScoutButtonEnabled = false;
    }
    if (scoutCost <= Game.Instance.getResource(5).Amount && !isScoutButtonEnabled)
    {
      this.scoutCostValueLabel.text = "[B5E121FF]" + Utils.FormatNumber(this.scoutCost) + " " + I2.Loc.ScriptLocalization.SilverResource + "[-]";
      this.scoutButton.GetComponent<Collider>().enabled = true;
      this.scoutButton.isEnabled = true;
      this.isScoutButtonEnabled = true;
    }
  }

  public void StartScout()
  {
    GameManager.Instance.StartScout(isScoutButtonEnabled);
  }
}
