/*
 * Controls the kingdom map's top menu: it hides and shows the main UI and its background,
 * recentres the map grid on the castle, landmarks, the war zone or the KvK wonder, and opens
 * bookmarks. Hiding works three ways: an animated toggle, an instant toggle used when the app
 * pauses, and an auto-fader that hides the UI a few seconds after a map drag ends. All three share
 * isMainUiVisible, and each ends by moving the window holder's bottom anchor. The animated paths
 * reactivate objects before fading in and deactivate them in the tween's finish callback after
 * fading out.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class UIKingdomViewTopMenu : MonoBehaviour {

	#region Public Variables
	public GameObject backgroundHolder;
	public UISprite fullscreenButtonSprite;
	public UICoordinatesNotification coordinatesNotification;
    public GameObject jumpToKvKButton;
    /// <summary>
    /// -1 means no value was set in the inspector; Start then copies the window holder's current
    /// bottom anchor value, which ToggleWindowHolderBottomAnchor restores whenever the UI is shown
    /// again.
    /// </summary>
    public float initialBottomWindowHolderRelative = -1.0f;
    #endregion


    #region Private Variables
    private bool isMainUiVisible = true;
    private bool isAnimatingFade = false;
    private bool autoFadingEnabled = true;
	private uint focusedLandmarkIndex = 0;
    /// <summary>
    /// Handle to the running ICheckFader countdown, kept so drags and ManualOverride can stop it.
    /// </summary>
    private IEnumerator autoFaderCoroutine;
	/// <summary>
	/// Seconds counted by ICheckFader since the last drag ended; the UI hides when this reaches
	/// fadeTime.
	/// </summary>
	private int inactivitySeconds = 0;
	private int fadeTime = 3; // seconds
	#endregion
    

	#region UnityFunctions
    public void Start()
    {
        if (initialBottomWindowHolderRelative == -1.0f) //not initialized
        {
            initialBottomWindowHolderRelative = GameManager.Instance.uiWindows.windowHolder.bottomAnchor.relative;
        }
    }
	#endregion

    public void UpdateKvKButton()
    {
        // The KvK button is active only while some game event of type KVKEvent exists.
        GameEvent kvkEvent = Game.Instance.GameEvents.FirstOrDefault(x => x.GameEventType == GameEvent.EventType.KVKEvent);
        NGUITools.SetActive(jumpToKvKButton, kvkEvent != null);
    }
    
    public bool IsMainUiVisible
    {
        get
        {
            return isMainUiVisible;
        }
    }
    public bool IsAnimatingFade
    {
        get
        {
            return isAnimatingFade;
        }
    }

	/// <summary>
	/// Stops any pending auto-hide and turns auto-fading off; nothing in this class sets
	/// autoFadingEnabled back to true, so later drags no longer show or hide the UI.
	/// </summary>
	public void ManualOverride() {
		if (autoFaderCoroutine != null) StopCoroutine (autoFaderCoroutine);
		inactivitySeconds = 0;
		autoFadingEnabled = false;
	}

	public void ToggleFullScreenMode()
    {
        // A hidden UI has inactive objects, so they are reactivated first or the fade-in could not
        // be seen.
        if ( false == isMainUiVisible )
        {
            NGUITools.SetActive(GameManager.Instance.uiComponents.mainUi, true);
            NGUITools.SetActive(backgroundHolder, true);
        }

        isAnimatingFade = true;

        // Fades to alpha 0 over 0.3 s when currently visible and to 1 when hidden; both tweens
        // call ToggleGameObjects when they finish.
        UITweener topFader = TweenAlpha.Begin(GameManager.Instance.uiComponents.mainUi, 0.3f, isMainUiVisible ? 0 : 1, 0);
        UITweener bgFader = TweenAlpha.Begin(this.backgroundHolder, 0.3f, isMainUiVisible ? 0 : 1, 0);

        EventDelegate.Add(topFader.onFinished, ToggleGameObjects);
        EventDelegate.Add(bgFader.onFinished, ToggleGameObjects);
        
        fullscreenButtonSprite.spriteName = isMainUiVisible ? "fullscreen_off_button" : "fullscreen_on_button";
        // The flag flips now, before the tweens end, so ToggleGameObjects later reads the new
        // state: after a hide it deactivates the faded objects, after a show it keeps them active.
        isMainUiVisible = !isMainUiVisible;
        ToggleWindowHolderBottomAnchor(isMainUiVisible);
    }

	/// <summary>
	/// Passing true fades the UI out and leaves it inactive, while false reactivates it and fades
	/// it in; ICheckFader passes true and drag end passes false.
	/// </summary>
	private void ManualToggleFullScreenMode (bool show) {
		if ( false == show )
		{
			NGUITools.SetActive (GameManager.Instance.uiComponents.mainUi, true);
			NGUITools.SetActive (backgroundHolder, true);
		}
		
		isAnimatingFade = true;
		
		UITweener topFader = TweenAlpha.Begin (GameManager.Instance.uiComponents.mainUi, 0.2f, show ? 0 : 1, 0);
		UITweener bgFader = TweenAlpha.Begin (this.backgroundHolder, 0.2f, show ? 0 : 1, 0);

		// Built by method name so a bool argument can be attached; parameter 0 is set to !show,
		// the active state the objects get once the 0.2 s fade ends.
		var toggleGameObjectsDelegate = new EventDelegate(this, "ManualToggleGameObjects");
		toggleGameObjectsDelegate.parameters[0].value = !show;
		EventDelegate.Add (topFader.onFinished, toggleGameObjectsDelegate);
		EventDelegate.Add (bgFader.onFinished, toggleGameObjectsDelegate);
		
		fullscreenButtonSprite.spriteName = show ? "fullscreen_off_button" : "fullscreen_on_button";
		// After this flip, show holds the resulting visibility, so isMainUiVisible and the anchor
		// follow it.
		show = !show;
		isMainUiVisible = show;
		ToggleWindowHolderBottomAnchor(show);
	}

    void ToggleWindowHolderBottomAnchor(bool isVisible)
    {
        if (GameManager.Instance.uiWindows.windowHolder != null)
        {
            // Visible restores the captured bottom anchor value; hidden sets relative to 0,
            // pinning the holder's bottom edge to its target's bottom edge.
            if (isVisible)
            {
                GameManager.Instance.uiWindows.windowHolder.bottomAnchor.relative = this.initialBottomWindowHolderRelative;
                GameManager.Instance.uiWindows.windowHolder.ResetAndUpdateAnchors();
            }
            else
            {
                GameManager.Instance.uiWindows.windowHolder.bottomAnchor.relative = 0;
                GameManager.Instance.uiWindows.windowHolder.ResetAndUpdateAnchors();
            }
        }
    }

	public void JumpToLandmark()
    {
        UIModal.Instance.HideAll();
        
        // Cycles through the landmarks: the index wraps to 0 once it equals the array length, so
        // with 3 landmarks successive calls visit 0, 1, 2, 0.
        if (focusedLandmarkIndex == Game.KingdomLandmarks.Length)
            focusedLandmarkIndex = 0;

        var coordinate = Game.KingdomLandmarks[focusedLandmarkIndex].DisplayCoordinates;

        KingdomGridHandler.Instance.CenterGridPosition((int)coordinate.x, (int)coordinate.y, Game.Instance.User.DisplayKingdomId);

        coordinatesNotification.ShowCoordinatesNotification(Game.Instance.User.DisplayKingdomId.ToString(), coordinate.x.ToString(), coordinate.y.ToString());

        // Incremented after use so the next call moves on; OnDisable resets it to the first
        // landmark.
        focusedLandmarkIndex++;
    }

    public void JumpToWarZone()
    {
        UIModal.Instance.HideAll();

        // get war zone coordinates for user's kingdom
        int kingdomId = Game.Instance.Kingdoms.GetRealKingdomId(Game.Instance.User.MyOrOriginalDisplayKingdom);
        // The grid is centred using the real kingdom id, while the notification shows the display
        // kingdom id and the war zone's display coordinates.
        Vector2 grid = WarZone.GetCenterGridCoordinates(kingdomId);

        KingdomGridHandler.Instance.CenterGridPosition(grid);

        Vector2 warCenter = WarZone.GetCenterDisplayCoordinates();

        coordinatesNotification.ShowCoordinatesNotification(Game.Instance.User.MyOrOriginalDisplayKingdom.ToString(), 
            warCenter.x.ToString(), warCenter.y.ToString());
    }

    public void JumpToKvkWonder()
    {
        UIModal.Instance.HideAll();

        GameEvent kvkEvent = Game.Instance.GameEvents.FirstOrDefault(x => x.GameEventType == GameEvent.EventType.KVKEvent);

        // With no KvK event there is nothing to jump to, so the call ends after closing modals.
        if (kvkEvent == null) return;

        // OtherKingdom is passed as is to find the grid centre and converted with
        // GetDisplayKingdomId for the notification text.
        int challengerKingdomId = ((KvKGameEvent)kvkEvent).OtherKingdom;

        // get wonder coordinates for the challenger kingdom
        Vector2 grid = WarZone.GetCenterGridCoordinates(challengerKingdomId);

        KingdomGridHandler.Instance.CenterGridPosition(grid);

        Vector2 warCenter = WarZone.GetCenterDisplayCoordinates();

        coordinatesNotification.ShowCoordinatesNotification(Game.Instance.Kingdoms.GetDisplayKingdomId(challengerKingdomId).ToString(),
            warCenter.x.ToString(), warCenter.y.ToString());
    }

	/// <summary>
	/// Toggles without tweening: alpha is set directly, then both objects are activated or
	/// deactivated to match the new state in the same call, with no finish callback involved.
	/// </summary>
	public void InstantToggleFullScreen () {
		
		if ( false == isMainUiVisible )
		{
			NGUITools.SetActive (GameManager.Instance.uiComponents.mainUi, true);
			NGUITools.SetActive (backgroundHolder, true);
		}

		GameManager.Instance.uiComponents.mainUi.GetComponent<UIRect> ().alpha = isMainUiVisible ? 0 : 1;
		backgroundHolder.GetComponent<UIRect> ().alpha = isMainUiVisible ? 0 : 1;
        fullscreenButtonSprite.spriteName = isMainUiVisible ? "fullscreen_off_button" : "fullscreen_on_button";

        isMainUiVisible = !isMainUiVisible;
        NGUITools.SetActive(GameManager.Instance.uiComponents.mainUi, isMainUiVisible);
        NGUITools.SetActive(backgroundHolder, isMainUiVisible);
        ToggleWindowHolderBottomAnchor(isMainUiVisible);
	}

	public void OpenBookmarksWindow () {
        // fix clean overriding windows
        UIWindow.ShowClean (null, true);
        UIWindow.ShowClean (GameManager.Instance.uiWindows.uiBookmarksWindow, true);
	}

	#region Private Functions
	/// <summary>
	/// Runs as a tween onFinished callback and relies on UITweener.current, which NGUI sets while
	/// finish callbacks run; each of the two fades calls it once for its own object.
	/// </summary>
	public void ToggleGameObjects () {
		isAnimatingFade = false;
		GameObject go = UITweener.current.gameObject;
		NGUITools.SetActive (go, isMainUiVisible);
	}

	/// <summary>
	/// Same as ToggleGameObjects, but the active state comes from the delegate parameter set in
	/// ManualToggleFullScreenMode instead of isMainUiVisible.
	/// </summary>
	public void ManualToggleGameObjects(bool show) {
		isAnimatingFade = false;
		GameObject go = UITweener.current.gameObject;
		NGUITools.SetActive (go, show);
	}

	
	public void CenterOnCastle() {
        KingdomGridHandler.Instance.CenterGridPosition(new Vector2(Game.Instance.User.X, Game.Instance.User.Y));
        coordinatesNotification.ShowCoordinatesNotification(
            Game.Instance.User.DisplayKingdomId.ToString(), Game.Instance.User.DisplayCoordinates.x.ToString(), Game.Instance.User.DisplayCoordinates.y.ToString());
	}

	/// <summary>
	/// Clears the fade flag and restarts landmark cycling from index 0 for the next time the menu
	/// is used.
	/// </summary>
	public void OnDisable() {
		isAnimatingFade = false;
		focusedLandmarkIndex = 0;
	}

	// handler on game being sent to background or coming back again
	void OnApplicationPause (bool pauseStatus) {
		// Only a pause while hidden matters: InstantToggleFullScreen then flips the UI back to
		// visible without a tween.
		if (pauseStatus && !isMainUiVisible) {
			InstantToggleFullScreen ();
		}
	}

	void OnEnable () {
	}

	/// <summary>
	/// When a drag ends with auto-fading on, the UI is shown again, the counter reset and a new
	/// countdown started, so it hides about fadeTime seconds after the last drag.
	/// </summary>
	void OnStopDragKingdomScrollView () {
		if (autoFaderCoroutine != null) StopCoroutine (autoFaderCoroutine);
		if (autoFadingEnabled) {
			ManualToggleFullScreenMode (false);
			inactivitySeconds = 0;
			CheckFader ();
		}
	}

	/// <summary>
	/// Stops the countdown so the UI does not hide while the map is being dragged.
	/// </summary>
	void OnDragStartedKingdomScrollView () {
		if (autoFaderCoroutine != null) StopCoroutine (autoFaderCoroutine);
	}

	void CheckFader () {
		if (autoFadingEnabled) {
			autoFaderCoroutine = ICheckFader ();
			StartCoroutine (autoFaderCoroutine);
		}
	}

	/// <summary>
	/// Counts up one second per loop from inactivitySeconds; from 0 with fadeTime 3 it loops three
	/// times, about 3 s, then hides the UI with ManualToggleFullScreenMode(true).
	/// </summary>
	IEnumerator ICheckFader () {
		while (inactivitySeconds < fadeTime) {
			inactivitySeconds++;
			yield return new WaitForSeconds (1);
		}
		ManualToggleFullScreenMode (true);
	}
	#endregion
}
