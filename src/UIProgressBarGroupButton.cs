/*
 * Holds only a reference to the button's label; it has no behaviour.
 */
using UnityEngine;

public class UIProgressBarGroupButton : MonoBehaviour
{
    public UILabel buttonLabel;
}
