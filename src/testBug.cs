/*
 * Sets the assigned NGUI slider to 1, its full value.
 */
using UnityEngine;

public class testBug : MonoBehaviour
{
    public UISlider slider;

    public void testSlider()
    {
        slider.value = 1f;
    }
}
