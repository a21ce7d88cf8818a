/*
 * Keeps a badge showing how many alliance gifts are available, updating on the gift-list and
 * gift-level events while enabled. OnUpdateEvent counts the available gifts and fades the badge in
 * or out. It also pulses the badge when the count grew since the previous call, which
 * lastUncollectedQuestsNumber remembers.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class UIAllianceGiftsNotify : MonoBehaviour
{
    public UILabel number;
    private GameObject numberHolder;
    private int lastUncollectedQuestsNumber;

    void Awake()
    {
        HOTween.Init(true, true, true);

        // Tweens act on the label's parent so the whole badge fades and scales.
        numberHolder = this.number.gameObject.transform.parent.gameObject;
    }

    void OnEnable()
    {
        GameManager.UpdateAllianceGifts += OnUpdateEvent;
        GameManager.UpdateAllianceGiftLevel += OnUpdateEvent;
    }

    void OnDisable()
    {
        GameManager.UpdateAllianceGifts -= OnUpdateEvent;
        GameManager.UpdateAllianceGiftLevel -= OnUpdateEvent;

    }

    public void OnUpdateEvent()
    {
        List<AllianceGift> _uncollectedQuests = Game.Instance.PlayerAllianceGifts.FindAll(x => x.IsAvailable);

        if (_uncollectedQuests.Count > 0)
        {
            TweenAlpha.Begin(this.numberHolder, 0.3f, 1f, 0f);

            this.number.text = _uncollectedQuests.Count.ToString();

            // The badge pulses only when the count grows; the counter starts at 0, so the first
            // non-empty update pulses. The relative scale tween adds 0.7 and yoyos back over four
            // loops, and on completion the scale is reset to one.
            if (lastUncollectedQuestsNumber < _uncollectedQuests.Count)
            {
                HOTween.To(this.numberHolder.transform, 0.5f,
                    new TweenParms().Prop("localScale", new Vector3(0.7f, 0.7f, 0f), true).Loops(4, LoopType.Yoyo).AutoKill(true).OnComplete(() =>
                    {
                        this.numberHolder.transform.localScale = Vector3.one;
                    }));
            }
        }
        else
        {
            TweenAlpha.Begin(this.numberHolder, 0.3f, 0f, 0f);
        }

        this.lastUncollectedQuestsNumber = _uncollectedQuests.Count;
    }
}
