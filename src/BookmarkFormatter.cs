/*
 * Reads one bookmark from a JSON node, taking the "slot", "avatar", "name" and "coordinate" keys
 * when each is present. Any missing key leaves its property at the default: 0 for slot and
 * coordinate, None for avatar, and null for name.
 */
using SimpleJson;

public class BookmarkFormatter
{
    public BookmarkFormatter(JSONNode json)
    {
        Avatar = Bookmark.AvatarType.None;

        object jsonValue;
        if (json.TryGetValue("slot", out jsonValue))
        {
            Slot = ConvertJson.ToInt32(jsonValue);
        }

        if (json.TryGetValue("avatar", out jsonValue))
        {
            // The avatar arrives as a number and is cast straight to the enum, so 2 becomes
            // Friend.
            Avatar = (Bookmark.AvatarType)ConvertJson.ToInt32(jsonValue);
        }

        if (json.TryGetValue("name", out jsonValue))
        {
            Name = ConvertJson.ToString(jsonValue);
        }

        if (json.TryGetValue("coordinate", out jsonValue))
        {
            Coordinates1D = ConvertJson.ToInt32(jsonValue);
        }
    }

    public int Slot { get; private set; }

    public Bookmark.AvatarType Avatar { get; private set; }

    public int Coordinates1D { get; private set; }

    public string Name { get; private set; }
}
