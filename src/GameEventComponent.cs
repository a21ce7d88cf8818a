/*
 * Holds an event's points, its ranked top prizes and its reward list, all parsed from one JSON
 * object. The constructor keeps that object so that AddTopPrizes and AddRewards can later read
 * named sections from it. Both methods must follow the JSON constructor, because the parameterless
 * one leaves the object and both collections null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;

public class GameEventComponent
{
    private SimpleJson.JSONNode componentjson;

    public GameEventComponent() {}

    public GameEventComponent (SimpleJson.JSONNode json)
    {
        componentjson = json;
        Points = ConvertJson.ToInt64(DictionaryExtensions.GetValue(json, "points"));
        TopPrizes = new Dictionary<string, SimpleJson.JSONArray>();
        Rewards = new List<GameEventPrize>();
    }

    public Int64 Points { get; set; }

    public Dictionary<string, SimpleJson.JSONArray> TopPrizes { get; private set; }

    public List<GameEventPrize> Rewards { get; private set; }

    public void AddTopPrizes (string keyString) {
        object value;
        if (componentjson.TryGetValue(keyString, out value))
        {
            IEnumerator<KeyValuePair<string, JSONNode>> e = ((JSONNode)value).NodesWithKeys.GetEnumerator ();
            while(e.MoveNext ()){
                // Each child key maps to a prize array. Dictionary.Add throws when a key is added
                // twice, so call this only once per section.
                TopPrizes.Add(ConvertJson.ToString(e.Current.Key), (JSONArray)e.Current.Value);
            }
        }
    }

    public void AddRewards (string keyString) {
        JSONNode j = (JSONNode) DictionaryExtensions.GetValue(componentjson, keyString);
        IEnumerator<KeyValuePair<string, JSONNode>> e = j.NodesWithKeys.GetEnumerator ();
        while(e.MoveNext ()){
            // Appends to the list, so calling this again with the same key duplicates the rewards.
            Rewards.Add(new GameEventPrize((JSONNode)e.Current.Value));
        }
    }
}
