/*
 * Shows the hired knight's name, bonus, avatar and remaining time in the troops menu, or a
 * no-knight view when none is hired. It refreshes on enable and on each GameManager.UpdateKnight
 * event, and a once-a-second timer counts down to the knight's expiry.
 */
using System;
using UnityEngine;
using I2.Loc;

public class UIKnightSelectorTroopsMenu : MonoBehaviour {

	#region Public Variables
	[Header("Views")]
	public GameObject noHiredKnight;
	public GameObject hiredKnight;
	
	[Header("Hired Knight View")]
	public UILabel knightName;
	public UILabel knightBonus;
	public UILabel knightTime;
	public UISprite knightAvatar;
	#endregion
	
	#region Private Variables
	Knight currentHiredKnight;
	#endregion	
	
	#region UnityFunctions
	
	void OnEnable () {
		GameManager.UpdateKnight += CheckKnightStatus;
		CheckKnightStatus ();
	}
	
	void OnDisable () {
		GameManager.UpdateKnight -= CheckKnightStatus;
		CancelInvoke ("UpdateKnightTimer");
	}
	#endregion

	#region Private Functions
	/// <summary>
	/// Only the first hired knight found is shown; a bonus value of 10, for example, reads "+10% "
	/// followed by the bonus name.
	/// </summary>
	void CheckKnightStatus () {
        foreach (var kvp in Game.Instance.Knights)
		{
            if (kvp.Value.IsHired)
			{
                currentHiredKnight = kvp.Value;

                NGUITools.SetActive(hiredKnight, true);
                NGUITools.SetActive(noHiredKnight, false);

                knightBonus.text = "+" + currentHiredKnight.BonusValue + "% " + Bonuses.Names[currentHiredKnight.BonusType];
                knightName.text = currentHiredKnight.Name;
                knightAvatar.spriteName = currentHiredKnight.Avatar;
                
                InvokeRepeating("UpdateKnightTimer", 0.001f, 1.0f);
				return;
			}
		}

        NGUITools.SetActive(hiredKnight, false);
        NGUITools.SetActive(noHiredKnight, true);
	}

	void UpdateKnightTimer () {
        // Server time is local UTC plus the game's offset; once past expiry the repeat stops and
        // the label shows zeros.
        DateTime serverTime = DateTime.UtcNow + Game.Instance.TimeOffset;
        TimeSpan diff = currentHiredKnight.ExpireTime - serverTime;
		if (serverTime > currentHiredKnight.ExpireTime) {
			CancelInvoke("UpdateKnightTimer");
            this.knightTime.text = "00:00:00";
		} else {
			this.knightTime.text = "Duration: " + Utils.FormatTime ((float)diff.TotalSeconds);
		}
	}
	#endregion
}
