/*
 * Shows a countdown for a reward item read from JSON. Set(JSONNode) looks the item up by id and,
 * only when it is found, starts a one-second tick. The tick updates the time label and turns on a
 * scale tween when the timer reaches zero.
 */
using SimpleJson;
using UnityEngine;

public class UISecretGift : MonoBehaviour {

    [SerializeField]
	private UILabel timeDisplay;
	[SerializeField]
	private UISprite sprite;
    private Item m_RewardItem;
    private float m_TimeLeft;
    private TweenScale scaleTween;

    public float TimeLeft { get { return m_TimeLeft; } }
    public Item RewardItem { get { return m_RewardItem; } }

    void Start()
    {
        scaleTween = GetComponent<TweenScale>();
    }

    public void Set (JSONNode json)
    {
        object obj;
        int timeLeft = 0;
        string itemId = "0";
        // A missing timeLeft key leaves the countdown at 0.
        if (json.TryGetValue("timeLeft", out obj))
        {
            timeLeft = ConvertJson.ToInt32(obj);
        }
        itemId = ConvertJson.ToString(json["itemId"]);

        m_RewardItem = Game.Instance.Items.GetItem(itemId);
        if (m_RewardItem != null)
        {
            Set(timeLeft);
        }
    }
	private void Set (float timeLeft)
	{
        // A negative Amount on the reward item is clamped to 0 before the timer starts.
        if (m_RewardItem.Amount < 0)
        {
            m_RewardItem.Amount = 0;
        }
        m_TimeLeft = timeLeft;
		timeDisplay.text = Utils.FormatTime(m_TimeLeft);
        // The tween is cached in Start, so this must run after Start; any earlier tick is
        // cancelled so that only one timer runs, and the first new tick comes one second later.
        scaleTween.enabled = false;
        CancelInvoke("UpdateSecretGift");
        InvokeRepeating("UpdateSecretGift", 1f, 1);	
	}
	private void UpdateSecretGift ()
	{
        // Example: with timeLeft 3, the ticks give 2, 1 and 0; the third tick stops the timer and
        // enables the tween.
        m_TimeLeft--;
        if (m_TimeLeft <= 0f)
        {
            CancelInvoke("UpdateSecretGift");
            scaleTween.enabled = true;
            m_TimeLeft = 0;
        }
						
		timeDisplay.text = Utils.FormatTime(m_TimeLeft);				
	}
}
