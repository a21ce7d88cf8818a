/*
 * Builds and drives the daily rewards popup. Each time it is enabled, it picks the two- or
 * three-button layout, spawns one reward cell per entry in Game.Instance.DailyRewards under the
 * grid, and marks each cell as collected, to collect or locked relative to the current reward day.
 * Every collect path follows the same pattern: disable the buttons, call
 * GameManager.Instance.CollectDailyBonus, then on success animate the current cell and hide the
 * window after a delay, or hide it at once on failure. Two PlayerPrefs keys, "videoAdDailyReward"
 * and "dailyRewardLike", carry state between the ad or like action and the collect call. Disabling
 * stops all coroutines and destroys the spawned cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using System;


public class UIDailyRewardsModal : MonoBehaviour
{
    public UILabel daysInARowText;
    public UILabel doubleRewardText;
    public UIButton collectButton;
    public UIButton videoAdButton;
    public UIButton likeButton;
    public UIWidget threeButtons;
    public UIWidget twoButtons;
    /// <summary>
    /// Mirrors !Game.Instance.isDailyBonusAvailable; it is re-read at the start of Set and of each
    /// collect path rather than trusted from an earlier call.
    /// </summary>
    public bool isCollected;
    /// <summary>
    /// Cached from GameManager in SetButtons; Set also uses it to choose the double-reward hint
    /// text.
    /// </summary>
    private bool shouldShowFacebookLike;
    public UIGrid grid;
	public GameObject prefab;
    public bool isActive = false;
	/// <summary>
	/// Filled in OnEnable in DailyRewards order; more than 30 entries would index past the array
	/// and throw IndexOutOfRangeException.
	/// </summary>
	public UIDailyReward[] rewards = new UIDailyReward[30];
	/// <summary>
	/// Maps day number to reward item and is rebuilt on every enable; a duplicate day in the data
	/// makes Add throw ArgumentException.
	/// </summary>
	Dictionary<int,Item> rewardItems = new Dictionary<int, Item>();
	/// <summary>
	/// Both are set when Set reaches the current reward day; AnimateCollectSucces animates
	/// rewardToCollect.
	/// </summary>
	private Item itemToCollect;
	private UIDailyReward rewardToCollect;
	private int currentDay;
	/// <summary>
	/// Stops the video-ad coroutine from starting again while its bonus request is pending; cleared
	/// by the request callback or by OnDisable.
	/// </summary>
	private bool isRunningDailyReward;

    private void Awake()
    {
		// Button references are resolved from the active layout by SetButtons on every enable, so
		// values assigned in the inspector are discarded here.
		collectButton = null;	
		videoAdButton = null;	
        if(likeButton){
            likeButton = null;	
        }
    }

    /// <summary>
    /// Shows exactly one of the two layouts and looks up the buttons by child name inside it;
    /// likeButton is assigned only in the three-button layout, which is why the other methods
    /// null-check it.
    /// </summary>
    private void SetButtons()
    {
        shouldShowFacebookLike = GameManager.shouldShowFacebookLike;
        NGUITools.SetActive(threeButtons.gameObject, shouldShowFacebookLike);
        NGUITools.SetActive(twoButtons.gameObject, !shouldShowFacebookLike);

        if(shouldShowFacebookLike)
        {
            collectButton = threeButtons.transform.Find("Collect Button").GetComponent<UIButton>();	
		    videoAdButton = threeButtons.transform.Find("Video Ad Button").GetComponent<UIButton>();
            likeButton = threeButtons.transform.Find("Like Button").GetComponent<UIButton>();
                
        }
        else
        {
            collectButton = twoButtons.transform.Find("Collect Button").GetComponent<UIButton>();	
		    videoAdButton = twoButtons.transform.Find("Video Ad Button").GetComponent<UIButton>();
        }
        
    }
	/// <summary>
	/// Rebuilds the grid from scratch: old cells are destroyed, then one prefab instance is added
	/// per DailyRewards entry. The rewards array is indexed in that order, and Set relies on this
	/// when it walks rewardItems with its own counter.
	/// </summary>
	public void OnEnable()
	{
        isActive = true;
        SetButtons();
		Utils.ClearChildren(grid.transform);
		int i = 0;
		rewardItems = new Dictionary<int, Item>();
		Game.Instance.DailyRewards.ForEach(delegate(JSONNode dataObject){
			Item item = Game.Instance.Items.GetItem(ConvertJson.ToString(dataObject.GetValue("itemId")));
			rewardItems.Add(ConvertJson.ToInt32(dataObject.GetValue("day")), item);
			GameObject _reward = AddDailyReward(prefab);
			_reward.name = "Day: "+ConvertJson.ToInt32(dataObject.GetValue("day"));
			UIDailyReward _rewardClass = _reward.GetComponent<UIDailyReward>();
			rewards[i] = _rewardClass;
			i++;
		});
		Set();
		// A stored like marker means LikeDailyReward ran earlier; the like reward is claimed here,
		// after Set has configured the cells.
		if(PlayerPrefs.HasKey("dailyRewardLike")){
			CollectFacebookLikeReward();
		}	
	}
    /// <summary>
    /// Clears the pending flag so the video-ad path can start again the next time the modal opens,
    /// even if a request never answered.
    /// </summary>
    private void OnDisable(){
        isActive = false;
		isRunningDailyReward = false;
        StopAllCoroutines();
		Utils.ClearChildren(grid.transform);
    }
	/// <summary>
	/// Marks each cell relative to CurrentRewardToBeCollectedForDailyReward: entries enumerated
	/// before it are collected, the matching one is collected or to collect depending on
	/// isCollected, and later ones are locked. Each cell also receives a running day counter.
	/// Example: counter 5, not the first reward, bonus available, current reward third. The counter
	/// drops to 4, so the cells get 4, 5, then 6 (to collect), then 7, 8 and so on for the locked
	/// ones.
	/// </summary>
	private void Set(){
		int _currentDayInARow = Game.Instance.CurrentDayInARowForDailyReward;
		int _dayInARow = Game.Instance.CurrentDayInARow;
		// Compares the first key with the current reward to tell whether the streak is just
		// starting; an empty rewardItems makes the [0] index throw ArgumentOutOfRangeException.
		int _isFirstReward = rewardItems.Keys.ToList()[0] == Game.Instance.CurrentRewardToBeCollectedForDailyReward ? 1 : 2;//1 = isFirst, 2 = Not first
        isCollected = !Game.Instance.isDailyBonusAvailable;
        collectButton.isEnabled = !isCollected;
        videoAdButton.isEnabled = !isCollected;
        if(likeButton){
            likeButton.isEnabled = !isCollected;
        }
		if(_isFirstReward == 1){
			daysInARowText.text = I2.Loc.ScriptLocalization.DailyRewardsInfoText;
		} else {
			daysInARowText.text = I2.Loc.ScriptLocalization.DailyRewardsDaysInARow.Replace("{DAYS}", _dayInARow.ToString()+" "+I2.Loc.ScriptLocalization.Days);	
			// Shifts the starting count down by one before the cells consume it.
			_currentDayInARow--;
		}
		bool _foundLockedReward = false;
		int i = 0;
		// _foundLockedReward flips once the current reward is met, so every later entry falls
		// through to the locked branch.
		foreach(KeyValuePair<int, Item> dict in rewardItems){	
			if(!_foundLockedReward && dict.Key != Game.Instance.CurrentRewardToBeCollectedForDailyReward){
				//Rewards collected in the past
				if(isCollected){
					rewards[i++].SetCollected(GetRewardForDay(dict.Key), _currentDayInARow++);
				} else {
					rewards[i++].SetCollected(GetRewardForDay(dict.Key), _currentDayInARow++);
				}

			} else if(!_foundLockedReward && dict.Key == Game.Instance.CurrentRewardToBeCollectedForDailyReward){
				//Current Reward To Be Collected
				itemToCollect = GetRewardForDay(dict.Key);
				rewardToCollect = rewards[i];    
                // Picks the hint text key that matches the layout chosen in SetButtons.
                if(shouldShowFacebookLike){
                    doubleRewardText.text = I2.Loc.ScriptLocalization.Get("DailyRewardLikeFacebookWatchAdInfo",true,50);
                }else{
                    doubleRewardText.text = I2.Loc.ScriptLocalization.Get("DailyRewardWatchAdInfo",true,50);
                }
				// Once today's bonus is collected, the current and later cells count from
				// CurrentDayInARow instead of the reward counter.
				if(isCollected){
					rewards[i++].SetCollected(itemToCollect, _dayInARow++);
				} else {
					rewards[i++].SetToCollect(itemToCollect, _currentDayInARow++);
				}
				_foundLockedReward = true;

			} else {
				if(isCollected){
					rewards[i++].SetLocked(GetRewardForDay(dict.Key), _dayInARow++);
				} else {
					rewards[i++].SetLocked(GetRewardForDay(dict.Key), _currentDayInARow++);
				}
			}
		}
	}
	/// <summary>
	/// Throws KeyNotFoundException for a day missing from rewardItems; Set only passes keys it is
	/// enumerating.
	/// </summary>
	private Item GetRewardForDay(int day){
		return rewardItems[day];
	}
	/// <summary>
	/// Re-reads availability, then keeps all buttons disabled while the bonus request runs. If the
	/// video-ad marker exists, it is consumed before the request and true is passed, so success
	/// plays the double-reward animation; otherwise the normal animation plays. A failed request
	/// hides the modal without animation.
	/// </summary>
	public void CollectDailyReward(){
		isCollected = !Game.Instance.isDailyBonusAvailable;
		if(!isCollected){
			collectButton.isEnabled = false;
            videoAdButton.isEnabled = false;
            if(likeButton){
                likeButton.isEnabled = false;
            }

            bool videoDailyBonus = PlayerPrefs.HasKey("videoAdDailyReward");
            if (videoDailyBonus)
            {
                PlayerPrefs.DeleteKey("videoAdDailyReward");
                GameManager.Instance.CollectDailyBonus(delegate(bool collected)
                {
                    if (collected)
                    {
                        // Set here because AnimateAndClose only updates the flag while the object
                        // is still active.
                        Game.Instance.isDailyBonusAvailable = false;
                        AnimateAndClose(true);
                    }
                    else
                    {
                        UIWindow.Hide(GameManager.Instance.uiWindows.dailyRewardsModal);
                    }
                }, true);
            }
            else
            {
                GameManager.Instance.CollectDailyBonus(delegate(bool collected)
                {
                    if (collected)
                    {
                        Game.Instance.isDailyBonusAvailable = false;
                        AnimateAndClose(false);
                    }
                    else
                    {
                        UIWindow.Hide(GameManager.Instance.uiWindows.dailyRewardsModal);
                    }
                }, false);
            }
		}
	}
    /// <summary>
    /// Same flow as CollectDailyReward, with two differences: when the bonus is already collected
    /// it just hides the window, and the non-video request passes three extra arguments.
    /// </summary>
    public void CloseAndCollectDailyReward()
    {
        isCollected = !Game.Instance.isDailyBonusAvailable;
        if (!isCollected)
        {
            collectButton.isEnabled = false;
            videoAdButton.isEnabled = false;
            if (likeButton)
            {
                likeButton.isEnabled = false;
            }

            bool videoDailyBonus = PlayerPrefs.HasKey("videoAdDailyReward");
            if (videoDailyBonus)
            {
                PlayerPrefs.DeleteKey("videoAdDailyReward");
                GameManager.Instance.CollectDailyBonus(delegate(bool collected)
                {
                    if (collected)
                    {
                        Game.Instance.isDailyBonusAvailable = false;
                        AnimateAndClose(true);
                    }
                    else
                    {
                        UIWindow.Hide(GameManager.Instance.uiWindows.dailyRewardsModal);
                    }
                }, true);
            }
            else
            {
                GameManager.Instance.CollectDailyBonus(delegate(bool collected)
                {
                    if (collected)
                    {
                        Game.Instance.isDailyBonusAvailable = false;
                        AnimateAndClose(false);
                    }
                    else
                    {
                        UIWindow.Hide(GameManager.Instance.uiWindows.dailyRewardsModal);
                    }
                }, false, false, true);
            }
        }
        else
        {
            UIWindow.Hide(GameManager.Instance.uiWindows.dailyRewardsModal);
        }
    }
    /// <summary>
    /// Ignored while a previous video-ad collection is still pending.
    /// </summary>
    public void CollectVideoAdReward()
    {
        if (!isRunningDailyReward)
        {
            StartCoroutine(ICollectVideoAdReward());
        }
    }
    /// <summary>
    /// Does nothing unless the video-ad marker is present. Unlike CollectDailyReward, the marker is
    /// removed only after a successful collection, so a failed request leaves it in place.
    /// </summary>
    IEnumerator ICollectVideoAdReward()
    {
        if (!PlayerPrefs.HasKey("videoAdDailyReward"))
        {
            yield break;
        }
        isCollected = !Game.Instance.isDailyBonusAvailable;
        if (!isCollected)
        {
                
                collectButton.isEnabled = false;
                videoAdButton.isEnabled = false;
                if (likeButton)
                {
                    likeButton.isEnabled = false;
                }

                isRunningDailyReward = true;
                GameManager.Instance.CollectDailyBonus(delegate(bool collected)
                {
                    if (collected)
                    {
                        PlayerPrefs.DeleteKey("videoAdDailyReward");
                        AnimateAndClose(true);
                    }
                    else
                    {
                        UIWindow.Hide(GameManager.Instance.uiWindows.dailyRewardsModal);
                    }
                    // Cleared in both outcomes so CollectVideoAdReward can run again.
                    isRunningDailyReward = false;
                }, true);
                
            }
        }

    public void CollectFacebookLikeReward(){
        StartCoroutine(ICollectFacebookLikeReward());
    }

    /// <summary>
    /// Waits for the end of the current frame, so when started from OnEnable it runs after enabling
    /// has finished. On success the like marker is deleted and saved at once, so reopening the
    /// modal does not claim the like reward again; on failure the marker stays and the next
    /// OnEnable retries.
    /// </summary>
    IEnumerator ICollectFacebookLikeReward()
    {
        yield return new WaitForEndOfFrame();
        isCollected = !Game.Instance.isDailyBonusAvailable;
		if (!isCollected)
		{
			
			collectButton.isEnabled = false;
			videoAdButton.isEnabled = false;
            if (likeButton)
            {
                likeButton.isEnabled = false;
            }

            GameManager.Instance.CollectDailyBonus(delegate(bool collected)
            {
                if (collected)
                {
					if (PlayerPrefs.HasKey("dailyRewardLike"))
					{
						PlayerPrefs.DeleteKey("dailyRewardLike");
						PlayerPrefs.Save();
					}
                    AnimateAndClose(true);
                }
                else
                {
                    UIWindow.Hide(GameManager.Instance.uiWindows.dailyRewardsModal);
                }

            }, false, true);
			
            
		}
	}    
	/// <summary>
	/// Does nothing on an inactive object, where Unity cannot start the close coroutine, so a
	/// success callback that arrives after the modal was hidden plays no animation.
	/// </summary>
	private void AnimateAndClose(bool isDoubleReward = false){
		if(gameObject.activeSelf){
			AnimateCollectSucces(isDoubleReward);
			// Started by name; StopAllCoroutines in OnDisable stops it if the window closes first.
			StartCoroutine("CloseDailyRewardsWindow");
			Game.Instance.isDailyBonusAvailable = false;
		}
	}
	/// <summary>
	/// Requires rewardToCollect from Set. Resets the check mark to empty at five times its size.
	/// After 0.7 s it fills over 1.4 s and shrinks to normal size over 1.0 s, finishing 2.1 s after
	/// the call, before the 3 s close delay.
	/// </summary>
	private void AnimateCollectSucces(bool isDoubleReward = false){
		if(gameObject.activeSelf){		
			rewardToCollect.rewardCollected.fillAmount = 0;
			rewardToCollect.rewardCollected.transform.localScale = 5 * Vector3.one;
			NGUITools.SetActive(rewardToCollect.rewardCollected.gameObject, true);
			NGUITools.SetActive(rewardToCollect.rewardCollectedDoubleText.gameObject, isDoubleReward);
			NGUITools.SetActive(rewardToCollect.darkOverlay.gameObject, true);
			Holoville.HOTween.HOTween.To(rewardToCollect.rewardCollected, 1.4f, new Holoville.HOTween.TweenParms().Prop("fillAmount", 1).Ease(Holoville.HOTween.EaseType.EaseOutBack).Delay(0.7f));
			Holoville.HOTween.HOTween.To(rewardToCollect.rewardCollected.transform, 1.0f, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.one).Ease(Holoville.HOTween.EaseType.EaseOutBack).Delay(0.7f));
			//Animate Tick
			if(rewardToCollect.gameObject.GetComponent<TweenScale>() != null){
				rewardToCollect.gameObject.GetComponent<TweenScale>().style = UITweener.Style.Once;
				rewardToCollect.gameObject.GetComponent<TweenScale>().to = new Vector3(1,1,1);
			}
			// Disables the cell's own button so the collected cell cannot be pressed again.
			rewardToCollect.GetComponent<UIButton>().isEnabled = false;
		}
	}
	/// <summary>
	/// Hides the modal 3 s after success, once the animation above has finished, plus one
	/// end-of-frame wait.
	/// </summary>
	IEnumerator CloseDailyRewardsWindow(){
		yield return new WaitForSeconds(3f);
		yield return new WaitForEndOfFrame();
		UIWindow.Hide(GameManager.Instance.uiWindows.dailyRewardsModal);
	}
    /// <summary>
    /// Instantiates the prefab as a child of the grid and re-lays out the grid after each addition.
    /// </summary>
    private GameObject AddDailyReward(GameObject _prefab) {
		GameObject _reward = NGUITools.AddChild(grid.gameObject, _prefab);
		grid.Reposition();
        return _reward;
    }
    /// <summary>
    /// Only shows the ad; the collect paths decide on the double reward by checking the
    /// "videoAdDailyReward" key.
    /// </summary>
    public void ShowVideoAd(){
        VideoAdHandler.ShowDailyRewardVideoAd();
    }

    /// <summary>
    /// Records the click in PlayerPrefs and saves it before opening the page; OnEnable later sees
    /// the marker and collects the like reward.
    /// </summary>
    public void LikeDailyReward(){
        PlayerPrefs.SetString ("dailyRewardLike", "clicked");
        PlayerPrefs.Save();
        Utils.OpenUrl("https://www.facebook.com/examplegamepage/");
    }
} 
