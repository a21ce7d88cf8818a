/*
 * Queues toast notifications and shows them one at a time. Show and ShowWithRewards build a hidden
 * item from a prefab, stretch it to this object's width and pass it to AddNotification.
 * AddNotification enqueues the item and starts QueueNotification unless that coroutine is already
 * running. The coroutine displays the front item every displayDuration seconds, and
 * DisplayNotification's timer then calls HideNotification, which dequeues that item, fades it out
 * and destroys it when the fade ends. All these steps share the queue and m_IsShowingQueue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Notification
{
  public string title;
  public string textContent;
  public Notification(string title, string textContent)
  {
    this.title = title;
    this.textContent = textContent;
  }
}

public class UINotification : MonoBehaviour
{
  protected UINotification()
  {
  }

  private static UINotification instance = null;
  public static UINotification Instance
  {
    get
    {
      return instance;
    }
  }

  public GameObject notificationItemGeneralPrefab;
  public GameObject notificationItemWRewardsPrefab;
  Queue<GameObject> m_Notifications = new Queue<GameObject>();
  bool m_IsShowingQueue = false;

  public float displayDuration = 3f;
  public float animationDuration = 0.3f;

  public void Show(string title, string textContent, string iconName = "_empty")
  {
    GameObject item = NGUITools.AddChild(gameObject, notificationItemGeneralPrefab);
    item.GetComponent<UINotificationItem>().Set(title, textContent, iconName);

    UIWidget itemWidget = item.GetComponent<UIWidget>();
    itemWidget.leftAnchor.target = this.transform;
    itemWidget.leftAnchor.absolute = 10;
    itemWidget.rightAnchor.target = this.transform;
    itemWidget.rightAnchor.absolute = -10;

    NGUITools.SetActive(item, false);
    AddNotification(item);
  }

  public void ShowWithRewards(string title, Dictionary<string, string> Rewards, string iconName = "_empty")
  {
    GameObject item = NGUITools.AddChild(gameObject, notificationItemWRewardsPrefab);
    item.GetComponent<UINotificationItemWRewards>().Set(title, Rewards, iconName);

    UIWidget itemWidget = item.GetComponent<UIWidget>();
    itemWidget.leftAnchor.target = this.transform;
    itemWidget.leftAnchor.absolute = 10;
    itemWidget.rightAnchor.target = this.transform;
    itemWidget.rightAnchor.absolute = -10;

    NGUITools.SetActive(item, false);
    AddNotification(item);
  }

  private void AddNotification(GameObject notification)
  {
    m_Notifications.Enqueue(notification);
    if (!m_IsShowingQueue)
    {
      m_IsShowingQueue = true;
      StartCoroutine(QueueNotification());
    }
  }

  public IEnumerator QueueNotification()
  {
    // Peek leaves the item queued, and HideNotification dequeues it before this wait ends, so the
    // next pass shows the following item. With the default values an item starts hiding at 2.4 s,
    // has faded out by 2.7 s, and the next item appears at 3 s.
    while (m_Notifications.Count > 0)
    {
      DisplayNotification(m_Notifications.Peek());
      yield return new WaitForSeconds(displayDuration);
    }
    m_IsShowingQueue = false;
  }

  public void DisplayNotification(GameObject notification)
  {
    SoundManager.Instance.PlayNotificationSound();
    if (notification != null)
    {
      NGUITools.SetActive(notification, true);
      TweenAlpha.Begin(notification, animationDuration, 1f, 0f);

      TweenPosition.Begin(notification, 0.2f, new Vector3(0f, 30f, 0f));

    }
    // The hide delay leaves room for a fade in and a fade out: 3 - 0.3 * 2 = 2.4 seconds with the
    // default values.
    Timer m_Timer = new Timer(displayDuration - (animationDuration * 2f), false, null);
    m_Timer.AddCallback(() =>
       {
         HideNotification(m_Timer);
       });
    StartCoroutine(m_Timer.Start());
  }

  public void HideNotification(Timer timer)
  {
    if (m_Notifications.Count > 0)
    {
      GameObject hideNotification = m_Notifications.Dequeue();
      TweenAlpha tweenAlpha = TweenAlpha.Begin(hideNotification, animationDuration, 0f, 0f);

      EventDelegate.Add(tweenAlpha.onFinished, () =>
         {
        // Destroy notification when hide animation finishes.
        NGUITools.Destroy(hideNotification);
         });
    }

    if (timer != null)
    {
      timer.Stop();
    }
  }

  void Awake()
  {
    // Only the first instance to wake becomes Instance, and Instance is null until then.
    if (instance == null)
      instance = this;
  }

}
