using SimpleJson;

/// <summary>
/// The lord's stamina pool; attacking monsters spends it.
/// </summary>
public class HeroStamina
{
    public HeroStamina(JSONNode staminaJson)
    {
        Amount = ConvertJson.ToInt32(staminaJson.GetValue("amount"));
        Capacity = ConvertJson.ToInt32(staminaJson.GetValue("capacity"));
    }

    public int Amount { get; private set; }

    public int Capacity { get; private set; }
}
