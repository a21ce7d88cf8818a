public class Knight
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Knight"/> class.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="data">Data.</param>
    public Knight(uint id, SimpleJson.JSONNode data) 
    {
        ID = id;
        IsHired = false;
        Name = ConvertJson.ToString(data.GetValue("name"));
        BonusType = ConvertJson.ToUInt32(data.GetValue("bonusType"));
        BonusValue = ConvertJson.ToFloat(data.GetValue("bonusValue"));
        Duration = ConvertJson.ToUInt32(data.GetValue("duration"));
        Cost = ConvertJson.ToUInt32(data.GetValue("cost"));
        Avatar = GetPortraitSprite(id);
    }

    /// <summary>
    /// Gets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    public uint ID { get;  private set; }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name { get; private set; }

    /// <summary>
    /// Gets the type of the bonus.
    /// </summary>
    /// <value>The type of the bonus.</value>
    public uint BonusType { get; private set; }

    /// <summary>
    /// Gets the value of the bonus.
    /// </summary>
    /// <value>The value of the bonus.</value>
    public float BonusValue { get; private set; }

    /// <summary>
    /// Gets the duration.
    /// </summary>
    /// <value>The duration.</value>
    public uint Duration { get; private set; }

    /// <summary>
    /// Gets the cost.
    /// </summary>
    /// <value>The cost.</value>
    public uint Cost { get; private set; }

    /// <summary>
    /// Gets or sets a value indicating whether this 
    /// <see cref="Knight"/> is hired.
    /// </summary>
    /// <value><c>true</c> if is hired; otherwise, <c>false</c>.</value>
    public bool IsHired { get; set; }

    /// <summary>
    /// Gets the expire time.
    /// </summary>
    /// <value>The expire time.</value>
    public System.DateTime ExpireTime { get; set; }

    /// <summary>
    /// Gets the avatar
    /// </summary>
    /// <value>The avatar</value>
    public string Avatar { get; private set; }

    /// <summary>
    /// Gets the portrait sprite.
    /// </summary>
    /// <returns>The portrait sprite.</returns>
    /// <param name="id">Identifier.</param>
    private string GetPortraitSprite(uint id) {
        string spriteName = string.Empty;

        switch (id) {
        case 1:
            spriteName = "mercenary_robin_hood_avatar";
            break;
        case 2:
            spriteName = "mercenary_king_arthur_avatar";
            break;
        case 3:
            spriteName = "mercenary_joan_of_arc_avatar";
            break;
        }

        return spriteName;
    }
}
