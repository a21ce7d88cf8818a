/*
 * Fills one row of the incoming-march list from an IncomingMarch: a localized description, the
 * clock time the march set out, an icon picked by march type, and the button's click target. Set
 * must run before OnClick or GoToMarch, since both read the march it stores. A gather march aimed
 * at a tile other than the player's castle marks the row as colliding, which wires the button to
 * GoToMarch; other rows open the incoming-march details window.
 */
using System;
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class UIIncomingMarchMenuItem : MonoBehaviour
{
	public UILabel description;
	public UILabel time;
    public UISprite icon;
    public UIButton incomingMarchButton;
	private bool willCollide;
	private IncomingMarch incomingMarch;

	public void Set(IncomingMarch incomingMarch)
	{
		this.incomingMarch = incomingMarch;

		// True only when the march has target coordinates and they differ from the player's castle
		// position; a march without coordinates gets the castle text.
		bool targetCastle = incomingMarch.HasTargetCoordinates &&
		                    incomingMarch.TargetCoordinates !=
		                    new Vector2((float) Game.Instance.User.X, (float) Game.Instance.User.Y);

		string descriptionText;
		if (targetCastle && !incomingMarch.IsWonderMarch)
		{

			switch (incomingMarch.MarchType)
			{
				case March.Type.Gather:
					descriptionText = ScriptLocalization.AttackTileColisionCourse.Replace("{COORDINATES}",
						Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(incomingMarch.TargetCoordinates));
					willCollide = true;
					break;
				default:
					descriptionText =
						ScriptLocalization.IncomingMarchTowardsTile;
					break;
			}
		}
		else
		{
			descriptionText =
						ScriptLocalization.IncomingMarchTowardsCastle;
			// {Player} becomes the wonder name for wonder marches and the user's name otherwise.
			descriptionText = descriptionText.Replace("{Player}", incomingMarch.IsWonderMarch ? ScriptLocalization.WonderName : Game.Instance.User.Name);
		}

		description.text = descriptionText;

		var date = DateTime.Now;
		// Subtracts the seconds already travelled (RealTime minus TimeLeft) from now, giving the
		// moment the march set out: with RealTime 300 and TimeLeft 120 the time shown is 180
		// seconds ago.
		date = date.Add(new TimeSpan(0, 0, -(this.incomingMarch.RealTime - this.incomingMarch.TimeLeft)));
		time.text = date.ToLocalTime().ToString();

		var incomingMarchWindow = incomingMarchButton.GetComponent<UIWindowButton>();
		if (willCollide)
		{
			EventDelegate.Set(incomingMarchButton.onClick, GoToMarch);
		}
		else
		{
			incomingMarchWindow.window = GameManager.Instance.uiWindows.incomingMarchDetails;
		}
		// Gather uses the attack icon too; a type not listed here keeps whatever sprite the icon
		// already has.
		if (incomingMarch.MarchType == March.Type.Attack)
		{
			icon.spriteName = "watchtower_attack_icon";
		}
		else if (incomingMarch.MarchType == March.Type.Scout)
		{
		    icon.spriteName = "watchtower_scout_icon";
        }
		else if (incomingMarch.MarchType == March.Type.Trade)
		{
		    icon.spriteName = "watchtower_trade_icon";
        }
		else if (incomingMarch.MarchType == March.Type.Rally)
		{
		    icon.spriteName = "watchtower_offensive_rally_icon";
        }
		else if (incomingMarch.MarchType == March.Type.RallyJoin)
		{
			icon.spriteName = "watchtower_defensive_rally_icon";
        }
        else if (incomingMarch.MarchType == March.Type.Reinforce)
		{
			icon.spriteName = "watchtower_reinforcements";
        }
		else if(incomingMarch.MarchType == March.Type.Gather)
		{
			icon.spriteName = "watchtower_attack_icon";
		}
	}

	public void OnClick()
	{
		GameManager.Instance.uiWindows.incomingMarchDetails.gameObject.GetComponent<UIIncomingMarchDetails>().SetIncomingMarch(incomingMarch);
	}

	public void GoToMarch()
	{
		var incomingMarchCoords = Game.Instance.Kingdoms.GetDisplayGridPosition(incomingMarch.TargetCoordinates);

		// Looks for one of the player's own marches ending on the same display tile as the
		// incoming march, then for that march's timer by MarchID.
		var marchesCache = GameManager.Instance.PlayerMarchesInfo.Find(x => Game.Instance.Kingdoms.GetDisplayGridPosition(x.CoordFinish) == incomingMarchCoords);
		var marchTimer = marchesCache != null ? Game.Instance.MarchTimers.Find(x => x.MarchID == marchesCache.MarchID) : null;

		if (incomingMarch.HasTargetCoordinates && marchesCache != null && marchTimer != null)
		{
			var totalTime = marchTimer.RealTime;
			// Interpolates linearly from the march's start to its finish by the share of its total
			// time already elapsed, so the map centres on where that march is now.
			Vector2 currentMachPosition = marchesCache.CoordInitMarch +
								   (totalTime - marchTimer.TimeLeft) / totalTime *
								   (marchesCache.CoordFinish - marchesCache.CoordInitMarch);

			var kingdomId = Game.Instance.Kingdoms.GetDisplayKingdomId(currentMachPosition);
			var position = Game.Instance.Kingdoms.GetDisplayGridPosition(currentMachPosition);

			GameManager.Instance.GoToMapCoordinates((int)position.x, (int)position.y, kingdomId);
		}
	}
}
