/*
 * Wraps a list of DynamicShortcut values and converts it to and from one JSON object holding a
 * "shortcuts" array, handing each element to DynamicShortcut.ToJson and DynamicShortcut.FromJson.
 * FromJson expects exactly the compact layout ToJson writes.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Serializable class which represents a list of DynamicShortcut instances.
/// </summary>
[Serializable]
public class DynamicShortcutList
{
    public List<DynamicShortcut> shortcuts;

    public string ToJson()
    {
        StringBuilder sb = new StringBuilder("{\"shortcuts\":[");

        for (int i = 0; i < shortcuts.Count; i += 1)
        {
            if (i > 0)
            {
                sb.Append(",");
            }

            sb.Append(shortcuts[i].ToJson());
        }

        sb.Append("]}");

        return sb.ToString();
    }

    public static DynamicShortcutList FromJson(string json)
    {
        List<DynamicShortcut> shortcuts = new List<DynamicShortcut>();

        int liststart = ("{\"shortcuts\":[").Length;
        // Cuts off the fixed 14-character prefix and the trailing "]}", leaving the array body;
        // for "{\"shortcuts\":[]}" (16 chars) this is Substring(14, 0), so an empty list is
        // returned.
        json = json.Substring(liststart, json.Length - liststart - 2);

        if (json.Length > 0)
        {
            // Shortcuts are separated with "},{"
            json = json.Substring(1, json.Length - 2);
            // With the outer "{" and "}" removed, each piece has no braces of its own, which
            // DynamicShortcut.FromJson tolerates because it reads only between quotes.
            string[] shortcutJson = json.Split(new string[] { "},{" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < shortcutJson.Length; i++)
            {
                shortcuts.Add(DynamicShortcut.FromJson(shortcutJson[i]));
            }
        }

        DynamicShortcutList shortcutList = new DynamicShortcutList();
        shortcutList.shortcuts = shortcuts;

        return shortcutList;
    }

    public override string ToString()
    {
        return ToJson();
    }
}
