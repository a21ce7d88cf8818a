/*
 * On each enable, shows the member list when the user is in an alliance and the join-alliance
 * panel otherwise, so only one of the two is active.
 */
using UnityEngine;
using SimpleJson;
using I2.Loc;

public class UIMarketplaceWindow: MonoBehaviour 
{
	public GameObject memberList;
	public GameObject joinAlliance;

	void OnEnable()
	{
		if (Game.Instance.User.IsInAlliance)
		{
			NGUITools.SetActive(memberList, true);
			NGUITools.SetActive(joinAlliance, false);
		}
		else
		{
			NGUITools.SetActive(memberList, false);
			NGUITools.SetActive(joinAlliance, true);
		}
	}
}
