/*
 * Shows a badge with the number of quests ready to collect, updated through
 * GameManager.UpdateAvailableQuests only while the component is enabled. A positive count fades
 * the badge in and writes the number. A count above the previous one also pulses the badge's
 * scale. Zero or less fades it out.
 */
using UnityEngine;

public class UICompletedQuestsNotify : MonoBehaviour
{
	public UILabel uncollectedQuestsLabel;
	GameObject uncollectedQuestsHolder;
	int lastUncollectedQuestsNumber;
	
	void Awake()
	{
		Holoville.HOTween.HOTween.Init(true, true, true);
		// The holder is the label's parent, so the fades and the scale pulse act on the whole
		// badge, not just the text.
		uncollectedQuestsHolder = uncollectedQuestsLabel.gameObject.transform.parent.gameObject;		
	}
	
	void OnEnable()
	{
		GameManager.UpdateAvailableQuests += OnUpdateAvailableQuests;
	}
	
	void OnDisable()
	{
		GameManager.UpdateAvailableQuests -= OnUpdateAvailableQuests;
	}
	
	void OnUpdateAvailableQuests (int availableQuests)
	{
		if (availableQuests > 0)
		{
			TweenAlpha.Begin(uncollectedQuestsHolder, 0.3f, 1.0f, 0f);
			uncollectedQuestsLabel.text = availableQuests.ToString();
			
			// The previous count is stored after every update, so going from 2 to 3 pulses but
			// going from 3 to 2 does not.
			if (lastUncollectedQuestsNumber < availableQuests)
			{
                // Relative scale tween, yoyoing over four loops. On completion the scale is forced
                // back to one so the pulse leaves no drift.
                Holoville.HOTween.HOTween.To (uncollectedQuestsHolder.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(0.7f, 0.7f, 0.0f), true).Loops(4, Holoville.HOTween.LoopType.Yoyo).AutoKill(true).OnComplete(delegate(){
					uncollectedQuestsHolder.transform.localScale = Vector3.one;
				} ));
			}
		}
		else
		{
			TweenAlpha.Begin(uncollectedQuestsHolder, 0.3f, 0f, 0f);
		}
		
		lastUncollectedQuestsNumber = availableQuests;
	}	
}
