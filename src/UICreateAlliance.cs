/*
 * Checks the alliance name and acronym as the player types, and submits the creation request. Each
 * change handler trims the text, updates a characters-left counter and reschedules a delayed
 * check. The check either shows a local error, with an X mark and a colored message, or asks
 * GameManager whether the text is taken; the callback sets the mark and stores the answer in a
 * flag. Submit reads those flags and the field lengths before calling CreateAlliance, whose
 * callback GetResponse reports the outcome. OnEnable shows a blocking overlay when the building
 * level is below 5.
 */
using I2.Loc;
using UnityEngine;
using SimpleJson;

public class UICreateAlliance : MonoBehaviour
{    
    public GameObject overlayBlocker;
    public UILabel allianceNameCharsLeft;
    public UILabel allianceName;
    public UILabel allianceNameFeedback;
    public UISprite allianceNameFeedbackSprite;
    public UILabel allianceAcronymCharsLeft;
    public UILabel allianceAcronym;
    public UILabel allianceAcronymFeedback;
    public UISprite allianceAcronymFeedbackSprite;


    /// <summary>
    /// These flags hold the last server answer for each field and are the only taken-check that
    /// Submit uses; both start false.
    /// </summary>
    bool typedNameTaken = false;
    bool typedAcronymTaken = false;

