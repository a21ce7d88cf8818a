/*
 * Configures a reusable confirm dialog. SetValues clears old button handlers, attaches the new
 * ones, sets the texts and restores the default ok look; the Customize methods then restyle the
 * buttons. Disabling resets the dialog unless showFromSelf was set for that showing.
 */
using UnityEngine;

public class UIGeneralModalWithConfirmation : MonoBehaviour
{
    public UIButton okButton;
    public UIButton cancelButton;
    public UILabel headerLabel;
    public UILabel statementLabel;
	public UILabel okButtonLabel;
	public UILabel cancelButtonLabel;
	public UISprite okButtonIcon;
	public UISprite okButtonBackground;
	/// <summary>
	/// Skips the OnDisable reset for one hide only; OnDisable clears it afterwards.
	/// </summary>
	private bool showFromSelf;

    public void SetValues(EventDelegate.Callback okAction, EventDelegate.Callback cancelAction, string headerText, string statementText, string okButtonLabel, string cancelButtonLabel, bool showFromSelf = false)
    {
        SetValues(okAction, cancelAction, headerText, statementText, showFromSelf);
        CustomizeButtons(okButtonLabel, cancelButtonLabel);
		}

    /// <summary>
    /// Returns this so a Customize call can be chained; any Customize call must come after it,
    /// because this resets the labels, the ok colour and the icon.
    /// </summary>
    public UIGeneralModalWithConfirmation SetValues(EventDelegate.Callback okAction, EventDelegate.Callback cancelAction, string headerText, string statementText, bool showFromSelf = false)
    {
        // Clears earlier callbacks so handlers from a previous use cannot also fire; a null action
        // leaves that button with none.
        okButton.onClick.Clear();
        cancelButton.onClick.Clear();
        okButtonBackground.color = new Color(70f/255, 141f/255, 144f/255);
        okButton.defaultColor = okButtonBackground.color;
        this.showFromSelf = showFromSelf;
        if (okAction != null)
        {
            EventDelegate.Add(okButton.onClick, okAction);
        }
        if (cancelAction != null)
        {
            EventDelegate.Add(cancelButton.onClick, cancelAction);
        }
        headerLabel.text = headerText;
        statementLabel.text = statementText;

        okButtonLabel.text = I2.Loc.ScriptLocalization.Ok;
        cancelButtonLabel.text = I2.Loc.ScriptLocalization.Cancel;
        okButtonIcon.gameObject.SetActive(false);

        return this;
    }

    public void CloseModal()
    {
        UIModal.Instance.Hide(gameObject);
    }

    void OnDisable()
    {
        if (!showFromSelf)
        {
			// Passing null actions empties both onClick lists, so a stale callback cannot run on
			// the next showing.
			SetValues(null, null, string.Empty, string.Empty);
        }
        showFromSelf = false;
    }

	public void CustomizeForSpeedUp(){
		okButtonIcon.gameObject.SetActive(true);
		okButtonIcon.spriteName = "speedup_s";
		okButtonLabel.text = I2.Loc.ScriptLocalization.SpeedUp;
		cancelButtonLabel.text = I2.Loc.ScriptLocalization.Wait;
	}

	public void CustomizeForAskToBuyGold(){
		okButtonIcon.gameObject.SetActive(true);
		okButtonIcon.spriteName = "gold_s";
		okButtonLabel.text = I2.Loc.ScriptLocalization.GetItem;
		cancelButtonLabel.text = I2.Loc.ScriptLocalization.Cancel;
	}

	public void CustomizeForNoCommander()
	{
		okButtonLabel.text = I2.Loc.ScriptLocalization.AddMyLord;
		cancelButtonLabel.text = I2.Loc.ScriptLocalization.Continue;
	}
	public void CustomizeButtons(string okLabel, string cancelLabel){
		okButtonLabel.text = okLabel;
		cancelButtonLabel.text = cancelLabel;
	}
	/// <summary>
	/// For a cost of 50, the label reads the GetItem text, " 1 ", the MarchRecall text, ": 50 ",
	/// then the Gold text; the ok button also gets a different colour, both as its default and as
	/// its background.
	/// </summary>
	public void CustomizeForBuyItem(int cost){
		
		okButtonLabel.text = I2.Loc.ScriptLocalization.GetItem +" 1 "+I2.Loc.ScriptLocalization.MarchRecall +": "+ cost +" "+ I2.Loc.ScriptLocalization.Gold ;
		okButton.defaultColor = new Color((216f / 255f), (111f / 255f), (35f / 255f));
		okButtonBackground.color = new Color((216f / 255f), (111f / 255f), (35f / 255f));
	}
}
