/*
 * Shows the secret gift chest. While time remains it shows a closed chest, a disabled button and a
 * countdown; after that it shows an open chest, the reward and an enabled collect button. OnEnable
 * draws the view and starts the Check coroutine, which redraws once a second until the reward is
 * shown or the modal is disabled.
 */
using System.Collections;
using UnityEngine;

public class UISecretGiftModal : MonoBehaviour
{
	public UIButton collectButton;
	public UILabel collectButtonLabel;
	public UILabel collectButtonTimeLabel;
	public UISprite chestSprite;

	public UISprite rewardBackgroundSprite;
	public UISprite rewardSprite;
	public UILabel rewardLabel;

	void OnEnable()
	{
		this.UpdateView();
		// The coroutine is started by name so that StopCoroutine("Check") in UpdateView and
		// OnDisable can stop it.
		StartCoroutine("Check");
	}

	public void UpdateView()
	{
		if (GameManager.Instance.uiScripts.uiSecretGift.TimeLeft > 0)
		{
			this.rewardBackgroundSprite.enabled = false;
			this.rewardSprite.enabled = false;
			this.rewardLabel.enabled = false;
			this.chestSprite.spriteName = "chest_closed";

			this.collectButton.GetComponent<Collider>().enabled = false;
			this.collectButton.state = UIButtonColor.State.Disabled;
			this.collectButtonTimeLabel.cachedGameObject.SetActive(true);
			this.collectButtonLabel.cachedGameObject.SetActive(false);
			this.collectButtonTimeLabel.text = I2.Loc.ScriptLocalization.TimeSecretGift + "  " + Utils.FormatTime(GameManager.Instance.uiScripts.uiSecretGift.TimeLeft);
		}
		else
		{
			this.rewardBackgroundSprite.enabled = true;
			this.rewardSprite.enabled = true;
			this.rewardLabel.enabled = true;
			this.chestSprite.spriteName = "chest_open";

			this.collectButton.GetComponent<Collider>().enabled = true;
			this.collectButton.state = UIButtonColor.State.Normal;
			this.collectButtonTimeLabel.cachedGameObject.SetActive(false);
			this.collectButtonLabel.cachedGameObject.SetActive(true);

			// Polling stops only once a reward item exists. While it is null, the open chest is
			// redrawn each second, so the reward appears once it is set.
			if (GameManager.Instance.uiScripts.uiSecretGift.RewardItem != null)
			{
				string rewardString = string.Empty;
				rewardString += GameManager.Instance.uiScripts.uiSecretGift.RewardItem.GetTitle();

				this.rewardSprite.spriteName = GameManager.Instance.uiScripts.uiSecretGift.RewardItem.GetIconSpriteName();
				this.rewardLabel.text = rewardString;

				StopCoroutine("Check");
			}
		}
	}

	private IEnumerator Check()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
			yield return new WaitForEndOfFrame();
			this.UpdateView();
		}
	}

	void OnDisable()
	{
		StopCoroutine("Check");
	}
}
