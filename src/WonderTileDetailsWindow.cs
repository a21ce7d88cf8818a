/*
 * Shows the details of a wonder tile: kingdom and coordinates, the king and alliance when it has
 * an owner, a status countdown, and the buttons that fit the viewer. OnEnable starts
 * ShowWhenReady, which waits for the active tile's data, fills the labels, starts a one-second
 * UpdateTimer for a timed status and calls SetupVisuals. UpdateTimer redraws the status text and
 * hides the window once the expiry passes. OpenRally runs CheckRallyButtonStatus before opening
 * the rally window, and the other public methods open the attack, scout, reinforcement and titles
 * views.
 */
using System;
using System.Collections;
using UnityEngine;

public class WonderTileDetailsWindow : MonoBehaviour
{
  public UILabel kingdomLabel;
  public UILabel coordinatesLabel;
  public UILabel kingLabel;
  public UILabel allianceLabel;
  public UILabel statusLabel;
  public UILabel noOwnerLabel;
  public GameObject ownedLabelsHolder;
  public GameObject ownedButtonsHolder;
  public GameObject notOwnedButtonsHolder;
  public UIButton attackButton;
  public UIButton scoutButton;
  public UIButton rallyButton;

  WonderCacheResource cacheResource;

  void OnEnable()
  {
    this.StartCoroutine(this.ShowWhenReady());
  }

  void OnDisable()
  {
    this.CancelInvoke("UpdateTimer");
  }

  IEnumerator ShowWhenReady()
  {
    if (GameManager.Instance.activeKingdomTile != null)
    {
      // Polls every 0.3 s, blocking the UI, until the active tile's cache resource is a
      // WonderCacheResource. If the active tile is null, nothing is shown at all.
      while (!(GameManager.Instance.activeKingdomTile.cacheResource is WonderCacheResource))
      {
        GameManager.Instance.BlockUI();
        yield return new WaitForSeconds(0.3f);
      }
      GameManager.Instance.UnBlockUI();

      cacheResource = GameManager.Instance.activeKingdomTile.cacheResource as WonderCacheResource;
      bool hasOwner = (cacheResource.KingId != 0);
      // A tile counts as the viewer's only when it has a king and a nonzero alliance id equal to
      // the user's, so it never counts for a user with alliance id 0.
      bool isMine = hasOwner && cacheResource.AllianceID != 0 && cacheResource.AllianceID == Game.Instance.User.AllianceId;

      string kingdomName = Game.Instance.Kingdoms.GetDisplayKingdomName(cacheResource.GridPosition);
      this.kingdomLabel.text = I2.Loc.ScriptLocalization.Kingdom + ": " + kingdomName;
      this.coordinatesLabel.text = I2.Loc.ScriptLocalization.KingdomCoord + " " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(cacheResource.GridPosition);

      // Cancels any running timer first, so a second repeating UpdateTimer is not stacked on top
      // of it.
      this.CancelInvoke("UpdateTimer");
      switch (cacheResource.Status)
      {
      case WonderCacheResource.WonderStatus.Protected:
        this.statusLabel.text = I2.Loc.ScriptLocalization.WonderStatusProtected + " " + Utils.FormatTimeFriendly(Utils.GetTimeLeft(cacheResource.ExpireAt));
        this.StartTimer();
        break;

      case WonderCacheResource.WonderStatus.Contested:
        // DateTime.MinValue marks a contested wonder with no expiry. It gets a text without a
        // countdown and no timer, because UpdateTimer would close the window at once, as MinValue
        // is always before now.
        if (cacheResource.ExpireAt == System.DateTime.MinValue)
        {
          this.statusLabel.text = I2.Loc.ScriptLocalization.WonderStatusContestedNoTimer;
        }
        else
        {
          this.statusLabel.text = I2.Loc.ScriptLocalization.WonderStatusContested + " " + Utils.FormatTime(Utils.GetTimeLeft(cacheResource.ExpireAt));
          this.StartTimer();
        }
        break;

      // Other statuses leave the status label unchanged and start no timer.
      default:
        break;
      }

      if (hasOwner)
      {
        this.kingLabel.text = I2.Loc.ScriptLocalization.WonderKing.Replace("{NAME}", cacheResource.KingName);
        // The acronym and the name are joined with nothing between them before they replace the
        // {NAME} placeholder.
        this.allianceLabel.text = I2.Loc.ScriptLocalization.WonderAlliance.Replace("{NAME}", cacheResource.AllianceAcronym + cacheResource.AllianceName);
      }

      this.SetupVisuals(isMine, hasOwner, cacheResource.Status == WonderCacheResource.WonderStatus.Protected, Game.Instance.User.DisplayKingdomId == Game.Instance.Kingdoms.GetDisplayKingdomId(cacheResource.GridPosition));
    }
  }

