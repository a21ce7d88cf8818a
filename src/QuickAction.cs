/// <summary>
/// Our acutal quick action which is attached programmatically to the iOS app
/// Using the UIMutableApplicationShortcutItem class. Works in conjunction with
/// C# (text, subtitle, icon) and native side iOS (type, isAwakeFromBackground).
/// </summary>
public class QuickAction
{
    /// <summary>
    /// The shortcut identifier, which the handler logs on startup; dynamic shortcuts added by the
    /// handler use enum numbers here.
    /// </summary>
    public string type;
    /// <summary>
    /// Whether this shortcut woke the app from the background rather than launching it.
    /// </summary>
    public bool isAwakeFromBackground;

    public override string ToString()
    {
        // Each field goes on its own line, indented two spaces to sit under the Shortcut Used
        // heading of the debug overlays.
        return string.Format("  Type: " + type + "\n  isAwakeFromBackground: " + isAwakeFromBackground); ;
    }
}
