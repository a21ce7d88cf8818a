/*
 * Tracks one timed booster: its name, bonus value and end time. These are filled either from a
 * server JSON node or from a duration in seconds, and TimeLeft is measured against the game's
 * adjusted clock. The Is... checks compare the name with the CustomBoosters member names.
 */
using System;
using System.Globalization;
using UnityEngine;
using SimpleJson;

public class Booster
{
	public enum CustomBoosters
	{
		peaceShield,
		kingdomPassBooster,
		antiscoutBooster,
		troopAttackBooster,
		troopAttackDebuffBooster,
		troopDefenseBooster,
		troopDefenseDebuffBooster,
		troopHealthBooster,
		troopHealthDebuffBooster
	}

	public uint BonusValue { get; private set; }
	public string BoosterName { get; private set; }
	
	/// <summary>
	/// End instant in UTC; DateTime.MinValue means it has not been set.
	/// </summary>
	protected DateTime m_EndTime;
	
	public Booster(JSONNode node, string boosterName)
	{
		// Without a "finishAt" key, m_EndTime keeps its default of DateTime.MinValue, and TimeLeft
		// reads 0.
		UpdateBooster(node);
		
		BoosterName = boosterName;
	}
	
	public Booster(uint seconds, uint bonusValue, string boosterName)
	{
		m_EndTime = DateTime.MinValue;
		SetupBooster(seconds, bonusValue);

		BoosterName = boosterName;
	}

	public int TimeLeft
	{
		get
		{
			DateTime currentTime = DateTime.UtcNow + Game.Instance.TimeOffset;
			// Remaining seconds against UtcNow plus the game's TimeOffset, clamped to 0..9999999,
			// so an expired booster reports 0, never a negative count.
			return (int)Mathf.Clamp((float)(m_EndTime - currentTime).TotalSeconds, 0, 9999999f);
		}
	}
	
	public void UpdateBooster(JSONNode node)
	{
		object o;
		if(node.TryGetValue("finishAt",out o))
		{
			// Only the exact form with milliseconds and a trailing Z parses. On failure,
			// TryParseExact sets m_EndTime to DateTime.MinValue, so the booster counts as expired.
			if (!DateTime.TryParseExact (((o as JSONNode).Value).ToString (), "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out m_EndTime))
			{
			}
		}

		if(node.TryGetValue("bonus",out o))
		{
			BonusValue = ConvertJson.ToUInt32(o);
		}
	}
	
	public void SetupBooster(uint seconds, uint bonusValue)
	{
		// An active booster is extended from its current end, while an unset or expired one
		// restarts from now. Example: 300 s left plus 600 s gives 900 s left.
		if (m_EndTime == DateTime.MinValue || TimeLeft <= 0)
		{
			DateTime currentTime = DateTime.UtcNow + Game.Instance.TimeOffset;
			m_EndTime = currentTime;
		}
		
		m_EndTime = m_EndTime.AddSeconds(seconds);
	
		// The bonus is replaced, not added to.
		BonusValue = bonusValue;
	}

	public bool IsPeaceShield()
	{
		// The comparison is against the exact, case-sensitive enum member name, such as
		// "peaceShield".
		return BoosterName == CustomBoosters.peaceShield.ToString();
	}

	public bool IsTroopAttackBooster()
	{
		return BoosterName == CustomBoosters.troopAttackBooster.ToString();
	}

	public bool IsTroopDefenseBooster()
	{
		return BoosterName == CustomBoosters.troopDefenseBooster.ToString();
	}

	public bool IsKingdomPassBooster()
	{
		return BoosterName == CustomBoosters.kingdomPassBooster.ToString();
	}

	public bool IsAntiscoutBooster()
	{
		return BoosterName == CustomBoosters.antiscoutBooster.ToString();
	}

	public bool IsTroopAttackDebuffBooster()
	{
		return BoosterName == CustomBoosters.troopAttackDebuffBooster.ToString();
	}

	public bool IsTroopDefenseDebuffBooster()
	{
		return BoosterName == CustomBoosters.troopDefenseDebuffBooster.ToString();
	}

	public bool IsTroopHealthBooster()
	{
		return BoosterName == CustomBoosters.troopHealthBooster.ToString();
	}

	public bool IsTroopHealthDebuffBooster()
	{
		return BoosterName == CustomBoosters.troopHealthDebuffBooster.ToString();
	}
}
