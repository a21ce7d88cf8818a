/*
 * Edits the name of one equipment preset. SetDetails must run before the modal is enabled, since
 * OnEnable copies the bound label's text into the input and focuses it. Submitting strips symbols,
 * writes the result to both the label and the hero's preset-name list at the slot index, then
 * closes all modals after half a second.
 */
using UnityEngine;

public class UIModalChangePresetName : MonoBehaviour
{
    public UIInput nameInput;
    public UILabel presetNameLabel;
    public UILabel charsLeftLabel;

    private int _slotIndex;
    private Timer closeModal;
    private string strippedText;

    public void SetDetails( int slotIndex, UILabel label )
    {
        presetNameLabel = label;
        _slotIndex      = slotIndex;
    }

    private void OnEnable()
    {
        nameInput.defaultText = presetNameLabel.text;
        nameInput.value       = presetNameLabel.text;
        nameInput.isSelected  = true;
    }

    private void UpdateCharsLeftLabel()
    {
        var editNameMaxCharLimit = 15;
        // Shows the label's current length over 15; a seven-character name reads 7/15.
        editNameMaxCharLimit     = nameInput.label.text.Length;
        charsLeftLabel.text      = editNameMaxCharLimit + "/15";
    }

    public void OnValueChanged()
    {
        UpdateCharsLeftLabel();
    }

    private void OnDisable()
    {
        if( closeModal != null )
            closeModal.Stop();
    }

    public void SubmitPresetName()
    {
        strippedText                                          = NGUIText.StripSymbols( nameInput.value );
        presetNameLabel.text                                  = strippedText;
        Game.Instance.HeroPresets.LocalEquipmentPresetsNames[_slotIndex] = strippedText;

        closeModal = new Timer( 0.5f, false, delegate { UIModal.Instance.HideAll(); } );

        StartCoroutine( closeModal.Start() );
    }
}
