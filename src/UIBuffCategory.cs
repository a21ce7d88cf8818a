/*
 * Shows a boost-category heading. Set looks up localized text and stores the key, so OnEnable can
 * redo the lookup. SetBoostCategory shows raw text without storing it.
 */
using UnityEngine;
using I2.Loc;

public class UIBuffCategory : MonoBehaviour {

	public UILabel categoryLabel;
    private string category = string.Empty;

    void OnEnable()
    {
        if(!string.IsNullOrEmpty(this.category))
        {
            // Runs only after Set has stored a category. It then overwrites any text given by
            // SetBoostCategory.
            categoryLabel.text = ScriptLocalization.Get("BoostsMenu" + this.category);
        }
    }

    public void Set(string _category)
	{
        categoryLabel.text = ScriptLocalization.Get("BoostsMenu" + _category);
        this.category = _category;
	}

    public void SetBoostCategory(string _category)
    {
        categoryLabel.text = _category;
    }
}
