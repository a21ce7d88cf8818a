/// <summary>
/// Serializable record pairing a country code with its country name.
/// </summary>
[System.Serializable]
public class CountryInfo
{
    public string countryCode;
    public string countryName;
}
