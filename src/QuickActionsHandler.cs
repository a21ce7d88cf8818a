/*
 * Reads the home-screen quick action that launched or resumed the app, clears it, and keeps the
 * current dynamic shortcut list, exposing both through a static instance. A one-time setup
 * registers four dynamic shortcuts whose type is the enum's number. An optional overlay shows the
 * same state for debugging. Coroutines open the boosters window, the map or the chat, polling
 * until the game objects they need are ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// This class sets all shortcuts
/// </summary>
public class QuickActionsHandler : MonoBehaviour
{
    /// <summary>
    /// Shortcut types are stored as these values' numbers, so boostersView becomes "1" and chat
    /// becomes "4".
    /// </summary>
    public enum QuickShortcuts
    {
        none,
        boostersView,
        mapView,
		quests,
		chat,
		gifts
    }

	public bool isDebug;

    public QuickAction Shortcut { get; private set; }
    public List<DynamicShortcut> Shortcuts { get; private set; }
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one exposed.
    /// </summary>
    public static QuickActionsHandler Instance { get; private set; } // Holds the Class Instance

    void Awake()
    {
        Instance = this;

        //First, we load the app's quick action
        Shortcut = QuickActionsPlugin.GetShortcut();

        // Logs only when the app was opened through a quick action.
        if (Shortcut != null)
        {
            Debug.Log("quickActions>handler "+Shortcut.type);
        }

        // Reset the quick action to null
        QuickActionsPlugin.ClearShortcut();

        // Also load the dynamic quick actions
        Shortcuts = QuickActionsPlugin.GetDynamicShortcuts();
    }

    // If the app goes to the background and is awakened by a quick action, this function is called
    void OnApplicationPause(bool pause)
    {
        // Runs only on resume; reading and then clearing picks up a shortcut that woke the app
        // from the background.
        if (!pause)
        {
            Shortcut = QuickActionsPlugin.GetShortcut();
            QuickActionsPlugin.ClearShortcut();
            Shortcuts = QuickActionsPlugin.GetDynamicShortcuts();
        }
    }

    public void AddShortcutOnStartup()
    {
        // The stored flag limits this setup to a single run while the PlayerPrefs key persists,
        // and the flag is set before the shortcuts are written.
        if (PlayerPrefs.HasKey("quickActions"))
        {
            return;
        }

        Debug.Log("quickActions>add shortucts");
        PlayerPrefs.SetInt("quickActions",1);

        // New entries are appended to whatever dynamic shortcuts already exist.
        List<DynamicShortcut> shortcuts = QuickActionsPlugin.GetDynamicShortcuts();
        // Each entry has an empty subtitle, an image name and no system icon.
        AddShortcut(shortcuts, QuickShortcuts.boostersView, "Open Boosters Menu",string.Empty,"GoToBoosters",UIApplicationShortcutIconType.None);
        AddShortcut(shortcuts, QuickShortcuts.quests, "Open Quests List", string.Empty,"GoToQuests",UIApplicationShortcutIconType.None);
        AddShortcut(shortcuts, QuickShortcuts.mapView, "Go To Map", string.Empty,"GoToMap",UIApplicationShortcutIconType.None);
        AddShortcut(shortcuts, QuickShortcuts.chat, "Open Chat", string.Empty,"GoToChat",UIApplicationShortcutIconType.None);
        shortcuts = QuickActionsPlugin.SetDynamicShortcuts(shortcuts);
    }

    /// <summary>
    /// The type string is the enum's integer, so quests becomes "3".
    /// </summary>
    void AddShortcut(List<DynamicShortcut> shortcuts,QuickShortcuts action, string titleText, string subtitleText = "", string imageName = "", UIApplicationShortcutIconType iconType = UIApplicationShortcutIconType.None)
    {
        shortcuts.Add(new DynamicShortcut
        {
            type = ((int)action).ToString(),
            title = titleText,
            subtitle = subtitleText,
            image = imageName,
            icon = iconType
        });
    }

    void OnGUI()
    {
        // The overlay is drawn only when isDebug is set.
        if (!isDebug)
        {
            return;
        }

        float fScale = Mathf.Max(1f, Screen.dpi / 163f);

        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.color = Color.white;

        StringBuilder builder = new StringBuilder("<b>Shortcut Used: </b>");
        builder.AppendLine();

        if (Shortcut != null)
        {
            builder.Append(Shortcut.ToString());
        }
        else
        {
            builder.Append("  No shortcut");
        }

        builder.AppendLine();
        builder.Append("<b>Dynamic Shortcut Count: </b>");
        builder.AppendLine();
        // Relies on Awake having filled Shortcuts.
        builder.Append("  " + Shortcuts.Count);

        builder.AppendLine();
        builder.Append("<b>QuickAction Support: </b>");
        builder.AppendLine();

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

        GUI.Label(new Rect(10 * fScale, 10 * fScale, Screen.width - 20 * fScale, Screen.height - 20 * fScale), "<size=" + (16 * fScale) + ">" + builder + "</size>");

        GUI.color = Color.white;
    }

	public void HandleShortcut() {
    }

    public IEnumerator OpenBoosters()
    {
        // Waits until the end of the frame before showing the boosts window.
        yield return new WaitForEndOfFrame();
        UIWindow.ShowClean(GameManager.Instance.uiWindows.boostsWindow, false);
    }

    public IEnumerator OpenMap()
    {
		// Polls every 0.2 seconds until GameManager and the user are available.
		while (GameManager.Instance == null || Game.Instance.User == null) {
			yield return new WaitForSeconds(.2f);
		}

		// With a daily bonus available, the view is switched once and a frame passes before the
		// kingdom-view check.
		if(Game.Instance.isDailyBonusAvailable)
		{
            GameManager.Instance.uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().SwitchGameView();
		    yield return new WaitForEndOfFrame();
		}

		// Switching only when the kingdom view is not showing keeps a repeated call from toggling
		// away from it.
		if(!isKingdomViewActive)
			GameManager.Instance.uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().SwitchGameView();
    }

    public IEnumerator OpenChat()
    {
		// Polls every 0.2 seconds until either the kingdom chat or the alliance chat has been
		// joined.
		while (!Game.Instance.IsKingdomChatJoined && !Game.Instance.IsAllianceChatJoined) {
			yield return new WaitForSeconds(.2f);
		}
        UIWindow.ShowClean(GameManager.Instance.uiScripts.uiChat.GetComponent<UIPanel>(), false);
        yield return new WaitForEndOfFrame();
    }

	bool isKingdomViewActive {
		get {
			// Both conditions must hold: the game's active view and the current UI window must
			// each be the kingdom view.
			return GameManager.activeView == GameManager.Instance.uiWindows.kingdomView && UIWindow.current == GameManager.Instance.uiWindows.kingdomView;
		}
	}
}
