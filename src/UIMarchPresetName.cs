/*
 * Updates a counter as the player types a march preset name, for example "4/15" for 4 characters.
 */
using UnityEngine;
using I2.Loc;

public class UIMarchPresetName : MonoBehaviour
{
	public UIInput inputBox;
	public UILabel charsLeftLabel;

	void UpdateCharsLeftLabel()
	{
		int charCount = 15;
		charCount = (inputBox.label.text.Length);

		charsLeftLabel.text = charCount + "/" + 15;
	}

	public void OnValueChanged()
	{
		UpdateCharsLeftLabel();
	}
}
