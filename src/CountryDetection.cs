using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Finds the player's country for the flag picker. It reads the device's region setting (no network
/// lookup); "XX" stands for an unknown country.
/// </summary>
public class CountryDetection : MonoBehaviour
{
    [Serializable]
    public class CountryData
    {
        public CountryInfo[] countryInfo;
    }

    public CountryData countryData;
    public string countryCode = string.Empty;
    public bool done;

    void Awake()
    {
        if (countryData == null)
        {
            countryData = new CountryData();
        }
        if (countryData.countryInfo == null || countryData.countryInfo.Length == 0)
        {
            countryData.countryInfo = GetCountries();
        }
    }

    public void LocateNow()
    {
        countryCode = RegionInfo.CurrentRegion.TwoLetterISORegionName;

        // "IV" is the invariant region of a device with no region set
        if (countryCode.Length != 2 || !char.IsLetter(countryCode[0]) || countryCode == "IV")
        {
            countryCode = "XX";
        }
        done = true;
    }

    // every country the system knows, plus the unknown "XX"
    static CountryInfo[] GetCountries()
    {
        SortedDictionary<string, string> countries = new SortedDictionary<string, string>();
        foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
        {
            RegionInfo region = new RegionInfo(culture.Name);
            if (region.TwoLetterISORegionName.Length == 2 && char.IsLetter(region.TwoLetterISORegionName[0]))
            {
                countries[region.TwoLetterISORegionName] = region.EnglishName;
            }
        }
        countries["XX"] = "Unknown";

        List<CountryInfo> result = new List<CountryInfo>();
        foreach (KeyValuePair<string, string> country in countries)
        {
            result.Add(new CountryInfo { countryCode = country.Key, countryName = country.Value });
        }
        return result.ToArray();
    }
}
