/*
 * Holds one prize tier parsed from JSON: the points needed to reach it and an array of rewards,
 * tagged as items or gifts by which key the record carries.
 */
using UnityEngine;
using SimpleJson;

public class GameEventPrize
{
    public enum EventPrizeType
    {
        Item,
        Gift
    }

    public GameEventPrize()
    {

    }

    public GameEventPrize(JSONNode json)
    {
        PointsNeeded = ConvertJson.ToInt64(json.GetValue("pointsNeeded"));

        object itemsValue;
        // items wins when both keys exist; with neither, Items stays null and PrizeType keeps the
        // enum default, Item.
        if (json.TryGetValue("items", out itemsValue))
        {
            PrizeType = EventPrizeType.Item;
            Items = (JSONArray)json.GetValue("items");
        }
        else if (json.TryGetValue("gifts", out itemsValue))
        {
            PrizeType = EventPrizeType.Gift;
            Items = (JSONArray)json.GetValue("gifts");
        }
    }

    public EventPrizeType PrizeType
    {
        get; 
        private set;
    }

    public long PointsNeeded
    {
        get;
        private set;
    }

    public JSONArray Items
    {
        get;
        private set;
    }
}
