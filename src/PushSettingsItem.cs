/// <summary>
/// Holds one push-notification setting as a three-state int (0 off, 1 text only, 2 on) and converts
/// it from and to the server strings. The constructor leaves Modified false and UpdateValue sets
/// it, so callers can tell which items changed.
/// </summary>
public class PushSettingsItem
{
    public PushSettingsItem(uint categoryId, string valueString, uint itemId)
    {
        this.CategoryId = categoryId;
        this.ItemId = itemId;

		// Any string other than "on" or "off", null included, maps to 1.
		this.Value =	(valueString == "on") 	? 2	: 
						(valueString == "off") 	? 0 : 1;

        this.Modified = false;
    }

    public uint CategoryId { get; private set; }
    public uint ItemId { get; private set; }
    public int Value { get; private set; }

    public bool Modified { get; set; }

    public void UpdateValue(int value)
    {
        this.Value = value;
        this.Modified = true;
    }

    public string GetStringValue()
    {
        switch( this.Value )
        {
            case 0 : return "off";
            case 1 : return "textOnly";
            case 2 : return "on"; 
        }
        return "on";
    }
}