  void UpdateTimer()
  {
    // Server time is the local UTC clock plus Game.Instance.TimeOffset. Once the expiry is
    // reached, the window deactivates itself, which also runs OnDisable.
    System.DateTime UTCtime = System.DateTime.UtcNow + Game.Instance.TimeOffset;
    TimeSpan duration = cacheResource.ExpireAt - UTCtime;

    if (cacheResource.ExpireAt <= UTCtime)
    {
      CancelInvoke("UpdateTimer");
      this.gameObject.SetActive(false);
      return;
    }
    
    switch (cacheResource.Status)
    {
    case WonderCacheResource.WonderStatus.Protected:
      this.statusLabel.text = I2.Loc.ScriptLocalization.WonderStatusProtected + " " + Utils.FormatTimeFriendly(Utils.GetTimeLeft(cacheResource.ExpireAt));
      break;

    case WonderCacheResource.WonderStatus.Contested:
      if (cacheResource.ExpireAt == System.DateTime.MinValue)
      {
        this.statusLabel.text = I2.Loc.ScriptLocalization.WonderStatusContestedNoTimer;
      }
      else
      {
        this.statusLabel.text = I2.Loc.ScriptLocalization.WonderStatusContested + " " + Utils.FormatTime(Utils.GetTimeLeft(cacheResource.ExpireAt));
      }
      break;

    default:
      break;
    }
  }

  void StartTimer()
  {
    InvokeRepeating("UpdateTimer", 0.001f, 1);
  }

  void SetupVisuals(bool isMine, bool hasOwner, bool isProtected, bool isSameKingdom)
  {
    NGUITools.SetActive(this.noOwnerLabel.gameObject, !hasOwner);
    NGUITools.SetActive(this.ownedLabelsHolder.gameObject, hasOwner);

    NGUITools.SetActive(this.ownedButtonsHolder.gameObject, isMine);
    NGUITools.SetActive(this.notOwnedButtonsHolder.gameObject, !isMine);

    // The attack, scout and rally buttons are shown only for tiles that are not the viewer's. They
    // are enabled only when the wonder is not protected and lies in the user's own display
    // kingdom.
    if (!isMine)
    {
      attackButton.isEnabled = !isProtected && isSameKingdom;
      scoutButton.isEnabled = !isProtected && isSameKingdom;
      rallyButton.isEnabled = !isProtected && isSameKingdom;
    }

    UIPanel panel = this.GetComponent<UIPanel>();
    // The bottom edge sits at the vertical middle of the anchor target, offset by -268 when the
    // tile is the viewer's and by -334 otherwise.
    panel.bottomAnchor.Set(0.5f, isMine ? -268 : -334);
    panel.ResetAndUpdateAnchors();
  }

  public void OpenRally()
  {
    if (CheckRallyButtonStatus())
    {
      MilitaryManager.ShowRallyWindow();
    }
  }

  private bool CheckRallyButtonStatus()
  {
    // Checks run in order, and only the first failure shows its notification. With no cache
    // resource loaded, every check is skipped and the rally window opens.
    bool result = true;

    if (cacheResource != null)
    {
      if (!Game.Instance.hasHallOfWarBuilding)
      {
        UINotification.Instance.Show(I2.Loc.ScriptLocalization.RallyPointNoBuildingTitle, I2.Loc.ScriptLocalization.RallyPointNoBuildingMessage, "error_icon");
        result = false;
      }
      else if (!Game.Instance.User.IsInAlliance)
      {
        UINotification.Instance.Show(I2.Loc.ScriptLocalization.RallyJoinAlliancePopUpTitle, I2.Loc.ScriptLocalization.RallyJoinAlliancePopUpMessage, "error_icon");
        result = false;
      }
      else if (Game.Instance.Rallies.ContainsKey((uint)Game.Instance.User.Id))
      {
        UINotification.Instance.Show(I2.Loc.ScriptLocalization.OneRallyPerPlayerTitle, I2.Loc.ScriptLocalization.OneRallyPerPlayerMessage, "error_icon");
        result = false;
      }
      else if (CheckTargetForAllianceRally((uint)cacheResource.OwnerID))
      {
        UINotification.Instance.Show(I2.Loc.ScriptLocalization.OneRallyPerPlayerPerAllianceTitle, I2.Loc.ScriptLocalization.OneRallyPerPlayerPerAllianceMessage, "error_icon");
        result = false;
      }
      else if (cacheResource.Status == WonderCacheResource.WonderStatus.Protected)
      {
        UINotification.Instance.Show(I2.Loc.ScriptLocalization.CantAttackUserHasShieldTitle, I2.Loc.ScriptLocalization.CantAttackUserHasShieldDescription, "error_icon");
        result = false;
      }
    }

    return result;
  }

  private bool CheckTargetForAllianceRally(uint targetID)
  {
    bool result = false;
    // True when any rally owned by the user's alliance targets the war zone's center coordinates.
    foreach (var rally in Game.Instance.Rallies)
    {
      if (rally.Value.Owner.AllianceId == Game.Instance.User.AllianceId && rally.Value.Target.DisplayCoordinates == WarZone.GetCenterDisplayCoordinates())
      {
        result = true;
      }
    }
    return result;
  }

  public void ShowAttackSelectTroops()
  {
    MilitaryManager.ShowAttackWindow();
  }

  public void StartScout()
  {
    MilitaryManager.StartScout();
  }

  public void SendReinforcements()
  {
    UIWindow.Show(GameManager.Instance.uiWindows.uiWonderReinforcementsView, true);
  }

  public void OpenTitlesView()
  {
    UIWindow.ShowClean(GameManager.Instance.uiWindows.uiWonderView, true);
  }
  
}
