/*
 * Holds per-pack display settings as a ScriptableObject: whether the one-time ribbon shows, a
 * bonus percentage string, per-language title and description entries, bonus and timer flags, and
 * the colours applied to borders, texts and backgrounds. LocalDictionary pairs a key with a value,
 * and the promo pack view picks the entry whose key equals the current language.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PromoPackConfig : ScriptableObject
{
    [Header( "Conditionals" )]
    public bool
        showOneTimeOnly;

    [Header( "Configuration" )]
    public string
        bonusAmount;

    [Header( "Language" )]
    [HideInInspector]
    public List<LocalDictionary> specialTitle;
    [HideInInspector]
    public string                specialTitleKey;
    [HideInInspector]
    public List<LocalDictionary> specialTitleDescription;
    [HideInInspector]
    public string                specialTitleDescriptionKey;

    public bool   showBonus = true;
    public bool   showTimer = true;

    [Header( "Appearance" )]
    public Color32 outerBorderColor                  = new Color32( 251, 200, 89, 255 );
    public Color32 titleTextColor                    = new Color32( 255, 255, 255, 255 );
    public Color32 descriptionTextColor              = new Color32( 255, 255, 255, 255 );

    /// <summary>
    /// Alpha 0 leaves the content border transparent by default.
    /// </summary>
    public Color32 contentBorderColor                = new Color32( 78, 137, 67, 0 );
    public Color32 contentHeaderTextColor            = new Color32( 255, 255, 255, 255 );
    public Color32 contentHeaderBackgroundColor      = new Color32( 193, 45, 45, 255 );
    public Color32 contentBodyBackgroundColor        = new Color32( 225, 210, 126, 255 );
    public Color32 itemListingTextColor              = new Color32( 255, 255, 170, 255 );

    public Color32 subscriptionHeaderBackgroundColor = new Color32( 68, 6, 6, 255 );
    public Color32 subscriptionTextColor             = new Color32( 255, 227, 0, 255 );

    public Color32 extraInfoBackgroundColor          = new Color32( 73, 141, 18, 255 );
    public Color32 extraInfoTextColor                = new Color32( 255, 255, 255, 255 );
}

[System.Serializable]
public class LocalDictionary
{
    public string key;
    public string value;
}
