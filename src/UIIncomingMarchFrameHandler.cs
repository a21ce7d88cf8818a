/*
 * Keeps the incoming-marches frame in step with GameManager.Instance.PlayerIncomingMarches. The
 * frame is hidden when that list is empty. Otherwise it is shown, with its button sprite tinted
 * red if any march is a rally, attack, scout or gather, and blue if not. UpdateView runs once at
 * Start and again on each UpdateIncomingMarches event while the component is enabled.
 */
using System;
using SimpleJson;
using UnityEngine;

public class UIIncomingMarchFrameHandler : MonoBehaviour
{
	void OnEnable()
	{
		GameManager.UpdateIncomingMarches += UpdateView;
	}

	void OnDisable()
	{
		GameManager.UpdateIncomingMarches -= UpdateView;
	}
	
	public void Start()
	{
		UpdateView ();

	}

	public void UpdateView()
	{
	    if (GameManager.Instance.PlayerIncomingMarches.Count == 0)
	    {
	        GameManager.Instance.uiComponents.incomingMarchesFrame.SetActive(false);
	        return;
	    }

	    GameManager.Instance.uiComponents.incomingMarchesFrame.SetActive(true);

	    // One matching march is enough to choose red, so the scan stops at the first.
	    var attacks = false;
	    foreach (var incomingMarch in GameManager.Instance.PlayerIncomingMarches)
	    {
	        if (incomingMarch.MarchType == March.Type.Rally ||
	            incomingMarch.MarchType == March.Type.Attack ||
                incomingMarch.MarchType == March.Type.Scout ||
                incomingMarch.MarchType == March.Type.Gather)
	        {
	            attacks = true;
	            break;
	        }
	    }

        UISprite buttonSprite = GameManager.Instance.uiComponents.incomingMarchesFrame.GetComponentInChildren<UISprite>();
        if (buttonSprite != null)
        {
            if (attacks)
                buttonSprite.color = Color.red;
            else
                buttonSprite.color = Color.blue;
        }
    }
}
