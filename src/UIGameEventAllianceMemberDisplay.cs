/*
 * Shows one alliance member row from a JSON object with id, name and points, and opens a message
 * composer addressed to that member when the mail button is clicked. Set must run before a click,
 * because the message uses the stored id and name.
 */
using UnityEngine;
using SimpleJson;

public class UIGameEventAllianceMemberDisplay : MonoBehaviour 
{
	public UILabel memberName;
	public UILabel points;
	public UIButton mailButton;
	public UISprite border;

	string userName;
	int userId;

	void Start()
	{
		EventDelegate.Add (mailButton.onClick, ComposeMessage);
	}

	public void Set(JSONNode json)
	{
		userId = ConvertJson.ToInt32 (json.GetValue ("id"));
		memberName.text = userName = ConvertJson.ToString(json.GetValue ("name"));
		points.text = Utils.FormatNumber (ConvertJson.ToInt64 (json.GetValue ("points")));
	}

	public void ComposeMessage()
	{
		DestinationUser destination = new DestinationUser (userId, userName);
		GameManager.Instance.ComposeMessage (destination, true);
	}
}
