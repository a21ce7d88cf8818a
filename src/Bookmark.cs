/// <summary>
/// Holds one saved map bookmark: a slot, an avatar category, a location packed into a single
/// integer, and a name. Every value is set once by a constructor and can't be changed afterwards.
/// </summary>
public class Bookmark
{
    /// <summary>
    /// The numeric values follow the order of the avatar choices in the bookmark modal, whose
    /// avatarIndex is saved and restored as this type's integer value.
    /// </summary>
    public enum AvatarType
    {
        None = 0,
        Favourite = 1,
        Friend = 2,
        Enemy = 3
    }

    public Bookmark(AvatarType avatarType, int coordinates1D, string name, int slot = 0)
    {
        Avatar = avatarType;
        Coordinates1D = coordinates1D;
        Name = name;
        Slot = slot;
    }

    /// <summary>
    /// The integer is cast with no range check, so a value outside 0–3 becomes an unnamed
    /// AvatarType value instead of failing.
    /// </summary>
    public Bookmark(int avatarType, int coordinates1D, string name, int slot = 0)
    {
        Avatar = (AvatarType)avatarType;
        Coordinates1D = coordinates1D;
        Name = name;
        Slot = slot;
    }

    public int Slot { get; private set; }

    public AvatarType Avatar { get; private set; }

    public int Coordinates1D { get; private set; }

    public string Name { get; private set; }
}
