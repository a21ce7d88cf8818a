using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIModal : MonoBehaviour {
	
	public static UIModal Instance;

    private static List<GameObject> modalHistory;
    private static GameObject mActive;

    /// <summary>
    /// The currently visible UI modal. This is the last UI modal that was displayed.
    /// </summary>
    public static GameObject current
    {
        get{ return mActive; }
        set{ mActive = value; }
    }
    private UISprite modalOverlay;

	void Start()
	{
		Instance = this;
        modalHistory = new List<GameObject>();

        modalOverlay = GameManager.Instance.uiModals.modalOverlay;
	}

    public static bool HasDisplayedModals
    {
        get{return modalHistory.Count > 0;}
    }

    /// <summary>
    /// This function will display the UI Modal on top of the game scene ( city or kingdom view ).
    /// </summary>
    /// <param name="view">The UI Modal game object to be shown.</param>
    public void Show(GameObject view, float delay = 0f)
    {
        StartCoroutine(IShow(view, delay, true));
        if (mActive == null)
        {
            mActive = view;
        }
    }

    public void Show(GameObject view, float delay, bool useOverlay)
    {
        StartCoroutine(IShow(view, delay, useOverlay));
        if (mActive == null)
        {
            mActive = view;
        }
    }

    private IEnumerator IShow(GameObject view, float delay, bool useOverlay)
    {
        yield return new WaitForEndOfFrame();

        bool startInCity = GameManager.inCityView;

        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        if (GameManager.inCityView == startInCity && view != null)
        {
            if (useOverlay)
            {
                modalOverlay.cachedGameObject.SetActive(true);
                modalOverlay.alpha = 0f;

                TweenAlpha.Begin(modalOverlay.cachedGameObject, 0.2f, 0.7f);
            }
            else
            {
                modalOverlay.cachedGameObject.SetActive(false);
            }

            
            modalHistory.Add(view);
            view.SetActive(true);

            view.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            view.GetComponent<UIPanel>().alpha = 0f;

            TweenAlpha.Begin(view, 0.2f, 1f);
            TweenScale scale = TweenScale.Begin(view, 0.2f, new Vector3(1f, 1f, 1f));
            scale.method = UITweener.Method.EaseIn;
        }

        yield return null;
    }

	/// <summary>
    /// This function hides the specified game object.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="delay">Delay in seconds.</param>	
	public void Hide (GameObject go, float delay=0f)
	{
		StartCoroutine(IHide(go, delay));
	}
	
	IEnumerator IHide (GameObject go, float delay)
	{
		if( delay != 0f )
		{
			yield return new WaitForSeconds(delay);
		}

        yield return new WaitForEndOfFrame();

        if (go != null)
        {        
            go.SetActive(false);
            modalHistory.Remove(go);

           if (modalHistory.Count == 0)
            {
                if(GameManager.Instance.ExecuteAfterHideAll == GameManager.QueueAction.OpenTilePopup)
                {
                    UIModalButton modal = GameManager.Instance.activeKingdomTile.GetComponent<UIModalButton>();
                    if (modal != null)
                        modal.OnClick();
                }
                GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.None;
            }
        }
        if (modalHistory.Count == 0)
            modalOverlay.cachedGameObject.SetActive(false);
	}

    public void HideAll()
    {
        if (modalHistory != null)
        {
            for (int i = 0; i < modalHistory.Count; i--, i++)
            {
                GameObject go = modalHistory[i];
                go.SetActive(false);
                modalHistory.Remove(go);
            }
        }
        GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.None;
        modalOverlay.cachedGameObject.SetActive(false);
    }

    public void HideLast()
    {
        if (modalHistory.Count > 0)
        {
            GameObject lastModal = modalHistory[modalHistory.Count - 1];
            lastModal.SetActive(false);
            modalHistory.Remove(lastModal);
            if (modalHistory.Count == 0)
                modalOverlay.cachedGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// This function hides all the modals that are currently visible and displays the UI Modal that is passed as a parameter.
    /// </summary>
    /// <param name="view">The UI Modal that will be displayed.</param>
    /// <param name="delayModal">The delay in seconds, before the UI Modal passed as a parameter is displayed.</param>
    public void HideExistingAndShow(GameObject view, float delayModal = 0f)
    {
        HideAll();
        Show(view, delayModal, true);
    }

    public void HideExistingAndShow(GameObject view, float delayModal, bool darkOverlay)
    {
        HideAll();
        Show(view, delayModal, darkOverlay);
    }

};
