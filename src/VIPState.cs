using System;

using SimpleJson;

/// <summary>
///     Represents a VIP state, with its points, daysinarow, nineDaysBonus and expireDate.
/// </summary>
public class VIPState
{
    public uint Level { get; private set; }

    public uint Points { get; private set; }

    public uint DaysInARow { get; private set; }

    public bool NineDaysBonus { get; private set; }

    public bool IsActive { get; private set; }


    public DateTime ExpireDate { get; private set; }

    /// <summary>
    ///     Initializes a new instance of the <see cref="VIPState"/> class.
    /// </summary>
    public VIPState()
    {
        IsActive = false;
    }


    /// <summary>
    ///     Initializes a new instance of the <see cref="VIPState"/> class from a <see cref="JSONNode"/>.
    /// </summary>
    /// <param name="obj">
    ///     The obj.
    /// </param>
    public VIPState(JSONNode obj)
    {
        Level = ConvertJson.ToUInt32(obj.GetValue("level"));
        Points = ConvertJson.ToUInt32(obj.GetValue("points"));
        DaysInARow = ConvertJson.ToUInt32(obj.GetValue("daysInARow"));
        NineDaysBonus = (obj.GetValue("nineDaysBonus") as JSONNode).AsBool;

        object value;

        if (obj.TryGetValue("expireAt", out value))
        {
            IsActive = true;
            DateTime? endsAt = Utils.GetDateValue(value);
			if (endsAt != null)
            ExpireDate = (DateTime)endsAt;
        }
        else
        {
            IsActive = false;
        }
    }
}
