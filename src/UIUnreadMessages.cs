using Holoville.HOTween;

using UnityEngine;
using UnityEngine.Events;


public class UIUnreadMessages : MonoBehaviour
{
    public UILabel unreadMessagesLabel;

    GameObject unreadMessagesHolder;
    int lastUnreadMessagesNumber;

    void Awake()
    {
        HOTween.Init(true, true, true);
        unreadMessagesHolder = this.unreadMessagesLabel.gameObject.transform.parent.gameObject;
    }

    void OnEnable()
    {
        GameManager.UpdateUnreadMessages += OnUnreadMessagesUpdate;
    }

    void OnDisable()
    {
        GameManager.UpdateUnreadMessages -= OnUnreadMessagesUpdate;
    }

    void OnUnreadMessagesUpdate(int unreadMessages)
    {
        if (unreadMessages > 0)
        {
            TweenAlpha.Begin(this.unreadMessagesHolder, 0.3f, 1f, 0f);

            unreadMessagesLabel.text = unreadMessages.ToString();

            if (lastUnreadMessagesNumber < unreadMessages)
            {
                HOTween.To(unreadMessagesHolder.transform, 0.5f, new TweenParms()
                            .Prop("localScale", new Vector3(0.7f, 0.7f, 0f), true)
                            .Loops(4, LoopType.Yoyo)
                            .AutoKill(true)
                            .OnComplete(() =>
                            {
                                unreadMessagesHolder.transform.localScale = Vector3.one;
                            }));
            }
        }
        else
        {
            TweenAlpha.Begin(this.unreadMessagesHolder, 0.3f, 0f);
        }

        this.lastUnreadMessagesNumber = unreadMessages;
    }
}
