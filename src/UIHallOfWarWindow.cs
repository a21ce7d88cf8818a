/*
 * Keeps the Hall of War tab badges in step with the alliance rally counts, showing the number of
 * war and defensive rallies on each tab. The badges refresh on enable and whenever
 * GameManager.UpdateRally fires while the window is open.
 */
using UnityEngine;

public class UIHallOfWarWindow : MonoBehaviour
{
	[Header("Tabs")]
	public UIToggle warRallyTab;
	public UIToggle defenseRallyTab;
	
	[Header("Tab Notification Icon")]
	public UILabel warRallyTabNotification;
	public UILabel defenseRallyTabNotification;
	
	/// <summary>
	/// Parent objects of the badge labels, cached in Awake; showing or hiding them shows or hides
	/// the whole badge.
	/// </summary>
	private GameObject warRallyTabNotificationHolder;
	private GameObject defenseRallyTabNotificationHolder;
	
	void OnEnable ()
	{
		CheckTabNotifiers();

		GameManager.UpdateRally += CheckTabNotifiers;
	}
	
	void OnDisable ()
	{
		GameManager.UpdateRally -= CheckTabNotifiers;
	}
	
	/// <summary>
	/// Outside an alliance both badges are hidden whatever the counts are; inside one, each badge
	/// shows only when its count is above zero, for example 3 war rallies and 0 defensive rallies
	/// shows "3" on the war tab only.
	/// </summary>
	void CheckTabNotifiers()
	{
		if(Game.Instance.User.IsInAlliance)
		{
			if(Game.Instance.Rallies.Count > 0)
			{
				NGUITools.SetActive(warRallyTabNotificationHolder, true);
				warRallyTabNotification.text = Game.Instance.Rallies.Count.ToString();
			}
			else
			{
				NGUITools.SetActive(warRallyTabNotificationHolder, false);
			}
			
			if(Game.Instance.DefensiveRallies.Count > 0)
			{
				NGUITools.SetActive(defenseRallyTabNotificationHolder, true);
				defenseRallyTabNotification.text = Game.Instance.DefensiveRallies.Count.ToString();
			}
			else
			{
				NGUITools.SetActive(defenseRallyTabNotificationHolder, false);
			}
		}
		else
		{
			NGUITools.SetActive(warRallyTabNotificationHolder, false);
			NGUITools.SetActive(defenseRallyTabNotificationHolder, false);
		}
	}
	
	/// <summary>
	/// Unity calls Awake before the first OnEnable, so the holders are set before CheckTabNotifiers
	/// first uses them.
	/// </summary>
	void Awake ()
	{
		warRallyTabNotificationHolder = warRallyTabNotification.transform.parent.gameObject;  //Object for the War Rally alert element
		defenseRallyTabNotificationHolder = defenseRallyTabNotification.transform.parent.gameObject;  //Object for the Defense Rally alert element
	}
}
