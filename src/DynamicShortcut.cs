using System;
using System.Text;

/// <summary>
/// Serializable class allowing for creation of a dynamic 3d touch shortcut on the iOS home screen.
/// Dynamic shortcuts can be overridden by the app so use these for more contextual shortcuts (i.e. a
/// shortcut for an item which is only available in-game).
///
/// Each iOS app can have up to four dynamic shortcuts. Dynamic shortcuts added in excess of that
/// maximum will be ignored.
/// </summary>
[Serializable]
public class DynamicShortcut
{
    /// <summary>
    /// The type of the shortcut. This value is arbitrary, but will be returned to the app when the
    /// shortcut is activated allowing you to determine further action if required.
    /// </summary>
    public string type;

    /// <summary>
    /// The icon image to use. See: <see cref="UIApplicationShortcutIconType"/>
    /// </summary>
    public UIApplicationShortcutIconType icon = UIApplicationShortcutIconType.None;

    /// <summary>
    /// A file name relative to /Data/Raw/Shortcuts whose content is a UIApplicationShortcutItem
    /// in JSON format. For more information see: https://developer.apple.com/documentation/uikit/uiapplicationshortcutitem
    ///
    /// This file must be present in order to successfully use a custom image. Therefore, after
    /// creating the DynamicShortcut instance in Unity and generating the JSON with <see cref="ToJson"/>
    /// you should create a text file, name it with the value of <see cref="image"/> and store it in
    /// /Data/Raw/Shortcuts.
    /// </summary>
    public string image;

    /// <summary>
    /// The bolded name of the shortcut.
    /// </summary>
    public string title;

    /// <summary>
    /// An optional subtitle which is displayed below the shortcut name on supported iOS versions.
    /// </summary>
    public string subtitle;

    /// <summary>
    /// Convert this instance into JSON.
    /// </summary>
    /// <returns>The JSON.</returns>
    public string ToJson()
    {
        return string.Format("{{\"type\":\"{0}\",\"icon\":{1},\"image\":\"{2}\",\"title\":\"{3}\",\"subtitle\":\"{4}\"}}",
            StringHelpers.ToJsonString(type),
            (int)icon,
            StringHelpers.ToJsonString(image),
            StringHelpers.ToJsonString(title),
            StringHelpers.ToJsonString(subtitle));
    }

    // Set a single property on a DynamicShortcut instance
    public static void SetProperty(DynamicShortcut shortcut, string propertyName, string propertyValue)
    {
        switch (propertyName)
        {
        case "type":
            shortcut.type = StringHelpers.FromJsonString(propertyValue);
            break;
        case "icon":
            shortcut.icon = (UIApplicationShortcutIconType) int.Parse(propertyValue);
            break;
        case "image":
            shortcut.image = StringHelpers.FromJsonString(propertyValue);
            break;
        case "title":
            shortcut.title = StringHelpers.FromJsonString(propertyValue);
            break;
        case "subtitle":
            shortcut.subtitle = StringHelpers.FromJsonString(propertyValue);
            break;
        }
    }

    /// <summary>
    /// Converts a JSON string into an instance of type DynamicShortcut.
    /// </summary>
    /// <returns>The json.</returns>
    /// <param name="json">The JSON string.</param>
    public static DynamicShortcut FromJson(string json)
    {
        DynamicShortcut dynamicShortcut = new DynamicShortcut();

        // Hack: Need to slightly modify the JSON here so the numeric icon value is quoted like the others
        json = json.Replace("\"icon\":", "\"icon\":\"");
        json = json.Replace(",\"image\":", "\",\"image\":");

        // This is a poor man's JSON deserializer. An improvement would be to iterate the JSON in a character by
        // character fashion which would provide a more performant and elegant solution.
        //
        // Instead, we have to apply a number of manual substitutions to pull out the values from the JSON string
        const int tokenizeForPropertyName = 0;
        const int extractPropertyName = 1;
        const int tokenizeForPropertyValue = 2;
        const int extractPropertyValue = 3;
        int state = tokenizeForPropertyName;

        string propertyName = string.Empty;
        string propertyValue = string.Empty;

        StringBuilder sb = new StringBuilder();
        char[] tokens = json.ToCharArray();

        for (int i = 0; i < tokens.Length; i++)
        {
            switch (state)
            {
            case tokenizeForPropertyName:
                if (tokens[i] == '"')
                {
                    sb.Length = 0;
                    state = extractPropertyName;
                }

                break;
            case extractPropertyName:
                if (tokens[i] == '"' && tokens[i - 1] != '\\')
                {
                    propertyName = sb.ToString();
                    sb.Length = 0;
                    state = tokenizeForPropertyValue;
                }
                else
                {
                    sb.Append(tokens[i]);
                }

                break;
            case tokenizeForPropertyValue:
                if (tokens[i] == '"')
                {
                    sb.Length = 0;
                    state = extractPropertyValue;
                }

                break;
            case extractPropertyValue:
                if (tokens[i] == '"' && tokens[i - 1] != '\\')
                {
                    propertyValue = sb.ToString();
                    sb.Length = 0;
                    state = tokenizeForPropertyName;

                    SetProperty(dynamicShortcut, propertyName, propertyValue);
                }
                else
                {
                    sb.Append(tokens[i]);
                }

                break;
            }
        }

        return dynamicShortcut;
    }

    public override string ToString()
    {
        return ToJson();
    }
}
