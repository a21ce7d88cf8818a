/*
 * On each enable, sets the UISprite on this object to androidSpriteName, if the object has a
 * UISprite.
 */
using UnityEngine;

public class OSSpriteSwitcher : MonoBehaviour {


    private UISprite sprite;
    public string androidSpriteName = string.Empty;
    public string iOSSpriteName = string.Empty;

    public void OnEnable()
    {
        sprite = GetComponent<UISprite>();
        if (sprite != null)
        {
           sprite.spriteName = androidSpriteName;
        }
    }
}
