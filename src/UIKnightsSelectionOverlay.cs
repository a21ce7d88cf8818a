/*
 * Lets the player hire one of three knights. Awake binds each hire button to knight keys 1 to 3
 * and fills the labels; all buttons share HireKnight, which finds its knight through
 * UIButton.current. While a knight is hired, the buttons are disabled, the other knights dimmed
 * and a blocker shows the time left; the UpdateKnight event re-runs this check on each change. A
 * hire request disables the buttons and re-enables them only if the server does not answer 200.
 */
using System;
using UnityEngine;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class KnightUIComponents {
    public UIButton hireButton;
    public UILabel name;
    public UILabel bonus;
    public UILabel duration;
    public UILabel cost;
    [ReadOnly]
    public uint knightID;
}

public class UIKnightsSelectionOverlay : MonoBehaviour {

	#region Public Variables
	public KnightUIComponents knight1;
    public KnightUIComponents knight2;
    public KnightUIComponents knight3;
	
    [Header("Blocker")]
    public GameObject blocker;
    public UILabel blockerLabel;
	#endregion

    #region Private Variables
    Knight currentHiredKnight;
    /// <summary>
    /// Slot array in the same order as knight1..knight3, so index i shows knight key i + 1.
    /// </summary>
    KnightUIComponents[] knightsUIComponents = new KnightUIComponents[3];
    /// <summary>
    /// Maps each hire button to its knight so the shared click handler can tell which one was
    /// pressed.
    /// </summary>
    Dictionary<UIButton, Knight> hireButtons = new Dictionary<UIButton, Knight>();
    #endregion	
	
	#region UnityFunctions
    void Awake()
    {
        knightsUIComponents[0] = knight1;
        knightsUIComponents[1] = knight2;
        knightsUIComponents[2] = knight3;

        hireButtons.Add(knight1.hireButton, Game.Instance.Knights[1]);
        hireButtons.Add(knight2.hireButton, Game.Instance.Knights[2]);
        hireButtons.Add(knight3.hireButton, Game.Instance.Knights[3]);
        
        EventDelegate.Set(knight1.hireButton.onClick, HireKnight);
        EventDelegate.Set(knight2.hireButton.onClick, HireKnight);
        EventDelegate.Set(knight3.hireButton.onClick, HireKnight);

        GetKnightsDetails();
    }

	void OnEnable () {
		GameManager.UpdateKnight += CheckKnightsStatus;
		CheckKnightsStatus ();
	}
	
	void OnDisable () {
		GameManager.UpdateKnight -= CheckKnightsStatus;
		CancelInvoke ("UpdateKnightTimer");
	}
	#endregion

	#region Private Functions
    /// <summary>
    /// With an id, every slot whose knightID differs fades to alpha 0.4 over 0.1 s and the hired
    /// slot is left as it is; with no id all slots fade back to 1.
    /// </summary>
    void ToggleHightlightHero(uint? heroID = null)
    {
        if (heroID != null)
        {
            foreach (var button in knightsUIComponents)
            {
                if (button.knightID != heroID || heroID == null)
                {
                    TweenAlpha.Begin(button.hireButton.gameObject, 0.1f, 0.4f);
                }
            }
        }
        else
        {
            foreach (var button in knightsUIComponents)
            {
                TweenAlpha.Begin(button.hireButton.gameObject, 0.1f, 1f);
            }
        }
    }

	void CheckKnightsStatus () {
        foreach (var kvp in Game.Instance.Knights)
        {
            if (kvp.Value.IsHired)
            {
                currentHiredKnight = kvp.Value;
                
                ToggleHireButtons(false);
                ToggleHightlightHero(currentHiredKnight.ID);

                InvokeRepeating("UpdateKnightTimer", 0.001f, 1.0f);
                return;
            }
        }
        
        // No knight hired: blocker hidden, buttons enabled and all slots at full alpha.
        NGUITools.SetActive(blocker, false);
        ToggleHireButtons(true);
        ToggleHightlightHero();
    }

    void UpdateKnightTimer()
    {
        DateTime serverTime = DateTime.UtcNow + Game.Instance.TimeOffset;
        TimeSpan diff = currentHiredKnight.ExpireTime - serverTime;
        if (serverTime > currentHiredKnight.ExpireTime)
        {
            CancelInvoke("UpdateKnightTimer");
            NGUITools.SetActive(blocker, false);
        }
        else
        {
            // Fills the placeholders in the localized text with the knight's name and the
            // remaining time wrapped in an NGUI colour tag; on expiry only the blocker is hidden,
            // and the buttons stay disabled until CheckKnightsStatus runs again.
            this.blockerLabel.text = ScriptLocalization.KnightHiredText.Replace("{HERO_NAME}", currentHiredKnight.Name).Replace("{TIME}", "[CDEB8B]" + Utils.FormatTime((float)diff.TotalSeconds) + "[-]");
            NGUITools.SetActive(blocker, true);
        }
    }

    void GetKnightsDetails()
    {
        // Slots are 0-based while knight keys start at 1; Duration is divided by 60 for the hour
        // label, so 120 shows as 2.
        for (byte index = 0; index < Game.Instance.Knights.Count; index++)
        {
            var knight = Game.Instance.Knights[index + 1u];
            knightsUIComponents[index].name.text = knight.Name;
            knightsUIComponents[index].bonus.text = "+" + knight.BonusValue + "% " + Bonuses.Names[knight.BonusType];
            knightsUIComponents[index].duration.text = (knight.Duration / 60) + " " + ScriptLocalization.Hour;
            knightsUIComponents[index].cost.text = Utils.FormatNumber(knight.Cost) + " " + ScriptLocalization.Gold;
            knightsUIComponents[index].knightID = knight.ID;
        }
    }

    void HireKnight()
    {
        // Without enough gold for the knight's cost no request is sent.
        if (!GameManager.Instance.CheckIfEnoughGoldAvailable((int)hireButtons[UIButton.current].Cost))
            return;

        uint knightID = hireButtons[UIButton.current].ID;
        StartCoroutine(IHireKnight(knightID));
    }

    void ToggleHireButtons(bool visible)
    {
        this.knight1.hireButton.isEnabled = visible;
        this.knight2.hireButton.isEnabled = visible;
        this.knight3.hireButton.isEnabled = visible;
    }

    IEnumerator IHireKnight(uint knightID)
    {
        Response response = new Response();

        ToggleHireButtons(false);
        yield return StartCoroutine(RequestManager.Instance.HireKnight(knightID, response));
        // On code 200 the buttons stay disabled; otherwise they are re-enabled and an error notice
        // is shown.
        if (response.Code == 200)
        {
        }
        else
        {
            ToggleHireButtons(true);
            UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon");
        }
        yield return null;
    }
    #endregion
}
