/*
 * Fills one country row from a CountryInfo. On click, it hands the stored code and selector mode
 * to GameManager and closes every modal.
 */
using UnityEngine;

public class UICountryFlagSelection : MonoBehaviour {
    
    public UISprite flag;
    public UILabel countryName;
    string countryCode;

    public void Set(CountryInfo countryInfo) {
        flag.spriteName = countryInfo.countryCode;
        countryName.text = countryInfo.countryName;
        countryCode = countryInfo.countryCode;
    }

    void OnClick() {
        // An empty code means Set never supplied one, so the row logs an error and leaves the
        // modals open.
        if (!string.IsNullOrEmpty(countryCode)) {
            GameManager.Instance.SetCountryCode (countryCode, UIChangeCountryFlagModal.isAllianceCountryFlagSelector);
            UIModal.Instance.HideAll ();
        } else {
            Debug.LogError ("Country code not set.");
        }
    }
}
