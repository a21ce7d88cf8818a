/*
 * Forwards a click to the game event window, passing the event type configured on this component.
 */
using UnityEngine;

public class UIEventTypePicker : MonoBehaviour 
{
	public GameEvent.EventType GameEventType = GameEvent.EventType.UserEvent;

	public void OnClick()
	{
		GameManager.Instance.uiScripts.uiGameEvent.PickEventType (GameEventType);
	}
}
