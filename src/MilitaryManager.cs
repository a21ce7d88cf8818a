/*
 * Static entry points that check the currently selected kingdom tile and the player's state before
 * opening teleport, scout, attack, reinforce or rally flows. Each reads
 * GameManager.Instance.activeKingdomTile, which must be set before these methods run, and either
 * shows an error notification or modal and returns, or opens the next window. Teleport and scout
 * build a confirmation modal whose OK callback checks marches, research and items again at click
 * time. Scout, castle attacks and rallies set GameManager.Instance.ExecuteAfterHideAll to
 * OpenTilePopup before opening their window.
 */
using System.Linq;
using UnityEngine;

public class MilitaryManager : MonoBehaviour
{
    public static void StartTeleport()
    {
        MapCacheResource cacheResource = GameManager.Instance.activeKingdomTile.cacheResource;
        // The player's real kingdom comes from the user's map coordinates, and the destination's
        // comes from the selected tile's grid position.
        int playerActualKingdomId = Game.Instance.Kingdoms.GetRealKingdomId(new Vector2(Game.Instance.User.X, Game.Instance.User.Y));
        int destinationKingdomId = Game.Instance.Kingdoms.GetRealKingdomId(cacheResource.GridPosition);
        
        bool isInEventWithDestinationKingdom = false;
        
        // Takes the first KvK event in which either side is the user's own or original kingdom;
        // the cast is reached only after the type check, because && stops at the first false test.
        var kingdomEvent = Game.Instance.GameEvents.FirstOrDefault(x => x.GameEventType == GameEvent.EventType.KVKEvent
                                                                && (((KvKGameEvent)x).MyKingdom == Game.Instance.User.MyOrOriginalRealKingdom || ((KvKGameEvent)x).OtherKingdom == Game.Instance.User.MyOrOriginalRealKingdom));
        
        if (kingdomEvent != null)
        {
            // In a KvK event, the destination counts as shared only for a kill event whose two
            // sides include the destination kingdom.
            isInEventWithDestinationKingdom = kingdomEvent.IsKillEvent()
              && (destinationKingdomId == (kingdomEvent as KvKGameEvent).OtherKingdom || destinationKingdomId == (kingdomEvent as KvKGameEvent).MyKingdom);
        }
        else
        {
            // With no event, this is true only when the user is away from their own or original
            // kingdom and the destination is that kingdom. For example, original 12, current 30,
            // destination 12 gives true.
            isInEventWithDestinationKingdom = Game.Instance.User.MyOrOriginalRealKingdom != Game.Instance.User.KingdomId && Game.Instance.User.MyOrOriginalRealKingdom == destinationKingdomId;
        }
       
        // The move is blocked only when all three hold. For example, with no beginner teleports,
        // player kingdom 5, destination 9 and no shared event, the error modal is shown; with
        // destination 5 the flow goes on.
        if ( !Game.Instance.Items.AreBeginnerTeleportsAvailable() && playerActualKingdomId != destinationKingdomId && !isInEventWithDestinationKingdom)
        {
            GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.Teleport, string.Empty, I2.Loc.ScriptLocalization.CantTeleportToOtherKingdomsWithoutBeginnerTeleport, true);
            return;
        }

