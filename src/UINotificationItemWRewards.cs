/*
 * Fills a notification item with a title, an icon and one grid entry per reward. Each key is used
 * as a sprite name and each value as label text.
 */
using System.Collections.Generic;
using UnityEngine;

public class UINotificationItemWRewards : MonoBehaviour
{
    public UILabel title;
    public UISprite icon;
    public UIGrid grid;
    public GameObject rewardItemPrefab;

    private Dictionary<string, string> dict;

    public void Set(string _title, Dictionary<string, string> rewards, string iconName)
    {
        title.text = _title;
        icon.spriteName = iconName;

        dict = rewards;

        foreach (var element in dict)
        {
            GameObject rewardItem = NGUITools.AddChild(grid.gameObject, rewardItemPrefab);

            UILabel rewardItemLabel = rewardItem.GetComponentInChildren<UILabel>();
            rewardItemLabel.text = element.Value;

            UISprite rewardItemSprite = rewardItem.GetComponentInChildren<UISprite>();
            rewardItemSprite.spriteName = element.Key;
        }

        // With fewer than five rewards the grid shows one per line, so three rewards form a single
        // column; with five or more, the grid's own maxPerLine stays.
        if(rewards.Count < 5)
        {
            grid.maxPerLine = 1;
        }

        grid.repositionNow = true;
        grid.Reposition();
    }

    private void OnClick()
    {
        TweenAlpha.Begin(this.gameObject, 0.3f, 0f, 0f);

    }

}
