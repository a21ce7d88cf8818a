/*
 * Each frame until it holds a button, looks up the collect button of the first completed quest
 * under the quests parent and subscribes to its click. On press it can show a clean window, then
 * sends buttonPressed, hides the step object and unsubscribes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{	
	[ActionCategory(ActionCategory.Color)]
	public class NGUIButtonCollectQuest : FsmStateAction
	{
		public FsmOwnerDefault questsParent;
		
		public FsmGameObject deactivateStateOnPress;

		public FsmEvent buttonPressed;
		
		public bool showCleanOnCollectQuest = true;
		
		private UIButton but;
		
		public override void OnEnter()
		{			
			
			
		}
		
		/// <summary>
		/// The quests parent must have at least two children. Child 0 holds the completed quests
		/// group, and the first grid entry's UIButton is taken. With fewer children it only logs,
		/// and OnUpdate tries again next frame.
		/// </summary>
		private void GetQuestButton()
		{
			if(questsParent.GameObject.Value.transform.childCount > 1)
			{
				Transform completedQuests = questsParent.GameObject.Value.transform.GetChild(0);
				Debug.LogError("T " + completedQuests.gameObject.name);
				UIQuestGroup completedQuestsGroup = completedQuests.GetComponentInChildren<UIQuestGroup>();
				Debug.LogError("completedQuestsGroup "+completedQuestsGroup.gameObject.name);
				Transform firstCompletedQuest = completedQuestsGroup.Grid.transform.GetChild(0);
				Debug.LogError("firstCompletedQuest "+firstCompletedQuest.gameObject.name);
				UIButton uib = firstCompletedQuest.GetComponentInChildren<UIButton>();
				Debug.LogError("uib "+firstCompletedQuest.gameObject.name);

                if (uib != null)
                {
                    Debug.Log("uib is not null " + uib.gameObject.name);
                    this.but = uib;
                    EventDelegate.Add(but.onClick, this.ButtonPressed);
                }
                else
                {
                    Debug.LogError("uib is null");
                }
            }
			else
			{
				Debug.LogError("not enough children: "+questsParent.GameObject.Value.transform.childCount +" quest parent name: "+questsParent.GameObject.Value.transform.name);
			}
		}
		
		public override void OnUpdate()
		{
			// The lookup runs every frame until a button is found, so a quest list built after the
			// state is entered is still picked up.
			if (but == null)
			{
				Debug.Log("Button is null");
				GetQuestButton();
			}
		}
		
		public void ButtonPressed()
		{
		    if (showCleanOnCollectQuest)
		    {
		        UIWindow.ShowClean(null, true);
		    }

		    Fsm.Event(buttonPressed);
			if(deactivateStateOnPress != null && deactivateStateOnPress.Value != null)
			{
				deactivateStateOnPress.Value.SetActive(false);
			}


		    // Unsubscribing stops a later click from sending the event again. The button stays
		    // stored, so OnUpdate does not subscribe again.
		    EventDelegate.Remove(but.onClick,this.ButtonPressed);
		}

	}

}
