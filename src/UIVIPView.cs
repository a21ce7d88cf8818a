/*
 * Builds the VIP window: a header with the player's VIP level, points progress, next-login reward
 * and remaining VIP time, a horizontal strip with one bullet per VIP level, and a benefits list
 * for whichever level bullet is centered. OnEnable fills the header and strip, subscribes to the
 * strip's centering event and starts a once-per-second timer refresh. Centering a different bullet
 * restarts a delayed coroutine that fades the benefits list, rebuilds it for that level and fades
 * it back. The benefits list scrolls up and down on its own in Update, between limits that
 * LoadBenefitsList sets from the number of rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIVIPView : MonoBehaviour
{
	public UILabel vipLevel;
	public UILabel vipPoints;
	public UIProgressBar progressBar;
	public GameObject levelButtonPrefab;
	public UIScrollView levelsScrollView;
	public UIGrid levelsGrid;
	public UIScrollView benefitsScrollView;
	public UIGrid benefitsGrid;
	public GameObject benefitListingPrefab;
	public UILabel activateVIPButtonLabel;
	public UILabel activateVIPStatusLabel;
	public UILabel nextLoginStatusLabel;//how much vip points
	public UILabel currentLoginStreakLabel;//how much times it has logged in in other days without losing his VIP

	/// <summary>
	/// Alpha tween on the benefits scroll view, used to fade the list while it is rebuilt; it may
	/// be null, and the rebuild coroutine skips the fades in that case.
	/// </summary>
	private TweenAlpha benefitsTween;
	private UICenterOnChild centerOnChildGrid;

	/// <summary>
	/// Level bullets keyed by level number, rebuilt on each enable and walked to refocus bullets
	/// when the centered level changes.
	/// </summary>
	private Dictionary<byte,UIVIPLevelBullet> levelButtonsDict;

	/// <summary>
	/// The bullet whose level the benefits list shows; it starts as the player's current level and
	/// changes when another bullet is centered.
	/// </summary>
	private UIVIPLevelBullet centeredLevel;

	/// <summary>
	/// Handle of the pending benefits rebuild, kept so a newer selection can stop an older one
	/// before it runs.
	/// </summary>
	private Coroutine updateLevelRewardsRoutine;

	/// <summary>
	/// Autoscroll direction and range: reverseScroll flips at each end of the range, and
	/// autoscrollOffset holds the total height of the benefits rows.
	/// </summary>
	bool reverseScroll = false;
	float autoscrollOffset = 0;
	
	public void Awake()
	{
		benefitsTween = benefitsScrollView.GetComponent<TweenAlpha>();
		centerOnChildGrid = levelsGrid.gameObject.GetComponent<UICenterOnChild> ();
	}

	public void OnEnable()
	{
		// Header and strip are built before subscribing to onCenter, and the timer starts almost
		// at once so the time-left label is refreshed right after opening.
		UpdateInformation();
		LoadLevelsList();
		centerOnChildGrid.onCenter += OnLevelIndicatorCentered;
		InvokeRepeating ("UpdateTimers", 0.001f, 1);
	}

	public void OnDisable()
	{
		// Undoes both OnEnable registrations, so re-enabling the window does not add a second
		// handler or a second repeating timer.
		centerOnChildGrid.onCenter -= OnLevelIndicatorCentered;
		CancelInvoke ("UpdateTimers");
	}

	/// <summary>
	/// Scrolls the benefits list by 0.35 times the frame time each frame. Going down, it reverses
	/// once clipOffset.y falls below -(autoscrollOffset - panel height); going up, it reverses once
	/// clipOffset.y is above 0. Example: 8 rows of 60 px give autoscrollOffset 480; with a 300 px
	/// panel the list turns back when clipOffset.y drops below -180.
	/// </summary>
	public void Update()
	{
		if(!reverseScroll)
		{
			benefitsScrollView.Scroll(Time.deltaTime * -0.35f);
			if(benefitsScrollView.panel.clipOffset.y <  - (autoscrollOffset - benefitsScrollView.panel.height))
			{
				reverseScroll = true;
			}
		}
		else
		{
			benefitsScrollView.Scroll(Time.deltaTime * 0.35f);

			if(benefitsScrollView.panel.clipOffset.y > 0)
			{
				reverseScroll = false;
			}
		}
	}

	public void UpdateInformation()
	{
		uint intialPoints=Game.Instance.VipState.Points;
		// Target is the points of the next level; it is 0 when Level+1 is not a key in VIPLevels,
		// and then the points label shows no " / target" part.
		uint desiredpPoints=(Game.VIPLevels.ContainsKey(Game.Instance.VipState.Level+1)?Game.VIPLevels[Game.Instance.VipState.Level+1].PointsNedeed:0);

		vipLevel.text=I2.Loc.ScriptLocalization.Get("VipDialogProgressBar").Replace("{LEVEL}",Game.Instance.VipState.Level.ToString());
		// The right-to-left fix runs on the finished string, after {LEVEL} has been replaced.
		if (I2.Loc.LocalizationManager.IsRight2Left)
			vipLevel.text = I2.Loc.LocalizationManager.ApplyRTLfix(vipLevel.text);

		vipPoints.text=Utils.FormatNumber(intialPoints)+ (desiredpPoints > 0 ? " / " + Utils.FormatNumber(desiredpPoints) : string.Empty);

		progressBar.value=intialPoints/(float)desiredpPoints;

		// Next-login reward: 100 plus 100 per day of the streak plus one, plus 800 with the
		// nine-day bonus, capped at 7500. An active VIP then adds 100 plus 200 for each full
		// thousand. Example: streak 4 with the bonus gives 100 + 500 + 800 = 1400; if active,
		// floor(1400 / 1000) = 1, so 1400 + 100 + 200 = 1700.
		uint points= 100;
		points += ((Game.Instance.VipState.DaysInARow + 1) * 100);

		if(Game.Instance.VipState.NineDaysBonus)
			points+=800;
		points=System.Math.Min(7500, points);

		if (Game.Instance.VipState.IsActive)
			points+=100 + (uint)(200d * System.Math.Floor((double)(points / 1000f)));

		nextLoginStatusLabel.text=I2.Loc.ScriptLocalization.VipNextLogin.Replace("{POINTS}",Utils.FormatNumber(points));

		activateVIPButtonLabel.text = Game.Instance.VipState.IsActive ? I2.Loc.ScriptLocalization.VIPActiveButton : I2.Loc.ScriptLocalization.VipActivateButton;

		if(Game.Instance.VipState.IsActive)
			activateVIPStatusLabel.text = I2.Loc.ScriptLocalization.TimeLeft +  " : " + Utils.FormatTimeFriendly((float)Utils.GetTimeLeft(Game.Instance.VipState.ExpireDate));
		else
			activateVIPStatusLabel.text = I2.Loc.ScriptLocalization.VipInactivePopupTitle;

		currentLoginStreakLabel.text=I2.Loc.ScriptLocalization.VipLoginStreak+" : "+Game.Instance.VipState.DaysInARow;
	}

	/// <summary>
	/// Called once per second by InvokeRepeating. It refreshes only the active countdown; the
	/// inactive text set by UpdateInformation stays as it is.
	/// </summary>
	void UpdateTimers()
	{
		if(Game.Instance.VipState.IsActive)
			activateVIPStatusLabel.text = I2.Loc.ScriptLocalization.TimeLeft +  " : " + Utils.FormatTimeFriendly((float)Utils.GetTimeLeft(Game.Instance.VipState.ExpireDate));
	}

	/// <summary>
	/// Creates bullets numbered 1 to the number of VIPLevels keys. The player's own level is marked
	/// active or not activated depending on IsActive, lower levels are marked as activated in the
	/// past, and higher ones as future. Each bullet is anchored to the levels scroll view and
	/// recorded in levelButtonsDict before the grid is repositioned.
	/// </summary>
	private void LoadLevelsList()
	{
		ClearGrid(levelsGrid);
		levelButtonsDict=new Dictionary<byte, UIVIPLevelBullet>();

		VIPState state=Game.Instance.VipState;

		for(byte a=1;a<=Game.VIPLevels.Keys.Count;a++)
		{
			GameObject newLevelButton=NGUITools.AddChild(levelsGrid.gameObject, levelButtonPrefab);
			UIVIPLevelBullet levelBullet=newLevelButton.GetComponent<UIVIPLevelBullet>();

			if(a==state.Level)
			{
				centeredLevel=levelBullet;
				levelBullet.Set(state.IsActive?UIVIPLevelBullet.VipLevelState.VipCurrentlyActive:UIVIPLevelBullet.VipLevelState.VipNotActivated,a);
			}
			else
				levelBullet.Set(a<=state.Level?UIVIPLevelBullet.VipLevelState.VipActivatedInThePast:UIVIPLevelBullet.VipLevelState.VipWillBeActivatedInTheFuture,a);
			
			SetAnchorsLevels(newLevelButton);
			levelButtonsDict.Add(a,levelBullet);
		}

		levelsGrid.Reposition();

		StartCoroutine(CenterLevel(centeredLevel));
    }

    /// <summary>
    /// Waits until the end of the current frame before asking the grid's UICenterOnChild to center
    /// on the bullet of the player's level.
    /// </summary>
    private IEnumerator CenterLevel(UIVIPLevelBullet level)
	{
		yield return new WaitForEndOfFrame();

		if(centeredLevel!=null)
		{
			
			UICenterOnChild centerOnChildGrid = levelsGrid.gameObject.GetComponent<UICenterOnChild> ();
			centerOnChildGrid.CenterOn (level.transform);
		}
	}

	private void LoadBenefitsList()
	{
		// Reads the level's rewards with the centered bullet's level as key, so every bullet level
		// must exist in VIPLevels.
		VipLevel benefit=Game.VIPLevels[(uint)centeredLevel.Level];

		ClearGrid(benefitsGrid);

		GameObject go;

		// For a level above the player's, adds a highlighted first row with the points still
		// missing. This is the sum of PointsNedeed for every level above the current one up to the
		// centered one, minus the current points, computed in long so a surplus cannot wrap.
		// Example: level 2 with 300 points, centered level 4, needs of 1000 and 2000 give 3000 -
		// 300 = 2700.
		if(centeredLevel.Level > Game.Instance.VipState.Level)
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);

			long pointsLeft=Game.VIPLevels.Where(x => x.Key <= centeredLevel.Level && x.Key > Game.Instance.VipState.Level).Sum(x=>(long)x.Value.PointsNedeed) - Game.Instance.VipState.Points;

			AddBenefit(go,"[CDEB8B]" + I2.Loc.ScriptLocalization.VipBenefitsNotEnoughPoints,"[CDEB8B]" + Utils.FormatNumber(pointsLeft));
		}

#region REWARDS

		// The speed-up row is added for every level, even when its value is 0; FreeSpeedUp is
		// multiplied by 60 before it is formatted as a time.
		go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
		AddBenefit(go,I2.Loc.ScriptLocalization.FreeSpeedUp,Utils.FormatTimeFriendly(benefit.FreeSpeedUp*60));

		if(benefit.AutoCompleteAllianceQuests)
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.BuffAutocompleteAllianceQuests,string.Empty);
		}
		
		if(benefit.AutoCompleteDailyQuests)
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.BuffAutocompleteDailyQuests,string.Empty);
		}
		
		if(benefit.AutoCompleteVipQuests)
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.BuffAutocompleteVipQuests,string.Empty);
		}
		
		if(benefit.AllianceQuestsBonus!=0)
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.BuffAllianceQuestsBonus,"+ "+benefit.AllianceQuestsBonus);
		}
		
		if(benefit.DailyQuestsBonus!=0)
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.BuffDailyQuestsBonus,"+ "+benefit.DailyQuestsBonus);
		}
		
		if(benefit.CollectAllGifts)
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.BuffCollectAllGifts,string.Empty);
		}
		
		// The VIP quests bonus row is only offered when GameManager has a vipQuests object.
		if(GameManager.Instance.vipQuests!=null) {
			if(benefit.VipQuestsBonus!=0) {
				go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
				AddBenefit(go,I2.Loc.ScriptLocalization.BuffVipQuestssBonus,"+ "+benefit.VipQuestsBonus);
			}
		}

		// Each Bonuses key checked below is paired with its own label and shown as a percentage,
		// in this fixed order; keys not checked here are not listed.
		if(benefit.Bonuses.ContainsKey(15))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.HeroSkillTroopDefense,benefit.Bonuses[15]+" %");
		}
		
		if(benefit.Bonuses.ContainsKey(14))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.HeroSkillTroopHealth,benefit.Bonuses[14]+" %");
		}
		
		if(benefit.Bonuses.ContainsKey(13))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.HeroSkillTroopAttack,benefit.Bonuses[13]+" %");
		}

		if(benefit.Bonuses.ContainsKey(9))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.ResearchMarchSpeed,benefit.Bonuses[9]+" %");
		}

		if(benefit.Bonuses.ContainsKey(34))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.ResearchTroopAttackDebuff,benefit.Bonuses[34]+" %");
		}

		if(benefit.Bonuses.ContainsKey(33))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.ResearchTroopHealthDebuff,benefit.Bonuses[33]+" %");
		}

		if(benefit.Bonuses.ContainsKey(32))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.ResearchTroopDefenseDebuff,benefit.Bonuses[32]+" %");
		}
		
		if(benefit.Bonuses.ContainsKey(4))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.FoodProduction,benefit.Bonuses[4]+" %");
		}
		
		if(benefit.Bonuses.ContainsKey(5))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.StoneProduction,benefit.Bonuses[5]+" %");
		}
		
		if(benefit.Bonuses.ContainsKey(6))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.IronProduction,benefit.Bonuses[6]+" %");
		}
		
		if(benefit.Bonuses.ContainsKey(7))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.WoodProduction,benefit.Bonuses[7]+" %");
		}

		if(benefit.Bonuses.ContainsKey(12))
		{
			go=NGUITools.AddChild(benefitsGrid.gameObject, benefitListingPrefab);
			AddBenefit(go,I2.Loc.ScriptLocalization.SilverProduction,benefit.Bonuses[12]+" %");
		}

#endregion

		// The autoscroll range is taken from the rows added above, before the grid is laid out and
		// the scroll view is reset to its start.
		int childCount=benefitsGrid.GetChildList().Count;
		float cellHeight=benefitsGrid.cellHeight;

		autoscrollOffset = childCount * cellHeight;

		benefitsGrid.Reposition();
		benefitsScrollView.GetComponent<UIScrollView>().ResetPosition();
	}

	private void AddBenefit(GameObject go, string description,string value)
	{
		UIBenefitListing itemListing=go.GetComponent<UIBenefitListing>();
		itemListing.Set(description,value);
		SetAnchorsBenefits(go);
	}

	/// <summary>
	/// Stretches a level bullet vertically between 10% and 85% of the levels scroll view's height,
	/// with no pixel offset.
	/// </summary>
	private void SetAnchorsLevels(GameObject go)
	{
		UIWidget widget=go.GetComponent<UIWidget>();

		widget.topAnchor.target=levelsScrollView.transform;
		widget.topAnchor.Set(0.85f,0f);
		widget.bottomAnchor.target=levelsScrollView.transform;
		widget.bottomAnchor.Set(0.1f,0f);
		
		widget.ResetAndUpdateAnchors();
	}

	/// <summary>
	/// Stretches a benefit row across the full width of the benefits scroll view.
	/// </summary>
	private void SetAnchorsBenefits(GameObject go)
	{
		UIWidget widget=go.GetComponent<UIWidget>();
		
		widget.leftAnchor.target=benefitsScrollView.transform;
		widget.leftAnchor.Set(0f,0f);
		widget.rightAnchor.target=benefitsScrollView.transform;
		widget.rightAnchor.Set(1f,0f);
		
		widget.ResetAndUpdateAnchors();
	}

	/// <summary>
	/// Always removes index 0, so the loop ends only if each NGUITools.Destroy call takes the child
	/// off the grid's transform at once.
	/// </summary>
	private void ClearGrid(UIGrid grid)
	{
		while(grid.transform.childCount>0)
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
	}

	#region CALLBACKS
	/// <summary>
	/// Ignores a centering on the level already shown. Otherwise it records the new bullet, replays
	/// the scale tween from its start and focuses that bullet, shrinks and unfocuses every other
	/// bullet, and replaces any pending rebuild so that only the last selection reloads the
	/// benefits.
	/// </summary>
	private void OnLevelIndicatorCentered(GameObject centeredLevelButton)
	{
		UIVIPLevelBullet selectedLevelBullet=centeredLevelButton.GetComponent<UIVIPLevelBullet>();

		if(centeredLevel.Level==selectedLevelBullet.Level)
			return;

		centeredLevel=selectedLevelBullet;

		foreach(UIVIPLevelBullet level in levelButtonsDict.Values)
		{
			TweenScale tweenScale = level.GetComponent<TweenScale>();

			if(level.Level==selectedLevelBullet.Level)
			{
				tweenScale.Sample(0f,true);
				tweenScale.PlayForward();
				level.Focus(true);

				if(updateLevelRewardsRoutine!=null)
					StopCoroutine(updateLevelRewardsRoutine);
				updateLevelRewardsRoutine=StartCoroutine(UpdateLevelRewardsDelayed(selectedLevelBullet));
			}
			else
			{
				level.Focus(false);
				tweenScale.PlayReverse();
			}
		}
	}

	/// <summary>
	/// Waits 0.2 s, starts the fade and waits 0.3 s more, rebuilds the list for centeredLevel, then
	/// reverses the fade one frame later. Without the tween, only the 0.2 s delay happens before
	/// the rebuild.
	/// </summary>
	private IEnumerator UpdateLevelRewardsDelayed(UIVIPLevelBullet currentLevel, bool init = false)
	{
		yield return new WaitForSeconds(0.2f);

		if(benefitsTween!=null)
		{
			benefitsTween.PlayForward();
			yield return new WaitForSeconds(0.3f);
		}

		LoadBenefitsList();

		if(benefitsTween!=null)
		{
			yield return new WaitForEndOfFrame ();
			benefitsTween.PlayReverse();
		}

		yield return new WaitForEndOfFrame();
	}
	#endregion

	#region ON CLICK SPLIT
	/// <summary>
	/// Both buttons open the VIP item list; they differ only in the category name passed: points
	/// items here, time items below.
	/// </summary>
	public void OpenGetPointsWindow()
	{
		GameManager.Instance.uiScripts.uiShowItems.ShowVipItems(ItemsHandler.ItemCategoryTypeNames.vipPoints.ToString());
	}

	public void OpenGetTimeWindow()
	{
		GameManager.Instance.uiScripts.uiShowItems.ShowVipItems(ItemsHandler.ItemCategoryTypeNames.vipTime.ToString());
	}
	#endregion
}
