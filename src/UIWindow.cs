/*
 * Keeps one active NGUI panel plus two static lists: mHistory holds panels to return to and
 * mFading holds panels waiting to be switched off. Show pushes the current panel and activates the
 * new one, GoBack pops and reactivates, and the Clean and Close variants unwind or clear the stack
 * and schedule an asset unload. A lazily created, scene-persistent instance runs Update, which
 * drains mFading every frame and routes Escape to modals, history or a quit prompt.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;

//Handles which ui window is active and shown
[AddComponentMenu("NGUI/UI/Window Panel")]
public class UIWindow : MonoBehaviour
{
	private static UIWindow mInst;
	/// <summary>
	/// Back stack; null entries are skipped when popped.
	/// </summary>
	public static BetterList<UIPanel> mHistory = new BetterList<UIPanel>();
	/// <summary>
	/// Panels switched off on the next FadeWindows call, but only while hideLauncher is true.
	/// </summary>
	public static BetterList<UIPanel> mFading = new BetterList<UIPanel>();

	private static UIPanel mActive;

	static public UIPanel current
	{
		get
		{
            return mActive;
		}
		set
		{
            MetricsManager.Instance.googleAnalytics.LogScreen(value.name);

            mActive = value;
		}
	}

	public static bool hideLauncher = false;

    public static event System.Action<UIPanel> OpenWindow;
	public static event System.Action<UIPanel> CloseWindow;

	/// <summary>
	/// Hidden object kept across scene loads so Update and the unload coroutine have a host.
	/// </summary>
	static void CreateInstance()
	{
		if (mInst == null)
		{
			GameObject go = new GameObject("_UIWindow");
			mInst = go.AddComponent<UIWindow>();
			
			DontDestroyOnLoad(go);
		}
	}

	public static void SetActiveWindow(UIPanel window)
	{
		mActive = window;
	}

	public static void Add(UIPanel window)
	{
		if (mActive == window) return;
		CreateInstance();
		if (mActive == null) mActive = window;
	}

	static public void Show(UIPanel window, bool hideLauncherWindow = false)
	{
		if (mActive == window) return;
		hideLauncher = hideLauncherWindow;
		CreateInstance();

		if (mActive != null)
		{
			mFading.Add(mActive);
			mHistory.Add(mActive);
		}

		// A target already in history is taken out of both lists so going back never returns to it
		// and fading never switches it off.
		if (mHistory.Remove(window))
		{
			mFading.Remove(window);
		}

		mActive = window;

		if (mActive != null)
		{
			mActive.gameObject.SetActive(true);
			if( OpenWindow != null ) OpenWindow(mActive);
		}

        UIModal.Instance.HideAll();
	}

	static public void ShowWithCustomBack(UIPanel _window, UIPanel _customBack,  bool _hideLauncherWindow)
	{
		if (mActive == _window) return;
		hideLauncher = _hideLauncherWindow;
		CreateInstance();
		
		if (mActive != null)
		{
			mFading.Add(mActive);
			// The custom panel, not the current one, becomes the Back target; the current one
			// still fades.
			mHistory.Add(_customBack);
		}
		
		if (mHistory.Remove(_window))
		{
			mFading.Remove(_window);
		}
		
		mActive = _window;
		
		if (mActive != null)
		{
			mActive.gameObject.SetActive(true);
			if( OpenWindow != null ) OpenWindow(mActive);
		}
		UIModal.Instance.HideAll();
	}

	static public void Hide(UIPanel window)
	{
		if (mActive == window)
			GoBack();

		// CloseWindow fires for the given panel even when it was not active and no back step ran.
		if( CloseWindow != null ) CloseWindow(window);

        UIModal.Instance.HideAll();
	}

	static public void CheckAndHideWindow(UIPanel window)
	{
		if (current == window)
			Hide(window);
	}

	static public void GoBack()
	{
		CreateInstance();

		if (mHistory.size > 0)
		{
			if (mActive != null)
			{
				if( CloseWindow != null ) CloseWindow(mActive);
				
				// Makes the next FadeWindows deactivate the outgoing panel.
				hideLauncher = true;
				mFading.Add(mActive);
				mActive = null;
			}

			while (mActive == null && mHistory.size > 0)
			{
				mActive = mHistory.Pop();
				if (mActive != null)
				{
					mActive.gameObject.SetActive(true);
					mFading.Remove(mActive);
					break;
				}
			}
		}

        UIModal.Instance.HideAll();
		// Once history is empty a queued action runs once and is reset; OpenTilePopup clicks the
		// active kingdom tile's UIModalButton, and if the tile has none the method returns before
		// the reset.
		if( mHistory.size == 0)
		{
			switch ( GameManager.Instance.ExecuteAfterHideAll )
			{
			case    GameManager.QueueAction.OpenTilePopup:
				UIModalButton modalButton = GameManager.Instance.activeKingdomTile.GetComponent<UIModalButton>();
				if( modalButton == null)
				{
					return;
				}
				modalButton.OnClick();
				break;

			}
			GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.None;
		}


	}

	/// <summary>
	/// Same unwinding as GoBack but without reactivating the popped panel or running the queued
	/// action; ShowClean calls it repeatedly.
	/// </summary>
	static public void GoBackClean()
	{
		CreateInstance();
		
		if (mHistory.size > 0)
		{
			if (mActive != null)
			{
				if( CloseWindow != null ) CloseWindow(mActive);
				
				hideLauncher = true;
				mFading.Add(mActive);
				mActive = null;
			}
			
			while (mActive == null && mHistory.size > 0)
			{
				mActive = mHistory.Pop();
				if (mActive != null)
				{
					mFading.Remove(mActive);
					break;
				}
			}
		}

        UIModal.Instance.HideAll();
         mInst.StartCoroutine(mInst.UnloadUnusedResourcesAsync());
	}

	static public void ShowClean(UIPanel window = null, bool hideLauncherWindow = false)
	{
        // Removed first so unwinding the stack does not stop on the target.
        if (mHistory.Contains(window))
        {
            mHistory.Remove(window);
        }

		if (mActive == window) return;
		CreateInstance();
		
		// Leaves mActive at the oldest history entry with history empty.
		while (mHistory.size > 0)
		GoBackClean();

		// GoBackClean set hideLauncher, so every unwound panel is deactivated now rather than next
		// frame.
		FadeWindows();

		if (window != null)
        {
            if (hideLauncherWindow)
            {
                if (mActive != null)
                {
                    mActive.gameObject.SetActive(false);
                }                
            }

			Show(window, hideLauncherWindow);
        }
		else if (mActive != null)
		{
			mActive.gameObject.SetActive(true);
			if (OpenWindow != null) OpenWindow(mActive);
		}

        UIModal.Instance.HideAll();
        mInst.StartCoroutine(mInst.UnloadUnusedResourcesAsync());
	}

	float unloadBufferStart;
	[SerializeField]
	private float unloadBufferTime = 3f;
	bool UnloadPending = false;
	/// <summary>
	/// Debounced: each call moves the start time but only the first coroutine waits; calls at 0 s
	/// and 2 s with a 3 s buffer unload once, around 5 to 5.5 s, checking every half second.
	/// </summary>
	IEnumerator UnloadUnusedResourcesAsync()
	{
		unloadBufferStart = Time.time;
		if(UnloadPending)
		{
			yield break;
		}
		UnloadPending = true;
		while(Time.time - unloadBufferStart < unloadBufferTime)
		{
			yield return new WaitForSeconds(0.5f);
		}
		Resources.UnloadUnusedAssets();
		UnloadPending = false;
	}


	static public void Close()
	{
		if (mActive != null)
		{			
			CreateInstance();
			if( CloseWindow != null ) CloseWindow(mActive);

			hideLauncher = true;
			mFading.Add(mActive);
			mHistory.Add(mActive);
			mActive = null;
		}

		// The active panel was just pushed, so clearing leaves it only in mFading with no way
		// back.
		mHistory.Clear();
        UIModal.Instance.HideAll();
	}
	
	static public void CloseAll()
	{
		CreateInstance();
		if (mActive != null)
		{
			if (CloseWindow != null) CloseWindow(mActive);
			
			mActive.gameObject.SetActive(false);
			mHistory.Clear();
			mActive = null;
		}

        UIModal.Instance.HideAll();
        mInst.StartCoroutine(mInst.UnloadUnusedResourcesAsync());
	}

	static public void FadeWindows()
	{
		// Walks backwards so RemoveAt does not shift unvisited entries; the list always ends
		// empty.
		for (int i = mFading.size; i > 0; )
		{
			UIPanel fadePanel = mFading[--i];
			mFading.RemoveAt(i);


            if (hideLauncher)
            {
                fadePanel.gameObject.SetActive(false);
            }
		}
	}

	protected void Update()
	{
		FadeWindows();

		// Escape is handled in priority order: onboarding swallows it, maintenance or update
		// popups quit, a promo closes, then the last modal, then one history step, else a quit
		// prompt.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            if (GameManager.Instance.uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.activeSelf)
			{
                return;
			}

            if (GameManager.Instance.uiWindows.maintenance.gameObject.activeSelf)
			{
			    Application.Quit();
			}

            if (GameManager.Instance.uiScripts.uiPromoDisplay.IsPromoVisible)
			{
			    GameManager.Instance.uiScripts.uiPromoDisplay.Hide();
			    return;
			}

			if( GameManager.Instance.isUpdateVersionPopUpVisible )
			{
				Debug.Log (" ---> QUIT APP" );
				Application.Quit();
			}

            if (UIModal.HasDisplayedModals)
            {
                StartCoroutine(IHideLastModal());                
            }
            else if (mHistory.size > 0)
            {                
                StartCoroutine(IGoBack());
            }
            else if( enabledExitGame )
            {
                // Blocks a second quit prompt for 0.5 s after one opens.
                enabledExitGame = false;
                Invoke("ReenableExitGame", 0.5f);

                GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
                    () =>
                    {
                        Application.Quit();
                    }, 
                    () =>
                    {
                        GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    }, 
                    ScriptLocalization.CloseGameTitlePopUp, 
                    ScriptLocalization.CloseGameMessagePopUp, 
                    false
                    );

                UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f);
            }

		}
	}

    System.Collections.IEnumerator IGoBack()
    {
        yield return new WaitForEndOfFrame();
        GoBack();
    }

    System.Collections.IEnumerator IHideLastModal()
    {
        yield return new WaitForEndOfFrame();
        UIModal.Instance.HideLast();
    }

    bool enabledExitGame  = true;
    void ReenableExitGame()
    {
         enabledExitGame = true;        
    }
}
