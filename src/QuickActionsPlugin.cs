using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Binding class for QuickActionsPlugin. Used to set and retrieve information
/// related to 3D touch and QuickActions.
/// </summary>
public class QuickActionsPlugin : MonoBehaviour
{
    static QuickAction shortcut;

    /// <summary>
    /// Gets the performed <see cref="shortcut"/>.
    /// </summary>
    /// <returns>The <see cref="shortcut"/>.</returns>
    public static QuickAction GetShortcut()
    {
        return shortcut;
    }

    /// <summary>
    /// Gets the 3d touch support state.
    /// </summary>
    /// <returns>The support state.</returns>
    public static QuickActionSupportState GetSupportState()
    {
        return QuickActionSupportState.NoSupport;
    }

    /// <summary>
    /// Clears the current shortcut.
    /// </summary>
    public static void ClearShortcut()
    {
        shortcut = null;
    }

    /// <summary>
    /// Set up one or more dynamic 3d touch shortcuts.
    ///
    /// Returns the newly set shortcuts after the set is complete.
    /// </summary>
    public static List<DynamicShortcut> SetDynamicShortcuts(List<DynamicShortcut> shortcuts)
    {
        return new List<DynamicShortcut>();
    }

    /// <summary>
    /// Get the current set of dynamic shortcuts currently defined for this application.
    /// </summary>
    /// <returns>The dynamic shortcuts.</returns>
    public static List<DynamicShortcut> GetDynamicShortcuts()
    {
        return new List<DynamicShortcut>();
    }
}
