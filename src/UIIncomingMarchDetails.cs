/*
 * Shows the details of one march heading toward the player and reveals more as the watchtower
 * level rises. SetIncomingMarch must be called before the panel is enabled. OnEnable hides every
 * field and destroys the rows from the previous showing. If a watchtower exists, it then turns on
 * sections at level thresholds from 1 to 21: banner text, march type, sender name and coordinates,
 * a progress bar refreshed each second by EnableProgressBar, alliance, troop count, troop rows,
 * lord, research rows, and a button that moves the map to the sender.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

using I2.Loc;

using SimpleJson;

public class UIIncomingMarchDetails : MonoBehaviour {
	public UIGrid grid;
	public UILabel incomingMarchText;
	public UILabel playerName;
	public UILabel allianceName;
	public UILabel playerCoordinates;
	public UILabel marchType;
	public UISprite marchTypeIcon;
	public UIProgressBar marchProgressBar;
	public UILabel marchProgressBarText;
	public UILabel attackingTroops;

	[Header("Lord indicators")]
	public UILabel heroLevel;
	public UILabel heroName;
	public GameObject heroInBattle;
	public GameObject noHero;

	[Space(10)]
	public GameObject researchHeader;
	public UIButton seeEnemyButton;

	public GameObject troopsHeader;
	public GameObject incomingTroopsPrefab;

	private IncomingMarch incomingMarch;

	/// <summary>
	/// Rows created through AddRow are kept here so that the next OnEnable can destroy them.
	/// </summary>
	private List<GameObject> listOfDeletableItems = new List<GameObject>();

	public void SetIncomingMarch(IncomingMarch iMarch)
	{
		incomingMarch = iMarch;
	}

	public void OnEnable()
	{
		// Stops any progress polling left from an earlier showing before the level 7 section may
		// start a new one.
		CancelInvoke("EnableProgressBar");
		
		// A value of -1 means there is no watchtower, and then every field stays hidden.
		int watchtowerTileId = Game.Instance.GetWatchtowerTileId();


		incomingMarchText.gameObject.SetActive(false);
		playerName.gameObject.SetActive(false);
		allianceName.gameObject.SetActive(false);
		playerCoordinates.gameObject.SetActive(false);
		marchType.gameObject.SetActive(false);
		marchTypeIcon.gameObject.SetActive(false);
		marchProgressBar.gameObject.SetActive(false);
		marchProgressBarText.gameObject.SetActive(false);
		seeEnemyButton.gameObject.SetActive(false);

		troopsHeader.SetActive(false);
		heroInBattle.gameObject.SetActive(false);
		noHero.gameObject.SetActive(false);
		researchHeader.SetActive(false);
	

		// Destroy all added elements from the previous times this panel was shown
		foreach (GameObject iterator in listOfDeletableItems)
		{
			NGUITools.Destroy(iterator);
		}
		listOfDeletableItems = new List<GameObject>();
		
		// For wonder marches, the banner names the wonder instead of the player.
		string playerOrDefenderName = (incomingMarch.IsWonderMarch)? I2.Loc.ScriptLocalization.WonderName : Game.Instance.User.Name;
		
		if (watchtowerTileId != -1)
		{
			Building watchtower = Game.Instance.GetBuilding(watchtowerTileId);
			int watchTowerLevel = watchtower.Level;

				// Castle and watchtower levels
				if (watchTowerLevel >= 1)
				{
					incomingMarchText.gameObject.SetActive(true);
					string incomingMarchString = I2.Loc.ScriptLocalization.IncomingMarchTowardsCastle;
					incomingMarchString = incomingMarchString.Replace("{Player}", playerOrDefenderName);
					incomingMarchText.text = incomingMarchString;
				}
				
				// Watchtower level 3
				if (watchTowerLevel >= 3)
				{
					// At level 3 and above, this banner replaces the level 1 banner with one that
					// also names the march type.
					marchType.gameObject.SetActive(true);
					marchTypeIcon.gameObject.SetActive(true);
					string marchTypeWords;
					
					// Each case sets the type label, the icon and the word inserted into the
					// banner. RallyJoin and both reinforce types use the reinforce title but
					// differ in icon. Any other type shows placeholder text and inserts an empty
					// word.
					switch (incomingMarch.MarchType)
					{
						case March.Type.Attack:
							marchType.text = I2.Loc.ScriptLocalization.MarchType + ": " + I2.Loc.ScriptLocalization.MarchTypeAttack;
							marchTypeIcon.spriteName = "watchtower_attack_icon";
							marchTypeWords = I2.Loc.ScriptLocalization.MarchTypeAttack;
							break;
					case March.Type.Scout:
							marchType.text = I2.Loc.ScriptLocalization.MarchType + ": "+I2.Loc.ScriptLocalization.MarchTypeScout;
							marchTypeIcon.spriteName = "watchtower_scout_icon";
							marchTypeWords = I2.Loc.ScriptLocalization.MarchTypeScout;
							break;
					case March.Type.Rally:
							marchType.text = I2.Loc.ScriptLocalization.MarchType + ": "+I2.Loc.ScriptLocalization.Rally;
							marchTypeIcon.spriteName = "watchtower_offensive_rally_icon";
							marchTypeWords = I2.Loc.ScriptLocalization.Rally;
							break;
						case March.Type.RallyJoin:
							marchType.text = I2.Loc.ScriptLocalization.MarchType + ": " + I2.Loc.ScriptLocalization.ReinforceWindowTitle;
							marchTypeIcon.spriteName = "watchtower_defensive_rally_icon";
							marchTypeWords = I2.Loc.ScriptLocalization.ReinforceWindowTitle;
							break;
						case March.Type.Reinforce:
						// Reinforcements on their way back share the reinforce text and icon.
						case March.Type.ReturningReinforce:
							marchType.text = I2.Loc.ScriptLocalization.MarchType + ": " +I2.Loc.ScriptLocalization.ReinforceWindowTitle;
							marchTypeIcon.spriteName = "watchtower_reinforcements";
							marchTypeWords = I2.Loc.ScriptLocalization.ReinforceWindowTitle;
							break;
					case March.Type.Trade:
							marchType.text = I2.Loc.ScriptLocalization.MarchType + ": " +I2.Loc.ScriptLocalization.MarchTypeTrade;
							marchTypeIcon.spriteName = "watchtower_trade_icon";
							marchTypeWords = I2.Loc.ScriptLocalization.MarchTypeTrade;
							break;
						default:
							marchType.text = I2.Loc.ScriptLocalization.MarchType  + ": NOT SET";
							marchTypeIcon.spriteName = "spritename";
							marchTypeWords = string.Empty;
							break;
					}
					
					string incomingMarchString = I2.Loc.ScriptLocalization.IncomingMarchDetailsBannerText2;
					incomingMarchString = incomingMarchString.Replace("{MarchType}", marchTypeWords);
					incomingMarchString = incomingMarchString.Replace("{Player1}",  playerOrDefenderName);
					incomingMarchText.text = incomingMarchString;
				}
				
				// Watchtower level 5
				if (watchTowerLevel >= 5)
				{
					playerName.gameObject.SetActive(true);
					playerCoordinates.gameObject.SetActive(true);
					playerName.text = I2.Loc.ScriptLocalization.UserName + ": " + incomingMarch.PlayerName;
					
					// The sender's coordinates are converted to their display form, including the
					// kingdom.
					playerCoordinates.text =  I2.Loc.ScriptLocalization.KingdomCoord + ": " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(incomingMarch.PlayerCoordinates);

				}
				
				// Watchtower level 7
				if (watchTowerLevel >= 7)
				{
					marchProgressBar.gameObject.SetActive(true);
					marchProgressBarText.gameObject.SetActive(true);
					// The first progress update comes almost at once, then one follows each
					// second.
					InvokeRepeating("EnableProgressBar",0.001f, 1f);
				}
				
				// Watchtower level 9
				if (watchTowerLevel >= 9 && !string.IsNullOrEmpty(incomingMarch.AllianceName))
				{
					allianceName.gameObject.SetActive(true);
					// When an acronym is present, it appears in angle brackets right before the
					// alliance name. The whole line appears only if the march carries an alliance
					// name.
					allianceName.text =  I2.Loc.ScriptLocalization.Alliance + ": " + ((string.IsNullOrEmpty(incomingMarch.AllianceAcronym))? string.Empty : "<" + incomingMarch.AllianceAcronym + ">" ) +  incomingMarch.AllianceName;
				}
				
				// Watchtower level 11
				if (watchTowerLevel >= 11)
				{
					troopsHeader.SetActive(true);
					
					// The "~" marks an approximate count. At level 15 and above, attack and rally
					// marches overwrite it with the count without the "~".
					attackingTroops.text = "~" + Utils.FormatNumber((long)incomingMarch.AttackingTroopsNumber);
				}
				
				// Watchtower level 13
				if (watchTowerLevel >= 13)
				{
					// Troop rows are built only for attack, rally and reinforce marches.
					if (incomingMarch.MarchType == March.Type.Attack || incomingMarch.MarchType == March.Type.Rally || incomingMarch.MarchType == March.Type.Reinforce)
					{

						Dictionary<string, string> listOfTroopsByType;
						if (watchTowerLevel < 15)
						{
							// Watchtower level between 13 and 14
							listOfTroopsByType  = incomingMarch.GetTroopsTypesBasic();

						}
						else
						{
							// Watchtower level 15 or higher
							listOfTroopsByType = incomingMarch.GetTroopsTypesAdvanced();
						}

						int i = 0;
						foreach (KeyValuePair<string, string> entry in listOfTroopsByType)
						{
							i++;
							// Rows anchor to the UIPanel two levels above the grid.
							GameObject temp = AddRow(grid, incomingTroopsPrefab, grid.transform.parent.parent.GetComponent<UIPanel>());
							
							temp.name = "8. Troop";
							
							UIRowListing rowListing = temp.GetComponent<UIRowListing>();

							if (watchTowerLevel >= 15)
							{
								// At level 15 and above, each row also shows the tier value and a
								// sprite named tier plus "_roman_small" from the UI atlas. Below
								// that, it shows only the troop name and a generic sprite.
								int tierValue = TroopTypes.GetTierFromName(entry.Key);
								rowListing.Set(entry.Key, entry.Value, tierValue + "_roman_small", TextureHandler.Instance.uiAtlas.Reference);

							}
							else
							{
								rowListing.Set(entry.Key, string.Empty, "more_profile");
								
							}
							listOfDeletableItems.Add(temp);
						}
					}
				}

						// Watchtower level 15
						if (watchTowerLevel >= 15)
						{
							// According to type, following watchtower level 15 information is shown
							if (incomingMarch.MarchType == March.Type.Attack || incomingMarch.MarchType == March.Type.Rally)
							{

								// The lord section is shown only for attack and rally marches. The
								// lord's level appears only from watchtower level 17.
								if (incomingMarch.HeroInBattle)
								{
									heroInBattle.gameObject.SetActive(true);
									if (watchTowerLevel >= 17)
									{
										heroLevel.text = I2.Loc.ScriptLocalization.HeroLevel + ": " + incomingMarch.HeroLevel;
									}
									else
									{
										heroLevel.text = string.Empty;
									}
									// The LordName template's {NAME} placeholder takes the
									// sender's player name.
									heroName.text = I2.Loc.ScriptLocalization.LordName.Replace("{NAME}", incomingMarch.PlayerName);
								}
								else
								{
									noHero.gameObject.SetActive(true);
								}
								// Replaces the approximate level 11 count with the count formatted
								// without the "~".
								attackingTroops.text = Utils.FormatNumber((long)incomingMarch.AttackingTroopsNumber);
							}

							// Research
							if (watchTowerLevel >= 19)
							{
						// Research rows appear from level 19, for attack and rally marches only.
						if (incomingMarch.MarchType == March.Type.Attack || incomingMarch.MarchType == March.Type.Rally)
						{
								researchHeader.SetActive(true);

								foreach (KeyValuePair<string, JSONNode> researchInfo in incomingMarch.MilitaryResearches.NodesWithKeys)
								{
									// Each entry's key is a research id, stored as a string, and
									// its value is that research's level. The id indexes the names
									// and sprite-id arrays.
									int researchId = Convert.ToInt32(researchInfo.Key);
									int researchLevel = ConvertJson.ToInt32(researchInfo.Value);
									
									GameObject temp = AddRow(grid, incomingTroopsPrefab, grid.transform.parent.parent.GetComponent<UIPanel>());
									
									temp.name = "99. Research";
									
									UIRowListing rowListing = temp.GetComponent<UIRowListing>();
									
									rowListing.Set(ResearchTypes.names[researchId], I2.Loc.ScriptLocalization.Level + " " + researchLevel, ResearchTypes.stringId[researchId], TextureHandler.Instance.researchAtlas.Reference);
									listOfDeletableItems.Add(temp);
								}
						}
							}

							if (watchTowerLevel >= 21)
							{
						if (incomingMarch.MarchType == March.Type.Attack || incomingMarch.MarchType == March.Type.Rally)
						{
								// The see-enemy button appears from level 21, for attack and rally
								// marches only.
								seeEnemyButton.gameObject.SetActive(true);
							}
						}
						}
					
					// Lays out all the troop and research rows added above. It runs only when a
					// watchtower exists.
					grid.Reposition();
			
		}

	}
	
	/// <summary>
	/// Creates a row under the grid and anchors it to the given panel, inset 45 on the left and 60
	/// on the right. The prefab needs a UIWidget component.
	/// </summary>
	private GameObject AddRow(UIGrid grid, GameObject prefab, UIPanel anchorObject)
	{
		GameObject temp = NGUITools.AddChild(grid.gameObject, prefab);
		UIWidget rowWidget = temp.GetComponent<UIWidget>();
		rowWidget.leftAnchor.target = anchorObject.transform;
		rowWidget.leftAnchor.absolute = 45;
		rowWidget.rightAnchor.target = anchorObject.transform;
		rowWidget.rightAnchor.absolute = -60;
		rowWidget.ResetAndUpdateAnchors();
		
		return temp;
		
	}
	
	public void OnDisable()
	{
		// Probably not needed as on enable already cancels events
		CancelInvoke("EnableProgressBar");
	}

	void EnableProgressBar()
	{

		// This is set to true when this march's id is still in the player's incoming march list.
		bool marchArrived = false;
		
		List<IncomingMarch> marches = GameManager.Instance.PlayerIncomingMarches;
		foreach (IncomingMarch march in marches)
		{
			if (march.Id == incomingMarch.Id)
			{
				marchArrived = true;
				break;
			}
		}

		// If the march is no longer in the list while time still remains, the bar resets to 0,
		// shows "March Finished" and stops polling.
		if (!marchArrived && incomingMarch.TimeLeft > 0)
		{
			marchProgressBar.value = 0f;
			marchProgressBarText.text = "March Finished";
			CancelInvoke("EnableProgressBar");
			return;
		}
		else
		{
			// The fill is the elapsed fraction of the travel time. For example, with 30 s left of
			// 120 s the fill is 1 − 0.25 = 0.75, and the text shows the time left over the full
			// time.
			marchProgressBar.value = 1f - (((float)incomingMarch.TimeLeft) / ((float)incomingMarch.RealTime));
			marchProgressBarText.text =  I2.Loc.ScriptLocalization.TimeUntillArival + ": " + Utils.FormatTime(incomingMarch.TimeLeft) + " / " + Utils.FormatTime(incomingMarch.RealTime);

		}

		// Polling stops once no time is left, even while the march stays in the list.
		if (incomingMarch.TimeLeft <= 0)
		{
			CancelInvoke("EnableProgressBar");
		}
	}

	public void ShowEnemyOnMap()
	{
		// Converts the sender's coordinates to a display grid position and kingdom, then moves the
		// map there.
		Vector2 displayPosition = Game.Instance.Kingdoms.GetDisplayGridPosition(incomingMarch.PlayerCoordinates);
		int displayKingdom = Game.Instance.Kingdoms.GetDisplayKingdomId(incomingMarch.PlayerCoordinates);
		GameManager.Instance.GoToMapCoordinates((int)displayPosition.x, (int)displayPosition.y, displayKingdom);
	}
}