        // The OK callback runs when the player confirms, so its checks use the state at that
        // moment rather than when the modal opened.
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
            {
                MetricsManagerHandler.Log_ActionCityView("Teleport","Incoming Marches Modal OK button");
                
                // Any single outgoing march, gathering, active reinforcement or offensive rally
                // makes the sum positive and blocks the teleport.
                if (GameManager.Instance.PlayerMarchesInfo.Count + GameManager.Instance.PlayerGatheringsInfo.Count + Game.Instance.ActiveReinforcements.Count + MarchManager.Instance.OffensiveRalliesInvolved > 0)
                {
                    GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.Teleport, string.Empty, I2.Loc.ScriptLocalization.ActiveMarchesTeleportPopUp, true);
                }
                else
                {
                    // A null result means the player owns no teleport item.
                    ItemTeleport teleport = Game.Instance.Items.GetTeleportItem();
                    if (teleport == null)
                    {
                        GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.Teleport, I2.Loc.ScriptLocalization.ActionNotCompleted, I2.Loc.ScriptLocalization.YouDoNotHaveATeleportItem, true);
                    }
                    else
                    {
                        GameManager.Instance.StartTeleport(teleport);
                    }
                }
            }, () => { 
                GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                MetricsManagerHandler.Log_ActionCityView("Teleport","Incoming Marches Modal Cancel button");
            }, I2.Loc.ScriptLocalization.Teleport, I2.Loc.ScriptLocalization.AreYouSureTeleportPopUp);

        // The modal is shown only after SetValues has set its callbacks and texts.
        UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
    }

    public static void StartScout()
    {
        // A null tile skips the target checks below, and scouting goes on to the shield and march
        // checks.
        WorldTile wt = GameManager.Instance.activeKingdomTile;
        if (wt != null)
        {
            if (wt.cacheResource is CastleCacheResource)
            {
                CastleCacheResource castle = wt.cacheResource as CastleCacheResource;
                if (castle.HasShield)
                { 
                    UINotification.Instance.Show(I2.Loc.ScriptLocalization.CantScoutUserHasShieldTitle, I2.Loc.ScriptLocalization.CantScoutUserHasShieldDescription, "error_icon");
                    return;
                }
            }
            else if (wt.cacheResource is WonderCacheResource)
            {
                WonderCacheResource wonder = wt.cacheResource as WonderCacheResource;
                // An inactive wonder uses the same shield notification texts as a shielded castle.
                if (wonder.Status == WonderCacheResource.WonderStatus.NotActive)
                {
                    UINotification.Instance.Show(I2.Loc.ScriptLocalization.CantScoutUserHasShieldTitle, I2.Loc.ScriptLocalization.CantScoutUserHasShieldDescription, "error_icon");
                    return;   
                }
                else if (Game.Instance.User.AllianceId == 0)
                {
                    GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.Error, string.Empty, I2.Loc.ScriptLocalization.WonderNoticeNoAllianceScout, true);
                    return;
                }
            }
        }
        
        // OpenTilePopup is queued first and is cleared to None only on the shield-warning path.
        GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.OpenTilePopup;
        bool hasShield = false;
        
        // The player's own peace shield counts only while its TimeLeft is above zero, so an
        // expired booster that is still in the list does not trigger the warning.
        Booster shieldBooster =  Game.Instance.ActiveBoosts.Find(x => x.IsPeaceShield());
        if (shieldBooster != null && shieldBooster.TimeLeft > 0)
        {
            hasShield = true;
        }
        
        
        if(hasShield)
        {
            GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.None;
            // The OK callback repeats the same march-slot and research checks used on the
            // no-shield path below.
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
            () =>
            {
                if (MarchManager.Instance.NrOfAvailableMarchesLeft > 0)
                {
                    // Scouting needs the research at index 10 to be at least level 1.
                    if (Game.Instance.Researches[10].CurrentLevel > 0)
                    {
                        UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.scoutModal.gameObject);
                    }
                    else
                    {
                        GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.ConditionsNotMet, I2.Loc.ScriptLocalization.ResearchScouting, I2.Loc.ScriptLocalization.ResearchScoutingDescription);
                    }
                }
                else
                {
                    GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.MaxMarchCapacityReached, string.Empty, I2.Loc.ScriptLocalization.MaxMarchCapacityReachedDescription);
                }
            }, 
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal,
            I2.Loc.ScriptLocalization.ActiveShieldPopUp,
            I2.Loc.ScriptLocalization.ActiveShieldPopUpDescription);
            
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        }
        else if (MarchManager.Instance.NrOfAvailableMarchesLeft > 0)
        {
            if (Game.Instance.Researches[10].CurrentLevel > 0)
            {
                UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.scoutModal.gameObject);
            }
            else
            {
                GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.ConditionsNotMet, I2.Loc.ScriptLocalization.ResearchScouting, I2.Loc.ScriptLocalization.ResearchScoutingDescription);
            }
        }
        else
        {
            GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.MaxMarchCapacityReached, string.Empty, I2.Loc.ScriptLocalization.MaxMarchCapacityReachedDescription);
        }
    }

    public static void ShowAttackWindow()
    {
        March.Type type = March.Type.None;
        
        // Unlike StartScout, a null tile ends the call without opening anything.
        WorldTile wt = GameManager.Instance.activeKingdomTile;

        if (wt == null)
        {
            return;
        }
        
        if (wt.cacheResource is CastleCacheResource)
        {
            CastleCacheResource cityResource = wt.cacheResource as CastleCacheResource;
            if (cityResource != null && cityResource.HasShield)
            { 
                UINotification.Instance.Show(I2.Loc.ScriptLocalization.CantAttackUserHasShieldTitle, I2.Loc.ScriptLocalization.CantAttackUserHasShieldDescription, "error_icon");
                return;
            }
            // OpenTilePopup is queued only for castle targets, after the shield check passes.
            GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.OpenTilePopup;
        }
        else if (wt.cacheResource is WonderCacheResource)
        {
            WonderCacheResource wonder = wt.cacheResource as WonderCacheResource;
            if (wonder.Status == WonderCacheResource.WonderStatus.NotActive)
            {
                // Appends "*" to the reused shield title for inactive wonders.
                UINotification.Instance.Show(I2.Loc.ScriptLocalization.CantScoutUserHasShieldTitle + "*", I2.Loc.ScriptLocalization.CantScoutUserHasShieldDescription, "error_icon");
                return;  
            }
            else if (Game.Instance.User.AllianceId == 0)
            {
                GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.Error, string.Empty, I2.Loc.ScriptLocalization.WonderNoticeNoAllianceAttack, true);
                return ;
            }
        }
        // Opens the troop window with type None and zero coordinates, whatever the target.
        GameManager.Instance.ShowSelectMarchTroopsWindow(type, Vector2.zero);
    }

	public static void ShowReinforceWindow( Vector2 targetCoordinates, uint targetEmbasyCapacity )
	{
		// Passes the target's coordinates and embassy capacity through to the troop selection
		// window.
		GameManager.Instance.ShowSelectMarchTroopsWindow( March.Type.Reinforce, targetCoordinates, targetEmbasyCapacity );
	}

    public static void ShowRallyWindow()
    {
        // The queue action is set before the window opens.
        GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.OpenTilePopup;
        GameManager.Instance.ShowSelectMarchTroopsWindow(March.Type.RallyStart, Vector2.zero);
    }
}
