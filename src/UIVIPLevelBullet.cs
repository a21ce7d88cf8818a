/*
 * Shows one VIP level. Set records the level and state, activates the parent matching the state
 * and hides the other three. Focus shows or hides notFocusedParent, hiding it when focused.
 */
using UnityEngine;

public class UIVIPLevelBullet : MonoBehaviour
{
	public GameObject availableParent;
    public GameObject currentParent;
    public GameObject activeParent;
	public GameObject lockedParent;
    public GameObject notFocusedParent;

	public UILabel levelLabel;

	public byte Level { get; private set; }
	public VipLevelState VipState { get; private set; }
	
	
	public void Set(VipLevelState levelState, byte level)
	{
		Level = level;
		VipState = levelState;
		NGUITools.SetActive(availableParent, levelState == VipLevelState.Available);
        NGUITools.SetActive(activeParent, levelState == VipLevelState.Active);
        NGUITools.SetActive(lockedParent, levelState == VipLevelState.Locked);
        NGUITools.SetActive(currentParent, levelState == VipLevelState.Current);

        levelLabel.text = Level.ToString();
	}

    public void Focus(bool on)
    {
        NGUITools.SetActive(notFocusedParent, !on);
    }

	public enum VipLevelState
	{
		Available,
        Current,
        Active,
        Locked,
        /// <summary>
        /// The longer names are aliases with the same values, e.g. VipCurrentlyActive equals Active
        /// and so activates activeParent.
        /// </summary>
        VipCurrentlyActive = Active, VipNotActivated = Current, VipActivatedInThePast = Available, VipWillBeActivatedInTheFuture = Locked
	}
}
