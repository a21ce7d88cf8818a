/*
 * Keeps a hero portrait's stamina bar current and makes the portrait pulse while the hero has
 * unspent skill points. While enabled, it calls UpdateInfo once a second and listens to
 * HeroHandler.heroUpdate. A level-up restarts both the looping animation and the polling. The
 * polling stops itself once stamina is full and no points remain, and it kills the animation when
 * the points run out.
 */
using UnityEngine;

public class UIHeroDisplay : MonoBehaviour {
	public UIProgressBar staminaProgressBar;
	public Holoville.HOTween.Sequence heroPortraitSkills;

   	void OnEnable()
	{
		InvokeRepeating("UpdateInfo",0.001f, 1f);

		if (Game.Instance.HeroHandler.Hero.AvailableSkillPoints > 0)
		{
			StartHeroAnimation();
		}

		HeroHandler.heroUpdate += OnLevelUp;
    }

	void OnDisable(){
		CancelInvoke("UpdateInfo");

		HeroHandler.heroUpdate -= OnLevelUp;

	}

	void UpdateInfo(){
		if (Game.Instance.HeroHandler.Stamina != null) {
			// The fill is Amount over Capacity as a 0–1 fraction. For example, 30 of 120 gives
			// 0.25.
			staminaProgressBar.value = ((float)Game.Instance.HeroHandler.Stamina.Amount) / ((float)Game.Instance.HeroHandler.Stamina.Capacity);
		}

		if (heroPortraitSkills != null && Game.Instance.HeroHandler.Hero.AvailableSkillPoints == 0)
		{
			heroPortraitSkills.Kill();
		}

		// Once nothing on screen can change, the polling ends. OnLevelUp is what starts it again.
		if (Game.Instance.HeroHandler.Stamina != null && Game.Instance.HeroHandler.Stamina.Amount >= Game.Instance.HeroHandler.Stamina.Capacity && Game.Instance.HeroHandler.Hero.AvailableSkillPoints == 0)
		{
			CancelInvoke("UpdateInfo");
		}
	}  

	void OnLevelUp()
	{
		StartHeroAnimation();
		// Cancelling before re-invoking leaves a single repeating call instead of stacking a
		// second one.
		CancelInvoke("UpdateInfo");
		InvokeRepeating("UpdateInfo",0.001f, 1f);
	}

	void StartHeroAnimation()
	{
		// Returns early while the sequence is still tweening this transform, so repeated level-ups
		// do not build overlapping sequences.
		if (heroPortraitSkills != null && heroPortraitSkills.IsTweening(transform))
		{
			return;
		}

		// Loops(-1) with Yoyo repeats forever, and AutoKill(false) keeps the sequence alive
		// between loops. It ends only through Kill in UpdateInfo.
		heroPortraitSkills = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms()
				.Loops(-1, Holoville.HOTween.LoopType.Yoyo)
				.AutoKill(false));

		float angleDelay = 0.1f;

		// One pass runs as follows: scale to 1.1 and back at 0.3 s each, then a wobble around z to
		// -2, 2, -2 and 0 degrees at 0.1 s each, then a 3 s pause. That is 4.0 s in all, and Yoyo
		// plays alternate passes in reverse.
		heroPortraitSkills.Append(Holoville.HOTween.HOTween.To(transform,0.3f,"localScale", new Vector3(1.1f, 1.1f, 1.1f), false, Holoville.HOTween.EaseType.EaseInOutQuad, 0));
		heroPortraitSkills.Append(Holoville.HOTween.HOTween.To(transform,0.3f,"localScale", Vector3.one, false, Holoville.HOTween.EaseType.EaseInOutQuad, 0));
		heroPortraitSkills.Append(Holoville.HOTween.HOTween.To(transform,angleDelay,"localRotation", new Vector3(0, 0, -2), false, Holoville.HOTween.EaseType.EaseInSine, 0));
		heroPortraitSkills.Append(Holoville.HOTween.HOTween.To(transform,angleDelay,"localRotation", new Vector3(0, 0, 2), false, Holoville.HOTween.EaseType.EaseInSine, 0));
		heroPortraitSkills.Append(Holoville.HOTween.HOTween.To(transform,angleDelay,"localRotation", new Vector3(0, 0, -2), false, Holoville.HOTween.EaseType.EaseInSine, 0));
		heroPortraitSkills.Append(Holoville.HOTween.HOTween.To(transform,angleDelay,"localRotation", new Vector3(0, 0, 0), false, Holoville.HOTween.EaseType.EaseInSine, 0));
		heroPortraitSkills.AppendInterval(3);

		heroPortraitSkills.Play();
	}
}
