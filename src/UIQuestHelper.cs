/*
 * Guides the player to the city tile a quest needs. It reads the quest's requirements, picks a
 * tile, scrolls the city view to it, flashes the tile's highlight and passes the tile to the
 * onboarding holder with a guide type. QuestGuide is the entry point. Its coroutine stores the
 * quest in a field that every requirement reader uses, so FindEmptyTile() and FindBuilding()
 * without an explicit type only work once a quest has been set. Each finder writes its choice into
 * the shared tile field, and the coroutine checks that field afterwards; a search that finds
 * nothing leaves it null, and then no guide is shown.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using I2.Loc;
using System;
using System.Collections;
using UnityEngine;

public class UIQuestHelper : MonoBehaviour
{
	/// <summary>
	/// Holds the last empty tile a FindEmptyTile search found; a failed search clears tile but
	/// leaves this field unchanged.
	/// </summary>
	public GameObject emptyTile;

	private UICenterOnChild centerOnChild;

	private UIScrollView scrollView;

	private CityQuest quest;

	private Transform tile;

	private GameObject currentHighlight;

	/// <summary>
	/// Blocks a second building pulse while one is running; only the pulse tween's completion
	/// callback sets it back to true.
	/// </summary>
	private bool canAnimateTile = true;

	/// <summary>
	/// A quest building type found here sends FindEmptyTile() to tiles tagged "Urban"; every other
	/// type, including one in neither array, goes to "Rural" tiles.
	/// </summary>
	public int[] urbanBuildings = new int[]
	{
		1,
		2,
		4,
		5,
		10,
		11,
		12,
		13,
		14,
		16,
		17
	};

	public int[] ruralBuildings = new int[]
	{
		3,
		6,
		7,
		8,
		9,
		15
	};

	private void Start()
	{
		this.centerOnChild = GameManager.Instance.uiScripts.uiCenterChildCityView;
		this.scrollView = GameManager.Instance.uiComponents.cityScrollView.GetComponent<UIScrollView>();
	}

	public void HighlightTile(GameObject tile)
	{
		this.HighlightTile(tile, false);
	}

	/// <summary>
	/// Shows the tile's child named "Highlight" by tweening its scale to one with a bounce and
	/// restarting its alpha tween. With scaleBuilding the tile itself also pulses; without it the
	/// highlight shrinks away after five seconds.
	/// </summary>
	public void HighlightTile(GameObject tile, bool scaleBuilding)
	{
		this.currentHighlight = tile.transform.Find("Highlight").gameObject;
		UITweener component = this.currentHighlight.GetComponent<TweenAlpha>();
		if (scaleBuilding && this.canAnimateTile)
		{
			this.canAnimateTile = false;
			// The true argument makes the change relative, so localScale gains 0.1 on x and y.
			// Four yoyo loops of 0.5 s go up and down twice after a 0.5 s delay, 2.5 s in all. On
			// completion the scale snaps to one, the pulse gate reopens and the highlight shrinks.
			HOTween.To(tile.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(0.1f, 0.1f, 0f), true).Loops(4, LoopType.Yoyo).Delay(0.5f).AutoKill(true).OnComplete(delegate
			{
				tile.transform.localScale = Vector3.one;
				this.canAnimateTile = true;
				TweenScale.Begin(this.currentHighlight, 0.2f, Vector3.zero);
			}));
		}
		TweenScale.Begin(this.currentHighlight, 0.2f, Vector3.one).method = UITweener.Method.BounceIn;
		NGUITools.SetActive(this.currentHighlight, true);
		component.ResetToBeginning();
		if (!scaleBuilding)
		{
			// The callback reads the field when it fires, so it shrinks whichever highlight is
			// current five seconds later.
			Timer timer = new Timer(5f, false, delegate
			{
				TweenScale.Begin(this.currentHighlight, 0.2f, Vector3.zero);
			});
			base.StartCoroutine(timer.Start());
		}
	}

	/// <summary>
	/// Only deactivates the highlight and leaves its scale as it is; the next HighlightTile call
	/// tweens the scale back to one.
	/// </summary>
	public void HideCurrentHighlight()
	{
		if (this.currentHighlight != null)
		{
			NGUITools.SetActive(this.currentHighlight, false);
		}
	}

	/// <summary>
	/// Each handler is removed before it is added, so repeated calls keep one subscription each
	/// instead of stacking. The centering component is enabled only around CenterOn, and
	/// OnScrollComplete disables it again when the spring finishes.
	/// </summary>
	public void ScrollView(Transform tile)
	{
		this.centerOnChild.enabled = true;
		this.centerOnChild.onCenter -= this.OnScroll;
		this.centerOnChild.onFinished = (SpringPanel.OnFinished)Delegate.Remove(this.centerOnChild.onFinished, new SpringPanel.OnFinished(this.OnScrollComplete));
		this.centerOnChild.onCenter += this.OnScroll;
		this.centerOnChild.onFinished = (SpringPanel.OnFinished)Delegate.Combine(this.centerOnChild.onFinished, new SpringPanel.OnFinished(this.OnScrollComplete));
		this.centerOnChild.CenterOn(tile);
		this.centerOnChild.enabled = false;
	}

	/// <summary>
	/// Clamps the view back inside its bounds at once (the true argument) whenever centering
	/// reports a child.
	/// </summary>
	private void OnScroll(GameObject go)
	{
		this.scrollView.RestrictWithinBounds(true);
	}

	private void OnScrollComplete()
	{
		this.centerOnChild.enabled = false;
	}

	/// <summary>
	/// Indexes GameManager.cityTiles directly, then scrolls to and highlights the tile without the
	/// building pulse. When no transform is found, the view is only recentered.
	/// </summary>
	public void HighLightTile(int tileId)
	{
		this.tile = GameManager.cityTiles[tileId].transform;
		if (this.tile == null)
		{
			this.centerOnChild.Recenter();
			return;
		}
		this.ScrollView(this.tile);
		this.HighlightTile(this.tile.gameObject);
	}

	/// <summary>
	/// Picks the first tile in cityTiles order whose tag matches the quest building's area and
	/// whose buildingTiles slot is empty. If every matching tile is built on, tile stays null and
	/// the view is only recentered.
	/// </summary>
	public void FindEmptyTile()
	{
		this.tile = null;
		string text = (!this.IsUrbanBuilding()) ? "Rural" : "Urban";
		for (int i = 0; i < GameManager.cityTiles.Length; i++)
		{
			if (GameManager.cityTiles[i].CompareTag(text) && GameManager.buildingTiles[i] == null)
			{
				this.tile = GameManager.cityTiles[i].transform;
				this.emptyTile = GameManager.cityTiles[i];
				break;
			}
		}
		if (this.tile == null)
		{
			this.centerOnChild.Recenter();
			return;
		}
		this.ScrollView(this.tile);
		this.HighlightTile(this.tile.gameObject);
	}

	/// <summary>
	/// Runs the same search with the area tag passed in, so it does not depend on the current
	/// quest's building type.
	/// </summary>
	public void FindEmptyTile(string buildingArea)
	{
		this.tile = null;
		for (int i = 0; i < GameManager.cityTiles.Length; i++)
		{
			if (GameManager.cityTiles[i].CompareTag(buildingArea) && GameManager.buildingTiles[i] == null)
			{
				this.tile = GameManager.cityTiles[i].transform;
				this.emptyTile = GameManager.cityTiles[i];
				break;
			}
		}
		if (this.tile == null)
		{
			this.centerOnChild.Recenter();
			return;
		}
		this.ScrollView(this.tile);
		this.HighlightTile(this.tile.gameObject);
	}

	public void FindBuilding()
	{
		this.FindBuilding(false);
	}

	public void FindBuilding(bool lookForUpgrade)
	{
		this.FindBuilding(lookForUpgrade, -1);
	}

	/// <summary>
	/// A buildingTypeExplicit of -1 means the quest's own building type is used. Without
	/// lookForUpgrade, the first building of that type in cityTiles order wins and the loop stops.
	/// </summary>
	public void FindBuilding(bool lookForUpgrade, int buildingTypeExplicit)
	{
		this.tile = null;
		int buildingType;
		if (buildingTypeExplicit != -1)
		{
			buildingType = buildingTypeExplicit;
		}
		else
		{
			buildingType = this.GetBuildingType();
		}
		int level = this.GetLevel();
		int lowerLevel = 1;
		int tileIndex = -1;
		// In upgrade mode, level starts at the quest's required level and rises to each building
		// found at or above it, while lowerLevel follows buildings below it. tileIndex ends on
		// whichever building last passed either test. Example: with required level 3 and buildings
		// of levels 2 then 5, the first sets lowerLevel 2 and tileIndex 0, and the second sets
		// level 5 and tileIndex 1.
		for (int i = 0; i < GameManager.cityTiles.Length; i++)
		{
			if (GameManager.buildingTiles[i] != null && GameManager.buildingTiles[i].Type == buildingType)
			{
				if (lookForUpgrade)
				{
					if (level <= GameManager.buildingTiles[i].Level)
					{
						level = GameManager.buildingTiles[i].Level;
						tileIndex = i;
					}
					else if (lowerLevel <= GameManager.buildingTiles[i].Level)
					{
						lowerLevel = GameManager.buildingTiles[i].Level;
						tileIndex = i;
					}
				}
				else
				{
					this.tile = GameManager.cityTiles[i].transform;
					break;
				}
			}
		}
		if (lookForUpgrade && tileIndex != -1)
		{
			this.tile = GameManager.cityTiles[tileIndex].transform;
		}
		// If no building of that type exists, nothing scrolls or recenters, and tile stays null
		// for the caller to check.
		if (this.tile == null)
		{
			return;
		}
		this.ScrollView(this.tile);
		this.HighlightTile(this.tile.gameObject, true);
	}

	/// <summary>
	/// This overload has no break, so the last matching building in cityTiles order is chosen, and
	/// it pulses as well as being highlighted.
	/// </summary>
	public void FindBuilding(int buildingTypeExplicit)
	{
		this.tile = null;
		int buildingType = -1;
		if (buildingTypeExplicit != -1)
		{
			buildingType = buildingTypeExplicit;
		}
		for (int i = 0; i < GameManager.cityTiles.Length; i++)
		{
			if (GameManager.buildingTiles[i] != null && GameManager.buildingTiles[i].Type == buildingType)
			{
				this.tile = GameManager.cityTiles[i].transform;
			}
		}
		if (this.tile == null)
		{
			return;
		}
		this.ScrollView(this.tile);
		this.HighlightTile(this.tile.gameObject, true);
	}

	/// <summary>
	/// Reads the requirement key "what" as a building type number; the two methods below read the
	/// same key as a troop name or a research name, depending on the quest type.
	/// </summary>
	private int GetBuildingType()
	{
		return ConvertJson.ToInt32(this.quest.Requirements.GetValue("what"));
	}

	private string GetTrainTroopType()
	{
		return ConvertJson.ToString(this.quest.Requirements.GetValue("what"));
	}

	private ResearchTypes.Type GetResearchType()
	{
		return ResearchTypes.GetResearchType(ConvertJson.ToString(this.quest.Requirements.GetValue("what")));
	}

	private bool IsUrbanBuilding()
	{
		return Array.IndexOf<int>(this.urbanBuildings, this.GetBuildingType()) != -1;
	}

	private bool IsRuralBuilding()
	{
		return Array.IndexOf<int>(this.ruralBuildings, this.GetBuildingType()) != -1;
	}

	private int GetLevel()
	{
		return ConvertJson.ToInt32(this.quest.Requirements.GetValue("level"));
	}

	/// <summary>
	/// The coroutine is started on GameManager, not on this component, so it runs under that
	/// object's lifetime.
	/// </summary>
	public void QuestGuide(CityQuest getQuest)
	{
		GameManager.Instance.StartCoroutine(this.QuestGuideIE(getQuest));
	}

	public IEnumerator QuestGuideIE(CityQuest getQuest)
	{
		UIComponents componentsGM = GameManager.Instance.uiComponents;
		this.quest = getQuest;
		if (UIWindow.current == GameManager.Instance.uiWindows.questDetails)
		{
			UIWindow.ShowClean(null, true);
		}
		// When the kingdom view is active, the game switches to the city view and waits half a
		// second before any tile is searched.
		if (GameManager.activeView == GameManager.Instance.uiWindows.kingdomView)
		{
			GameManager.Instance.uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().SwitchGameView();
			yield return new WaitForSeconds(0.5f);
		}
		// Dispatches on the requirement "type"; a null or unrecognised type ends the coroutine
		// without a guide.
		string type = ConvertJson.ToString(this.quest.Requirements.GetValue("type"));
		if (type != null)
		{
			if (!(type == "build"))
			{
				if (type == "upgrade")
				{
					// Above level 1 the quest guides to an existing building for an upgrade; at
					// level 1 it is handled the same way as a build quest.
					if (this.GetLevel() > 1)
					{
						this.FindBuilding(true);
						if (this.tile != null)
						{
							GameManager.Instance.uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.Upgrade, this.tile, -1);
						}
					}
					else
					{
						int num = this.GetBuildingType();
						// When Game returns a timer for this type, its TileId tile gets a speed-up
						// guide; otherwise an empty tile in the right area gets a build guide.
						UpgradeBuildingTimer upgradeBuildingTimer = Game.Instance.IsBuildingType(num);
						if (upgradeBuildingTimer != null)
						{
							this.HighLightTile(upgradeBuildingTimer.TileId);
							if (this.tile != null)
							{
								GameManager.Instance.uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.SpeedUp, this.tile, num);
							}
						}
						else
						{
							this.FindEmptyTile();
							if (this.tile != null)
							{
								GameManager.Instance.uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.Build, this.tile, num);
							}
						}
					}
				}
				else if (type == "research")
				{
					// Research and training guide to a building of type 11 or 10 if one exists;
					// otherwise they guide to the first empty "Urban" tile with a build guide for
					// that type.
					this.FindBuilding(false, 11);
					if (this.tile != null)
					{
						ResearchTypes.Type researchType = this.GetResearchType();
						GameManager.Instance.uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.Research, this.tile, researchType);
					}
					else
					{
						this.FindEmptyTile("Urban");
						if (this.tile != null)
						{
							GameManager.Instance.uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.Build, this.tile, 11);
						}
					}
				}
				else if (type == "train")
				{
					this.FindBuilding(false, 10);
					if (this.tile != null)
					{
						string trainTroopType = this.GetTrainTroopType();
						int level = this.GetLevel();
						GameManager.Instance.uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.Train, this.tile, trainTroopType, level);
					}
					else
					{
						this.FindEmptyTile("Urban");
						if (this.tile != null)
						{
							GameManager.Instance.uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.Build, this.tile, 10);
						}
					}
				}
				else if (type == "miscellaneous")
				{
					// Quest 910 opens the account overlay on its new-account view, and any other
					// miscellaneous quest opens the alliance window; neither branch searches
					// tiles.
					if (this.quest.GetID() == 910)
					{
						UIAccountOverlay component = GameManager.Instance.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();
						component.OpenView(component.newAccount);
					}
					else
					{
						GameManager.Instance.LaunchJoinAllianceOrAllianceWindow();
					}
				}
			}
			else
			{
				// A build quest follows the same timer-or-empty-tile choice as the level-1 upgrade
				// branch above.
				int num2 = this.GetBuildingType();
				UpgradeBuildingTimer upgradeBuildingTimer2 = Game.Instance.IsBuildingType(num2);
				if (upgradeBuildingTimer2 != null)
				{
					this.HighLightTile(upgradeBuildingTimer2.TileId);
					if (this.tile != null)
					{
						GameManager.Instance.uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.SpeedUp, this.tile, num2);
					}
				}
				else
				{
					this.FindEmptyTile();
					if (this.tile != null)
					{
						GameManager.Instance.uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.Build, this.tile, num2);
					}
				}
			}
		}
	}
}
