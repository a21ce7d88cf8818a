/*
 * Colours a toggle's two sprites so the one matching the toggle's value gets selectedColor and the
 * other gets disabledColor. The colours are refreshed on enable and on every click.
 */
using UnityEngine;

public class UIToggleButtons : MonoBehaviour
{
	public UISprite onState;
	public UISprite offState;
	public UIToggle toggle;
	public Color selectedColor = new Color(181f / 255f, 236f / 255f, 75f / 255f);
	public Color disabledColor = new Color(0.52156866f, 0.52156866f, 0.52156866f);

	public void CheckState()
	{
		if (toggle.value)
		{
			onState.color = selectedColor;
			offState.color = disabledColor;
		}
		else
		{
			onState.color = disabledColor;
			offState.color = selectedColor;
		}
	}

	void OnEnable()
	{
		CheckState();
	}

	void OnClick()
	{
		CheckState ();
	}
}
