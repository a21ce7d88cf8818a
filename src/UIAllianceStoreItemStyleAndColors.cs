/*
 * Inspector-serialized holders for a store row's four tinted sprites and its five three-color
 * palettes, which UIAllianceStoreItem.ChangeItemColor applies together.
 */
using UnityEngine;

[System.Serializable]
public class UIAllianceStoreItemStyle
{
    public UISprite firstBackground;
    public UISprite secondBackground;
    public UISprite firstLight;
    public UISprite secondLight;
}

[System.Serializable]
public class UIAllianceStoreItemColors
{
    public Color[] yellow = new Color[3];
    public Color[] blue = new Color[3];
    public Color[] orange = new Color[3];
    public Color[] green = new Color[3];
    public Color[] purple = new Color[3];
}