    void OnEnable()
    {
        allianceAcronymCharsLeft.enabled = false;
        allianceNameCharsLeft.enabled = false;

        //not available yet if the user doesn't have enough HQ level
        if (Game.Instance.m_BuildingsMaxLevel[1] < 5)
        {
            NGUITools.SetActive(overlayBlocker.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(overlayBlocker.gameObject, false);
        }

    }

    /// <summary>
    /// A name passes only if it is alphanumeric and 3 to 20 characters long. For example, "ab" is
    /// reported as too short and a 21-character name as too long. An empty name is never flagged by
    /// the length tests.
    /// </summary>
    void CheckName()
    {
        bool alphaNumeric;
        if ((!(alphaNumeric = Utils.IsAlphaNumberic(allianceName.text)) || (allianceName.text.Length < 3 && allianceName.text.Length > 0) || (20 - allianceName.text.Length < 0)))
        {
            allianceNameFeedbackSprite.enabled = true;
            allianceNameFeedbackSprite.spriteName = "mark_x";

            // Alphanumeric failure is reported first, so "a!" shows the not-alphanumeric message
            // rather than too short.
            if (!alphaNumeric)
            {
                // The bracketed prefix is an NGUI color tag that tints the message.
                allianceNameFeedback.text = "[D8004CFF]" + ScriptLocalization.TextNotAlphaNumeric;
            }
            else if (allianceName.text.Length < 3)
            {
                allianceNameFeedback.text = "[D8004CFF]" + ScriptLocalization.TextTooShort;
            }
            else
            {
                allianceNameFeedback.text = "[D8004CFF]" + ScriptLocalization.TextTooLong;
            }

            allianceNameFeedback.enabled = true;
            return;
        }

        allianceNameFeedbackSprite.enabled = false;
        allianceNameFeedback.enabled = false;

        // The server is asked only when local rules pass and the text is non-empty; its answer
        // arrives later through OnNameUpdateValidation.
        if (!string.IsNullOrEmpty(allianceName.text))
        {
            GameManager.Instance.CheckAllianceName(allianceName.text, OnNameUpdateValidation);
        }
    }

    void OnNameUpdateValidation(bool isNameTaken)
    {
        // The sprite is always shown here: an X with the taken message, or a check mark when the
        // name is free.
        allianceNameFeedbackSprite.enabled = true;
        if (isNameTaken)
        {
            allianceNameFeedbackSprite.spriteName = "mark_x";
            allianceNameFeedback.enabled = true;
            allianceNameFeedback.text = "[D8004CFF]" + ScriptLocalization.AllianceNameTaken;
        }
        else
        {
            allianceNameFeedbackSprite.spriteName = "mark_check";
        }

        typedNameTaken = isNameTaken;
    }
    
    /// <summary>
    /// Each keystroke cancels the pending check and reschedules it 0.5 seconds later, so the server
    /// is queried only after typing pauses. The counter is 20 minus the trimmed length, so 17
    /// characters show 3, and 22 show -2.
    /// </summary>
    public void AllianceNameChanged()
    {
        CancelInvoke("CheckName");
        Invoke("CheckName", 0.5f);        
        allianceName.text = allianceName.text.Trim();
        allianceNameCharsLeft.enabled = true;
        allianceNameCharsLeft.text = (20 - allianceName.text.Length) + " " + ScriptLocalization.CharsLeft;
    }

    void CheckAcronym()
    {
        bool alphaNumeric;
        // The acronym must be alphanumeric and exactly 3 characters long; a longer one is reported
        // as too long, and anything shorter, including empty, as too short.
        if (!(alphaNumeric = Utils.IsAlphaNumberic(allianceAcronym.text)) || allianceAcronym.text.Length != 3)
        {
            allianceAcronymFeedbackSprite.enabled = true;
            allianceAcronymFeedbackSprite.spriteName = "mark_x";

            if (!alphaNumeric)
            {
                allianceAcronymFeedback.text = "[D8004CFF]" + ScriptLocalization.TextNotAlphaNumeric;
            }
            else if (allianceAcronym.text.Length > 3)
            {
                allianceAcronymFeedback.text = "[D8004CFF]" + ScriptLocalization.TextTooLong;
            }
            else
            {
                allianceAcronymFeedback.text = "[D8004CFF]" + ScriptLocalization.TextTooShort;
            }

            allianceAcronymFeedback.enabled = true;
            return;
        }
        allianceAcronymFeedbackSprite.enabled = false;
        allianceAcronymFeedback.enabled = false;

        // Always true once the length check above has passed, since the acronym is then exactly 3
        // characters.
        if (!string.IsNullOrEmpty(allianceAcronym.text))
        {
            GameManager.Instance.CheckAllianceAcronym(allianceAcronym.text, OnAcronymUpdateValidation);            
        }
    }

    void OnAcronymUpdateValidation(bool isAcronymTaken)
    {
        allianceAcronymFeedbackSprite.enabled = true;
        if (isAcronymTaken)
        {
            allianceAcronymFeedbackSprite.spriteName = "mark_x";
            allianceAcronymFeedback.enabled = true;
            allianceAcronymFeedback.text = "[D8004CFF]" + ScriptLocalization.AllianceAcronymTaken;
        }
        else
        {
            allianceAcronymFeedbackSprite.spriteName = "mark_check";
        }

        typedAcronymTaken = isAcronymTaken;
    }

    /// <summary>
    /// Same debounce as the name; the counter is 3 minus the trimmed length.
    /// </summary>
    public void AllianceAcronymChanged()
    {        
        CancelInvoke("CheckAcronym");
        Invoke("CheckAcronym", 0.5f);
        allianceAcronym.text = allianceAcronym.text.Trim();
        allianceAcronymCharsLeft.enabled = true;
        allianceAcronymCharsLeft.text = (3 - allianceAcronym.text.Length) + " " + ScriptLocalization.CharsLeft;
    }

    /// <summary>
    /// Checks run in order: a taken acronym, a taken name, an empty field, then length and
    /// alphanumeric rules. Only the first failing check is shown.
    /// </summary>
    public void Submit()
    {
        if (typedAcronymTaken)
        {
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.Alliance, string.Empty, ScriptLocalization.AllianceAcronymTaken); //Acronym is already taken
        }
        else if (typedNameTaken)
        {
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.Alliance, string.Empty, ScriptLocalization.AllianceNameTaken); //Name is already taken
        }
        else if (allianceAcronym.text.Length == 0 || allianceName.text.Length == 0)
        {
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.Alliance, string.Empty, ScriptLocalization.FieldIsEmpty); //Please Fill in the fields
        }
        else if ((allianceAcronym.text.Length == 3 && allianceName.text.Length >= 3 && allianceName.text.Length <= 20) && (Utils.IsAlphaNumberic(allianceAcronym.text) && Utils.IsAlphaNumberic(allianceName.text)))
        {            
            GameManager.Instance.CreateAlliance(allianceName.text.Trim(), allianceAcronym.text.Trim(), GetResponse);
        }
        else
        {
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.AllianceCreationFailed, string.Empty, ScriptLocalization.PleaseFillFieldsAcordingly);  //"Please Fill in the fields accordingly."
        }
    }

    /// <summary>
    /// A null json means the creation succeeded; any non-null json is shown as a failure.
    /// </summary>
    public void GetResponse(JSONNode json, bool userHasNeverBeenInAlliance)
    {
        if (json == null)
        {
            if (userHasNeverBeenInAlliance)
            {
                // The amount is passed as an argument into the localized notice text, and the free
                // gold button is hidden afterwards.
                var freeGoldAmount = 40;
                GameManager.Instance.ShowGeneralModal(ScriptLocalization.Alliance, ScriptLocalization.FreeGold, ScriptLocalization.Get("Notice100Gold", true, freeGoldAmount));
                GameManager.Instance.uiComponents.freeGoldButton.SetActive(false);
            }
            else
            {
                GameManager.Instance.ShowGeneralModal(ScriptLocalization.Alliance, "<" + allianceAcronym.text + ">" + allianceName.text, ScriptLocalization.AllianceCreationSuccesful);
            }
            UIWindow.ShowClean();
        }
        else
        {
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.Alliance, string.Empty, ScriptLocalization.AllianceCreationFailed);
        }
    }
}
