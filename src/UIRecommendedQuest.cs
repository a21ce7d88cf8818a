/*
 * Animates the advisor button and its speech bubble with HOTween. Start waits for the user to
 * load, sets the advisor sprite from the player side, then runs a grow-and-settle pop. The
 * completion of that pop starts the speech-bubble pulse. HighlightQuest replays the bubble pulse
 * for much longer.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using I2.Loc;
using System.Collections;
using UnityEngine;

public class UIRecommendedQuest : MonoBehaviour
{
	public GameObject advisor;

	public GameObject speechBubble;

	public GameObject arrow;

	private void Awake()
	{
		// Initialises HOTween in Awake, which runs before Start builds the first sequence.
		HOTween.Init(true, true, true);
	}

	public void UpdateAdviser()
	{
		// The sprite name is the numeric PlayerSide value followed by "_advisor_circle"; for
		// example, side 2 gives "2_advisor_circle".
		this.advisor.GetComponent<UIButton>().normalSprite = (int)(Game.Instance.User.PlayerSide) + "_advisor_circle";
	}

	private void Start()
	{
		base.StartCoroutine(this.GetUserAdviser());
	}

	/// <summary>
	/// Polls once per frame until Game.Instance.User exists, because the sprite name depends on the
	/// user's side.
	/// </summary>
	private IEnumerator GetUserAdviser()
	{
		while (Game.Instance.User == null)
		{
			yield return null;
		}
		this.UpdateAdviser();
		this.StartAdvisorAnimation();
		yield break;
	}

	public void ShowQuestArrow()
	{
		NGUITools.SetActive(this.arrow, true);
	}

	public void DeactivateArrow()
	{
		NGUITools.SetActive(this.arrow, false);
	}

	public void StartAdvisorAnimation()
	{
		// Three seconds idle, then 0.1 s to vanish and 0.6 s to overshoot to 1.1, dip to 0.8 and
		// settle at 1. That is about 3.7 s before OnComplete starts the speech bubble.
		Sequence sequence = new Sequence(new SequenceParms().Id("sequence_01").OnComplete(new TweenDelegate.TweenCallbackWParms(this.StartSpeechBubbleAnimation), new object[0]));
		sequence.AppendInterval(3f);
		sequence.Append(HOTween.To(this.advisor.transform, 0.1f, "localScale", Vector3.zero, false, EaseType.Linear, 0f));
		sequence.Append(HOTween.To(this.advisor.transform, 0.2f, "localScale", new Vector3(1.1f, 1.1f, 1.1f), false, EaseType.EaseInOutQuad, 0f));
		sequence.Append(HOTween.To(this.advisor.transform, 0.2f, "localScale", new Vector3(0.8f, 0.8f, 0.8f), false, EaseType.EaseInOutQuad, 0f));
		sequence.Append(HOTween.To(this.advisor.transform, 0.2f, "localScale", Vector3.one, false, EaseType.EaseInOutQuad, 0f));
		sequence.Play();
	}

	public void StartSpeechBubbleAnimation(TweenEvent data)
	{
		TweenAlpha.Begin(this.speechBubble, 0.5f, 1f, 0f);
		// Each of the two loops is a 0.6 s pulse, four 0.1 s tilts of one unit on z ending level,
		// and a five-second pause: 6 s per loop, 12 s in all. For right-to-left languages the
		// pulse and the tilts are both skipped, so only the pauses remain.
		Sequence sequence = new Sequence(new SequenceParms().Loops(2, LoopType.Restart).AutoKill(true));
		float num = 0.1f;
		if (!LocalizationManager.IsRight2Left)
		{
			sequence.Append(HOTween.To(this.speechBubble.transform, 0.3f, "localScale", new Vector3(1.1f, 1.1f, 1.1f), false, EaseType.EaseInOutQuad, 0f));
			sequence.Append(HOTween.To(this.speechBubble.transform, 0.3f, "localScale", Vector3.one, false, EaseType.EaseInOutQuad, 0f));
			sequence.Append(HOTween.To(this.speechBubble.transform, num, "localRotation", new Vector3(0f, 0f, -1f), false, EaseType.EaseInSine, 0f));
			sequence.Append(HOTween.To(this.speechBubble.transform, num, "localRotation", new Vector3(0f, 0f, 1f), false, EaseType.EaseInSine, 0f));
			sequence.Append(HOTween.To(this.speechBubble.transform, num, "localRotation", new Vector3(0f, 0f, -1f), false, EaseType.EaseInSine, 0f));
			sequence.Append(HOTween.To(this.speechBubble.transform, num, "localRotation", new Vector3(0f, 0f, 0f), false, EaseType.EaseInSine, 0f));
		}
		sequence.AppendInterval(5f);
		sequence.Play();
	}

	public void HighlightQuest()
	{
		TweenAlpha.Begin(this.speechBubble, 0.5f, 1f, 0f);
		// Fifty loops of the same 6 s pattern keep the bubble moving for about five minutes.
		// Unlike the animation above, only the tilts are skipped for right-to-left languages; the
		// scale pulse still runs.
		Sequence sequence = new Sequence(new SequenceParms().Loops(50, LoopType.Restart).AutoKill(true));
		float num = 0.1f;
		sequence.Append(HOTween.To(this.speechBubble.transform, 0.3f, "localScale", new Vector3(1.1f, 1.1f, 1.1f), false, EaseType.EaseInCubic, 0f));
		sequence.Append(HOTween.To(this.speechBubble.transform, 0.3f, "localScale", Vector3.one, false, EaseType.EaseOutCubic, 0f));
		if (!LocalizationManager.IsRight2Left)
		{
			sequence.Append(HOTween.To(this.speechBubble.transform, num, "localRotation", new Vector3(0f, 0f, -1f), false, EaseType.EaseInSine, 0f));
			sequence.Append(HOTween.To(this.speechBubble.transform, num, "localRotation", new Vector3(0f, 0f, 1f), false, EaseType.EaseInSine, 0f));
			sequence.Append(HOTween.To(this.speechBubble.transform, num, "localRotation", new Vector3(0f, 0f, -1f), false, EaseType.EaseInSine, 0f));
			sequence.Append(HOTween.To(this.speechBubble.transform, num, "localRotation", new Vector3(0f, 0f, 0f), false, EaseType.EaseInSine, 0f));
		}
		sequence.AppendInterval(5f);
		sequence.Play();
	}
}
