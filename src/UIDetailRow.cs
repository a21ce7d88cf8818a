/*
 * Holds the label, sprite references and right-hand value labels of one detail row.
 */
using UnityEngine;

public class UIDetailRow : MonoBehaviour {
    public UILabel leftValue;
    public UILabel[] rightValues;

    public UISprite separator;

    public UISprite background;
}
