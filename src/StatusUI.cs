/*
 * Draws a debug overlay listing the last shortcut used, the number of dynamic shortcuts and the
 * platform's quick-action support, plus five buttons that add sample shortcuts or clear them. Each
 * button reads the current dynamic list from QuickActionsPlugin, appends one entry and writes the
 * list back, keeping the returned list for the count shown. This class never assigns shortcut, so
 * its line shows No shortcut.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// This class displays debug information about the shortcuts that the plugin received. It is for
/// demo purposes only and could (should ?) be removed in your production app.
/// </summary>
public class StatusUI : MonoBehaviour
{
    QuickAction shortcut;
    /// <summary>
    /// Null until the first button press; the count line treats null as 0.
    /// </summary>
    List<DynamicShortcut> shortcuts;

    private void OnGUI()
    {
        // Scales layout against a 163 dpi baseline: a 326 dpi screen gives 2, and an unknown dpi
        // of 0 falls back to 1.
        float fScale = Mathf.Max(1f, Screen.dpi / 163f);

        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.color = Color.white;

        StringBuilder builder = new StringBuilder("<b>Shortcut Used: </b>");
        builder.AppendLine();

        if (shortcut != null)
        {
            builder.Append(shortcut.ToString());
        }
        else
        {
            builder.Append("  No shortcut");
        }

        builder.AppendLine();
        builder.Append("<b>Dynamic Shortcut Count: </b>");
        builder.AppendLine();
        builder.Append("  " + (shortcuts != null ? shortcuts.Count : 0));

        builder.AppendLine();
        builder.Append("<b>QuickAction Support: </b>");
        builder.AppendLine();

        // Software support is labelled as needing iOS 9 or later.
        switch (QuickActionsPlugin.GetSupportState())
        {
            case QuickActionSupportState.FullSupport:
                builder.Append("  Full Support");
                break;
            case QuickActionSupportState.SoftwareSupport:
                builder.Append("  Software Support (iOS 9+)");
                break;
            default:
                builder.Append("  No Support");
                break;
        }

        // The rich-text size tag grows with the scale, so at scale 2 the text is sized 32.
        GUI.Label(new Rect(10 * fScale, 10 * fScale, Screen.width - 20 * fScale, Screen.height - 20 * fScale), "<size=" + (16 * fScale) + ">" + builder + "</size>");

        GUI.color = Color.white;

        // Buttons stack up from the bottom edge in 50-unit steps, each 40 tall, which leaves a
        // 10-unit gap between them.
        if (GUI.Button(new Rect(10 * fScale, Screen.height - 250 * fScale, Screen.width - 20 * fScale, 40 * fScale), "<size=" + (16 * fScale) + ">Add Incorrect Shorcut</size>"))
        {
            shortcuts = QuickActionsPlugin.GetDynamicShortcuts();

            // The next number is count plus one, so with 3 existing shortcuts the new type is
            // dynamicshortcut4.
            string shortcutNumber = (shortcuts.Count + 1).ToString();
            System.Array icons = System.Enum.GetValues(typeof(UIApplicationShortcutIconType));
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Length minus 2.
            UIApplicationShortcutIconType icon = (UIApplicationShortcutIconType)icons.GetValue(Random.Range(0, icons.Length - 1));

            // Only the type is set on this entry.
            shortcuts.Add(new DynamicShortcut
            {
                type = "dynamicshortcut" + shortcutNumber
            });

            // The list returned by the plugin replaces the local copy, so the displayed count
            // follows what the plugin kept.
            shortcuts = QuickActionsPlugin.SetDynamicShortcuts(shortcuts);
        }

        if (GUI.Button(new Rect(10 * fScale, Screen.height - 200 * fScale, Screen.width - 20 * fScale, 40 * fScale), "<size=" + (16 * fScale) + ">Add Icon Shorcut</size>"))
        {
            shortcuts = QuickActionsPlugin.GetDynamicShortcuts();

            string shortcutNumber = (shortcuts.Count + 1).ToString();
            System.Array icons = System.Enum.GetValues(typeof(UIApplicationShortcutIconType));
            UIApplicationShortcutIconType icon = (UIApplicationShortcutIconType)icons.GetValue(Random.Range(0, icons.Length - 1));

            shortcuts.Add(new DynamicShortcut
            {
                type = "dynamicshortcut" + shortcutNumber,
                icon = icon,
                title = "Dynamic Shorcut " + shortcutNumber,
                subtitle = "Subtitle " + shortcutNumber
            });

            shortcuts = QuickActionsPlugin.SetDynamicShortcuts(shortcuts);
        }

        if (GUI.Button(new Rect(10 * fScale, Screen.height - 150 * fScale, Screen.width - 20 * fScale, 40 * fScale), "<size=" + (16 * fScale) + ">Add Image Shortcut</size>"))
        {
            shortcuts = QuickActionsPlugin.GetDynamicShortcuts();

            string shortcutNumber = (shortcuts.Count + 1).ToString();

            // Refers to an image named Custom rather than a system icon.
            shortcuts.Add(new DynamicShortcut
            {
                type = "dynamicshortcut" + shortcutNumber,
                image = "Custom",
                title = "Dynamic Shorcut " + shortcutNumber
            });

            shortcuts = QuickActionsPlugin.SetDynamicShortcuts(shortcuts);
        }

        if (GUI.Button(new Rect(10 * fScale, Screen.height - 100 * fScale, Screen.width - 20 * fScale, 40 * fScale), "<size=" + (16 * fScale) + ">Add Text Shortcut</size>"))
        {
            shortcuts = QuickActionsPlugin.GetDynamicShortcuts();

            string shortcutNumber = (shortcuts.Count + 1).ToString();

            shortcuts.Add(new DynamicShortcut
            {
                type = "dynamicshortcut" + shortcutNumber,
                title = "Dynamic Shorcut " + shortcutNumber
            });

            shortcuts = QuickActionsPlugin.SetDynamicShortcuts(shortcuts);
        }

        if (GUI.Button(new Rect(10 * fScale, Screen.height - 50 * fScale, Screen.width - 20 * fScale, 40 * fScale), "<size=" + (16 * fScale) + ">Remove Dynamic Shortcuts</size>"))
        {
            // Writing an empty list clears every dynamic shortcut.
            shortcuts = QuickActionsPlugin.SetDynamicShortcuts(new List<DynamicShortcut>());
        }
    }
}
