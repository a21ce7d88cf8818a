/*
 * Shows the player's active boosts on a button, with a countdown for the boost on display and an
 * animated switch between boosts. Once enabled, CheckForBoosters runs every second; it removes
 * expired boosts from the game's shared ActiveBoosts list, detects whether the set of visible
 * boosts has changed, and on a change resets to the first boost. When more than one boost is
 * active it counts down and calls ShowNext, which loads the next icon and fires the animator; the
 * animation then calls FromAnimationAboutToSwitch to copy the next icon into the current one and
 * move the index.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBoostsButton : MonoBehaviour {
	public UISprite currentSprite;
	public UISprite nextSprite;
	public UILabel timerLabel;
	Animator thisAnimator;
	public GameObject noBoostsContainer;
	public GameObject activeBoostsContainer;
	List<Booster> visibleBoosts;
	int shownBoost;
	int newShownBoost;
	int remainingSeconds;
	/// <summary>
	/// Seconds each boost stays on display before rotating.
	/// </summary>
	int bufferSeconds = 4;


	// Use this for initialization
	void Awake () {
		thisAnimator = GetComponent<Animator>();

	}

	public void OnEnable() {
		visibleBoosts = new List<Booster>();
		InvokeRepeating("CheckForBoosters", 0.001f, 1f);
	}

    public void CheckForBoosters() {
        List<Booster> tempList = new List<Booster>();
        // Expired boosts are removed from the shared game list, not just hidden here.
        Game.Instance.ActiveBoosts.RemoveAll(x => x.TimeLeft <= 0);
        bool changeAppeared = false;
        foreach (Booster item in Game.Instance.ActiveBoosts) {
            if (item.TimeLeft > 0) {
                tempList.Add(item);
                if (!visibleBoosts.Contains(item)) {
                    changeAppeared = true;
                    visibleBoosts.Add(item);
                }
            }
        }

        // A boost that is gone makes the counts differ, which counts as a change just like a new
        // boost.
        if (visibleBoosts.Count != tempList.Count) {
            changeAppeared = true;
        }

        if (changeAppeared) {
            shownBoost = 0;
            visibleBoosts = tempList;
            activeBoostsContainer.SetActive(visibleBoosts.Count > 0);
            noBoostsContainer.SetActive(visibleBoosts.Count <= 0);
            if (visibleBoosts.Count > 0) {
                // Supply-slot boosts take their icon from the hero equipment atlas instead of
                // using the booster name as a sprite.
                if (visibleBoosts[0].BoosterName.Contains("suppliesSlot")) {
                    currentSprite.atlas = TextureHandler.Instance.heroEquipmentAtlas.Reference;
                    currentSprite.spriteName = getSupplyIconName(visibleBoosts[0].BoosterName);
                }
                else {
                    currentSprite.atlas = TextureHandler.Instance.gameAtlas.Reference;
                    currentSprite.spriteName = visibleBoosts[0].BoosterName;
                    nextSprite.spriteName = visibleBoosts[0].BoosterName;
                }
            }

            // After a change the first switch comes three ticks later (3 down to 0), and after
            // that every four ticks.
            remainingSeconds = bufferSeconds - 1;
        }
        else if (visibleBoosts.Count > 1) {
            remainingSeconds--;
            if (remainingSeconds <= 0) {
                remainingSeconds = bufferSeconds;
                ShowNext();
            }
        }

        if (visibleBoosts.Count > 0) {
            timerLabel.text = Utils.FormatTime(visibleBoosts[shownBoost].TimeLeft);
        }
        else {
            activeBoostsContainer.SetActive(false);
            noBoostsContainer.SetActive(true);
        }
    }
    public void OnDisable() {
		CancelInvoke("CheckForBoosters");
	}

	public void ShowNext() {
		// Wraps around: with three boosts, index 2 is followed by index 0.
		newShownBoost = (shownBoost + 1) % visibleBoosts.Count;
		if (visibleBoosts[newShownBoost].BoosterName.Contains("suppliesSlot")) {
            nextSprite.atlas = TextureHandler.Instance.heroEquipmentAtlas.Reference;
            nextSprite.spriteName = getSupplyIconName(visibleBoosts[newShownBoost].BoosterName);
        }
        else {
            nextSprite.atlas = TextureHandler.Instance.gameAtlas.Reference;
            nextSprite.spriteName = visibleBoosts[newShownBoost].BoosterName;
        }

		thisAnimator.SetTrigger("ShowNext");
	}

	public void FromAnimationAboutToSwitch() {
		currentSprite.atlas = nextSprite.atlas;
		currentSprite.spriteName = nextSprite.spriteName;
		shownBoost = newShownBoost;
		// The list can shrink between ShowNext and this animation event, so the index is checked
		// before the timer is read.
		if (visibleBoosts.Count > shownBoost) {
			timerLabel.text = Utils.FormatTime(visibleBoosts[shownBoost].TimeLeft);
		}
	}
    private string getSupplyIconName(string _boosterName) {
        int slotId = 0;
        // Names other than the two listed map to slot 0.
        switch (_boosterName) {
            case "suppliesSlot1":
                slotId = 1;
                break;
            case "suppliesSlot2":
                slotId = 2;
                break;
        }
        SuppliesItemState _selectedItem = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Find(x => x.SlotId == slotId);
        return UIHeroSupplies.GetIconSupplySprite(_selectedItem.SuppliesId);
    }
}
