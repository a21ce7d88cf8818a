/*
 * Fills a profile panel from the shared Game.Instance state whenever it is enabled: name, avatar
 * sprite, hero level, skill points, XP and a stamina bar refreshed every second. OnEnable starts
 * the stamina timer and subscribes UpdateHero to GameManager.UpdateHeroSkillPoints, and OnDisable
 * undoes both, so the two must stay paired or the timer and handler would be added twice.
 */
using UnityEngine;

public class UIUserProfile : MonoBehaviour
{
	public UILabel userNameLabel;
	public UILabel heroLevelLabel;
	public UILabel heroNameLabel;
	public UIProgressBar heroXPProgressBar;
	public UILabel heroXPProgressBarLabel;
	public UILabel heroSkillPointsButtonLabel;
	public UIButton heroSkillPointsButton;
    public UIButton heroLordBoostsButton;
	public UISprite userAvatarSprite;
	public UIPanel changeUserAvatarPanel;

    //stamina
    public UIProgressBar staminaProgressBar;
    public UILabel staminaLabel;

    //change Country Flag
    public GameObject countryFlagButton;

	
	// Use this for initialization
	void Start ()
	{
       // Start runs once per component, so the click handler is registered a single time even
       // though the panel is enabled and disabled repeatedly.
       EventDelegate.Add(countryFlagButton.GetComponent<UIButton>().onClick, ChangeCountryFlag);
	}

	void OnEnable()
	{
		userNameLabel.text = Game.Instance.User.Name;

        // Sprite name is the side number, "_avatar_", then the avatar number; side 1 with avatar 3
        // gives "1_avatar_3".
        userAvatarSprite.spriteName = ((int)Game.Instance.User.PlayerSide) + "_avatar_" + ((int)Game.Instance.User.Avatar);

		UpdateHero();

		InvokeRepeating("UpdateStamina", 0.001f, 1f);

		GameManager.UpdateHeroSkillPoints += UpdateHero;
	}

	void UpdateHero()
	{
		Hero hero = Game.Instance.HeroHandler.Hero;
		heroNameLabel.text = I2.Loc.ScriptLocalization.LordOfPlayerName + " " + Game.Instance.User.Name;
		heroLevelLabel.text = hero.Level.ToString();
		heroSkillPointsButtonLabel.text = hero.AvailableSkillPoints.ToString();
		if( hero.Level < Game.Instance.HeroHandler.HeroMaxLevel)
        {
            heroXPProgressBar.gameObject.SetActive(true);
            // Fraction of the next level's cap already earned: 450 XP toward a cap of 1000 sets
            // the bar to 0.45; at max level the bar is hidden and no next cap is read.
            heroXPProgressBar.value = (float)hero.CurrentLevelXP / (float)(Game.Instance.HeroHandler.GetLevelExperienceCap( hero.Level + 1));
            heroXPProgressBarLabel.text = Utils.FormatNumberKilo(hero.CurrentLevelXP);
        }
		else
        {
            heroXPProgressBar.gameObject.SetActive(false);
        }   
	}

    void UpdateStamina()
    {
        // Amount over capacity, so 30 of 120 gives 0.25; nothing is updated while stamina is null.
        if (Game.Instance.HeroHandler.Stamina != null)
        {
            staminaLabel.text = Utils.FormatNumber(Game.Instance.HeroHandler.Stamina.Amount);
            staminaProgressBar.value = (float)Game.Instance.HeroHandler.Stamina.Amount / (float)Game.Instance.HeroHandler.Stamina.Capacity;
        }
	}

	void OnDisable()
	{
		CancelInvoke("UpdateStamina");
		HideChangeAvatarPanel();
		
		GameManager.UpdateHeroSkillPoints -= UpdateHero;
	}

	public void ShowChangeAvatarPanel()
	{
		changeUserAvatarPanel.gameObject.SetActive(true);
	}

	public void HideChangeAvatarPanel()
	{
		changeUserAvatarPanel.gameObject.SetActive(false);
	}
	
	public void UpdateAvatars()
	{
        GameManager.Instance.uiComponents.userAvatar.spriteName = ((int)Game.Instance.User.PlayerSide) + "_avatar_" + ((int)Game.Instance.User.Avatar);
        userAvatarSprite.spriteName = ((int)Game.Instance.User.PlayerSide) + "_avatar_" + ((int)Game.Instance.User.Avatar);
	}

    public void ChangeCountryFlag()
    {
        UIChangeCountryFlagModal.isAllianceCountryFlagSelector = false;
        UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiComponentsSpecific.changeCountryFlag.gameObject, 0f);
    }

}
