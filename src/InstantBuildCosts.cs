/*
 * Converts a time in seconds into a gold cost, using tiers read from a JSON array of time and
 * amount pairs.
 */
using System;
using System.Collections;

public class InstantBuildCosts
{

    int[] seconds;
    int[] costs;

    public InstantBuildCosts(SimpleJson.JSONArray instantBuildCosts)
    {
        seconds = new int[instantBuildCosts.Count];
        costs = new int[instantBuildCosts.Count];
        instantBuildCosts.GetEnumerator();
        IEnumerator enumerator = instantBuildCosts.GetEnumerator();
        int i = 0;
        while (enumerator.MoveNext())
        {
            SimpleJson.JSONNode currentNode = (SimpleJson.JSONNode)enumerator.Current;
            object timeJson;
            object amountJson;

            // An entry missing either key is skipped without advancing i, which leaves zero slots
            // at the end of both arrays.
            if (currentNode.TryGetValue("time", out timeJson) && currentNode.TryGetValue("amount", out amountJson))
            {
                seconds[i] = ConvertJson.ToInt32(timeJson);
                costs[i] = ConvertJson.ToInt32(amountJson);
                i++;
            }

        }
    }

    /// <summary>
    /// Returns the cost of the first tier whose time is at least realTime, so the tiers must be in
    /// ascending time order. Past the last tier, the cost scales linearly with that tier's cost per
    /// second. With tiers (60, 10) and (100, 50), an input of 30 gives 10, 100 gives 50, and 300
    /// gives floor(0.5 × 300) = 150.
    /// </summary>
    public int getGoldNeeded(int realTime)
    {
        for (int i = 0; i < seconds.Length; i++)
        {
            if (realTime <= seconds[i])
            {
                return costs[i];
            }

        }
        double multiplier = ((float)costs[costs.Length - 1] / (float)seconds[seconds.Length - 1]);
        return (int)System.Math.Floor(multiplier * realTime); ;
    }
}
