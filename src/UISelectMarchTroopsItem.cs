/*
 * Drives one troop row of a march-selection list, keeping a number input, a slider and an
 * available-count label in step for one troop. SetData fills the row. The selectable count is
 * capped at the smaller of the owned troops and the march size limit. CheckSliderInput clamps
 * typed text as it changes, and SetSliderInput turns it into a slider fraction on submit.
 * SliderChanged turns the slider fraction back into a count, writes it to the input and notifies
 * the owning UISelectMarchTroops through CheckTroops. The cap, the selected count and the handler
 * are state shared by these paths.
 */
using UnityEngine;
using System;

public class UISelectMarchTroopsItem : MonoBehaviour {

    public UILabel availableNrOfSoldiersLabel;
    public UIInput selectedNrOfSoldiersLabel;
    public UILabel nameLabel;
    public UILabel typeLabel;
    public UISprite troopIcon;
    public UISlider slider;
    public int troopType;
    public int troopTier;

    private uint _totalSoldiers;
    private uint _selectedSoldiers;

    public uint SelectedNrOfSoldiers
    {
        get
        {
            return _selectedSoldiers;
        }
        set
        {
            _selectedSoldiers = value;
        }
    }
    private uint _maxMarchSize;

    /// <summary>
    /// Capped at the march size: with 5000 owned and a limit of 2000 this returns 2000, and with
    /// 800 owned it returns 800. Input clamping and the slider fraction on submit both measure
    /// against this cap.
    /// </summary>
    public uint TotalNrOfSoldiers {
        get {
            if (_totalSoldiers > _maxMarchSize)
                return _maxMarchSize;
            return _totalSoldiers;
        }
    }

    private int SlotIndex;
    private bool blockSlider;
    private Troop _troop;
    private UISelectMarchTroops _troopDisplayHandler;

    public Troop GetTroop()
    {
        return _troop;
    }

    void Start()
    {
        // Registered once here; SetSliderInput removes the onChange handler for a moment and then
        // adds it back.
        EventDelegate.Add(selectedNrOfSoldiersLabel.onChange, CheckSliderInput);
        EventDelegate.Add(selectedNrOfSoldiersLabel.onSubmit, SetSliderInput);
    }

    void OnEnable()
    {
        // Whenever the row is enabled, the input and slider go back to zero.
        selectedNrOfSoldiersLabel.value = "0";
        slider.value = 0f;
    }

    public void CheckSliderInput()
    {
        // UIInput.current is the input raising the event, so the corrected value is written back
        // to that same field.
        String inputValue = UIInput.current.value;
        inputValue = NGUIText.StripSymbols(inputValue);
        // An empty field is left untouched, while zero and unparsable text both become the text
        // "0".
        if (!String.IsNullOrEmpty(inputValue))
        {
            float selectedValue;
            if (Single.TryParse(inputValue, out selectedValue))
            {
                if (selectedValue == 0)
                {
                    UIInput.current.value = "0";
                    return;
                }

                // Amounts above the cap are replaced by the cap, e.g. typing 2500 with a cap of
                // 2000 leaves 2000 in the field.
                if (selectedValue > TotalNrOfSoldiers)
                {
                    UIInput.current.value = TotalNrOfSoldiers.ToString();
                }
            }
            else
            {
                UIInput.current.value = "0";
                return;
            }
        }
    }

    public void SetSliderInput()
    {
        // The onChange handler is detached while the slider is set and reattached at the end, so
        // CheckSliderInput does not run on input changes made during this step.
        EventDelegate.Remove(selectedNrOfSoldiersLabel.onChange, CheckSliderInput);
        if (!String.IsNullOrEmpty(selectedNrOfSoldiersLabel.value) && Single.Parse(selectedNrOfSoldiersLabel.value) != 0)
        {
            // The slider becomes the fraction of the cap, rounded to six decimals: 500 with a cap
            // of 2000 gives 0.25. An empty field or zero puts the slider at 0.
            slider.value = (float)Math.Round((decimal)(Single.Parse(selectedNrOfSoldiersLabel.value) / TotalNrOfSoldiers), 6);
        }
        else
        {
            slider.value = 0;
        }

        EventDelegate.Add(selectedNrOfSoldiersLabel.onChange, CheckSliderInput);
    }

	public void SetData(uint totalTroops, Troop ttroop, UISelectMarchTroops handler, uint maxMarchSize, uint selectedTroops, bool isPresetSaved) {
		// A saved preset makes the row read-only: the input's collider is turned off here and the
		// slider's colliders further down.
		selectedNrOfSoldiersLabel.GetComponent<BoxCollider>().enabled = !isPresetSaved;

		_totalSoldiers = totalTroops;
        _selectedSoldiers = selectedTroops;
		_troop = ttroop;
        _maxMarchSize = maxMarchSize;
        troopType = (int)ttroop.Type;
        troopTier = (int)ttroop.Tier;

        // Same cap as TotalNrOfSoldiers. With 5000 owned, a limit of 2000 and 500 preselected, the
        // slider starts at 0.25, and zero preselected puts it at 0.
        uint tempTotalSoldiers = _totalSoldiers > _maxMarchSize ? _maxMarchSize : _totalSoldiers;
       
        if (selectedTroops != 0)
        {
            slider.value = (float)selectedTroops / tempTotalSoldiers;
        }else{
            slider.value = 0;
        } 
		// The available label shows the full owned count, not the capped one.
		availableNrOfSoldiersLabel.text = Utils.FormatNumber(_totalSoldiers);
        selectedNrOfSoldiersLabel.value = Utils.FormatNumber(_selectedSoldiers);
		nameLabel.text = _troop.Name;
		typeLabel.text = _troop.TypeName;
		troopIcon.spriteName = "troop_tier_" + _troop.Tier + "_" + _troop.Type;
		_troopDisplayHandler = handler;
		slider.GetComponent<BoxCollider>().enabled = !blockSlider;

		// GetComponentsInChildren also returns the slider's own collider, so after this loop every
		// collider under the slider, its own included, follows isPresetSaved.
		BoxCollider[] childBoxColliders = slider.GetComponentsInChildren<BoxCollider>();
		for (int i = 0; i < childBoxColliders.Length; i++) {
			childBoxColliders[i].enabled = !isPresetSaved;
		}
	}

    public int currentSliderValue;
    public void SliderChanged()
    {
        uint tempTotalSoldiers = _totalSoldiers > _maxMarchSize ? _maxMarchSize : _totalSoldiers;
        // Maps the slider fraction onto the range from 0 to the cap, and with no
        // UIProgressBar.current the full cap is taken. Example: 5000 owned, limit 2000 and slider
        // 0.5 give 1000 selected, and the available label then shows 5000 - 1000 = 4000.
        float selectedNrOfSoldiersFloat = UIProgressBar.current != null ? Mathf.Lerp(0, tempTotalSoldiers, UIProgressBar.current.value) : tempTotalSoldiers;
        currentSliderValue = Convert.ToInt32(selectedNrOfSoldiersFloat);
        _selectedSoldiers = (uint)currentSliderValue;
        selectedNrOfSoldiersLabel.value = Utils.FormatNumber(currentSliderValue);

        availableNrOfSoldiersLabel.text = Utils.FormatNumber(_totalSoldiers - currentSliderValue);
        // The owning list is told only after this row's own state is updated, so it sees the new
        // SelectedNrOfSoldiers.
        _troopDisplayHandler.CheckTroops(this);
    }
}
