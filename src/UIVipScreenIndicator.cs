/*
 * Shows the VIP level in both labels and switches between the default and active group by whether
 * VIP is currently active.
 */
using UnityEngine;

public class UIVipScreenIndicator : MonoBehaviour
{
	public UILabel levelLabel;
	public UILabel activeLevelLabel;

    public GameObject defaultParent;
    public GameObject activeParent;

	public void UpdateInformation()
	{
		string level = Game.Instance.VipState.Level.ToString();

	    levelLabel.text = 
	    activeLevelLabel.text = level;

        NGUITools.SetActive(this.defaultParent, !Game.Instance.VipState.IsActive);
        NGUITools.SetActive(this.activeParent, Game.Instance.VipState.IsActive);
	}
}
