/*
 * Represents one march heading toward the player. It is built either from a server JSON node
 * through UpdateObject, or from a rally member joining a rally. UpdateObject clears the name,
 * coordinate, type, count, id and time fields, then copies only the keys the node contains. When
 * "time_left" is present, it starts a one-second System.Timers.Timer whose callback counts
 * TimeLeft down to zero. The rally constructor instead takes a single TimeLeft snapshot from
 * server time and starts no timer. The two GetTroopsTypes methods turn the stored troops node into
 * label-to-count strings for display.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using SimpleJson;

public class IncomingMarch
{
	/// <summary>
	/// Parsing goes entirely through UpdateObject, so a node built here behaves the same as one
	/// refreshed later.
	/// </summary>
	public IncomingMarch(SimpleJson.JSONNode node)
	{
		UpdateObject(node);
	}

	/// <summary>
	/// Builds a rally-join march from a member and its rally. The alliance comes from the rally
	/// owner, not the member. HasTimer stays false and no timer is created, so TimeLeft is computed
	/// once and does not count down.
	/// </summary>
	public IncomingMarch(RallyMember rallyMember, Rally rally)
	{
		// Local UTC shifted by Game.Instance.TimeOffset estimates the server clock, which is the
		// clock FinishAt is measured against.
		DateTime serverDate = DateTime.UtcNow + Game.Instance.TimeOffset;

		PlayerName = rallyMember.Name;
		AllianceName = rally.Owner.AllianceName;
		AllianceAcronym = rally.Owner.AllianceAcronym;
		MarchType = March.Type.RallyJoin;
		Id = (int)rallyMember.ID;

		DateTime finishAt = rallyMember.March.FinishAt;
		RealTime = (int)rallyMember.March.RealTime;

		// The cast truncates fractional seconds toward zero. For example, FinishAt 12:00:30.8 and
		// server 12:00:00 give 30. A march that has already finished gives a negative value.
		int timeLeft = (int)((finishAt - serverDate).TotalSeconds);

		int roundedTimeLeft;
		roundedTimeLeft = timeLeft;
		TimeLeft = roundedTimeLeft;

		PlayerCoordinates = rallyMember.Coordinates;
	}

	// Members
	public bool					IsWonderMarch { get; private set; }
	public SimpleJson.JSONNode	MilitaryResearches { get; private set; }
	public SimpleJson.JSONNode	IncomingTroops { get; private set; }
	public int					HeroLevel { get; private set; }
	public bool					HeroInBattle { get; private set; }
	public int					Id { get; private set; }
	public string 				PlayerName { get; private set; }
	public string 				AllianceName { get; private set; }
	public string 				AllianceAcronym { get; private set; }
	public Vector2 				PlayerCoordinates { get; private set; }
	public Vector2				TargetCoordinates { get; private set; }
	public March.Type 			MarchType { get; private set; }
	public int				 	AttackingTroopsNumber { get; private set; }
	public int					TimeLeft { get; private set; }
	public int					RealTime { get; private set; }
	public int					PlayerMarchID { get; private set; }
	/// <summary>
	/// Exists only while a countdown is running. UpdateObject drops it and may replace it on every
	/// call.
	/// </summary>
	private System.Timers.Timer 				m_Timer;

	// Properties
	public bool HasAlliance {
		get { return !string.IsNullOrEmpty(AllianceName); }
	}
	public bool HasPlayerCoordinates {
		// Vector2.zero doubles as "absent", so a real position at (0,0) also reads as having no
		// coordinates.
		get { return PlayerCoordinates != Vector2.zero; }
	}
	public bool HasTargetCoordinates {
		get { return TargetCoordinates != Vector2.zero; }
	}
	public bool HasType {
		get { return MarchType != March.Type.None; }
	}
	/// <summary>
	/// True only when the last parsed node carried "time_left". Only this flag decides whether
	/// UpdateObject starts a countdown timer.
	/// </summary>
	public bool HasTimer {
		get;
		private set;
	}

	public bool HasAttackingTroops {
		get { return AttackingTroopsNumber != 0; }
	}

	public void UpdateObject(SimpleJson.JSONNode node)
	{
		// The old timer must stop before re-parsing. Otherwise two timers would each decrement the
		// same TimeLeft, making it fall twice as fast.
		if (m_Timer != null) {
			m_Timer.Stop();
			m_Timer = null;
		}

		PlayerName = string.Empty;
		AllianceName = string.Empty;
		PlayerCoordinates = Vector2.zero;
		TargetCoordinates = Vector2.zero;
		MarchType = March.Type.None;
		AttackingTroopsNumber = 0;
		Id = 0;
		PlayerMarchID = 0;
		TimeLeft = 0;
		RealTime = 0;
		HasTimer = false;

		// A single holder is reused for every TryGetValue lookup, including the nested x/y
		// lookups.
		object tempValue;
		int playerCoordinatesX = 0;
		int playerCoordinatesY = 0;
		int targetCoordinatesX = 0;
		int targetCoordinatesY = 0;

		// Id
		if (node.TryGetValue("id", out tempValue)) {
			Id = ConvertJson.ToInt32(tempValue);
		}

		// Player name
		if (node.TryGetValue("playerName", out tempValue)) {
			PlayerName = ConvertJson.ToString(tempValue);
		}

		// Alliance name
		if (node.TryGetValue("allianceName", out tempValue)) {
			AllianceName = ConvertJson.ToString(tempValue);
		}

		// Alliance acronym
		if (node.TryGetValue("allianceAcronym", out tempValue)) {
			AllianceAcronym = ConvertJson.ToString(tempValue);
		}

		// Player coordinates
		if (node.TryGetValue("playerCoordinates", out tempValue)) {
			// This is a direct cast, so a "playerCoordinates" value that is not a JSONNode throws
			// InvalidCastException.
			var playerCoordinates = (SimpleJson.JSONNode)tempValue;

			if (playerCoordinates.TryGetValue("x", out tempValue)) {
				playerCoordinatesX = ConvertJson.ToInt32(tempValue);
			}
			if (playerCoordinates.TryGetValue("y", out tempValue)) {
				playerCoordinatesY = ConvertJson.ToInt32(tempValue);
			}
		}
		// A missing object or axis leaves that component at 0. For example, {"x":5} gives (5,0).
		PlayerCoordinates = new Vector2(playerCoordinatesX, playerCoordinatesY);

		// TargetCoordinates coordinates
		if (node.TryGetValue("targetCoordinates", out tempValue)) {
			SimpleJson.JSONNode targetCoordinates = (SimpleJson.JSONNode)tempValue;

			// Follows the same rules as player coordinates: a missing axis stays 0.
			if (targetCoordinates.TryGetValue("x", out tempValue)) { targetCoordinatesX = ConvertJson.ToInt32(tempValue); }
			if (targetCoordinates.TryGetValue("y", out tempValue)) { targetCoordinatesY = ConvertJson.ToInt32(tempValue); }
		}
		TargetCoordinates = new Vector2(targetCoordinatesX, targetCoordinatesY);

		// Mark as wonder
		IsWonderMarch = false;
		if (node.TryGetValue("target", out tempValue)) {
			// This is an exact, case-sensitive string match, so "Wonder" leaves IsWonderMarch
			// false.
			if (ConvertJson.ToString(tempValue)== "wonder") {
				IsWonderMarch = true;
			}
		}

		// March type
		if (node.TryGetValue("type", out tempValue)) {
			// The raw integer is cast to the enum without a range check, so an unknown number
			// still becomes a March.Type value.
			MarchType = (March.Type) ConvertJson.ToInt32(tempValue);
		}

		// Time left
		if (node.TryGetValue("time_left", out tempValue)) {
			TimeLeft = ConvertJson.ToInt32(tempValue);
			// Setting this flag triggers the timer at the end of the method, even when the value
			// is 0.
			HasTimer = true;
		}

		//REAL TIME
		if(node.TryGetValue("real_time", out tempValue))
		{
			RealTime = ConvertJson.ToInt32(tempValue);
		}

		// Attacking troops number
		if (node.TryGetValue("estimatedTroopsNumber", out tempValue)) {
			AttackingTroopsNumber = ConvertJson.ToInt32(tempValue);
		}

		// Hero Level
		if (node.TryGetValue("heroLevel", out tempValue)) {
			HeroLevel = ConvertJson.ToInt32(tempValue);
			// Any nonzero level, including a negative one, counts as a hero in battle. If the key
			// is absent, both hero fields keep their previous values.
			HeroInBattle = (HeroLevel == 0 ? false : true);
		}

		// troops
		if (node.TryGetValue("troops", out tempValue)) {
			// The "as" cast yields null for a non-node value. The GetTroopsTypes methods then
			// return an empty dictionary.
			IncomingTroops = tempValue as SimpleJson.JSONNode;
		}
		// research skills
		if (node.TryGetValue("researches", out tempValue)) {
			MilitaryResearches = tempValue as SimpleJson.JSONNode;
		}

		// PlayerMarchID
		if (node.TryGetValue("playerMarchId", out tempValue)) {
			PlayerMarchID =  ConvertJson.ToInt32(tempValue);
		}


		// Create a timer
		if (HasTimer) {
			// Elapsed fires on a thread-pool thread, not Unity's main thread. It repeats every
			// 1000 ms until stopped.
			m_Timer = new System.Timers.Timer();
			m_Timer.Elapsed += OnTimedEvent;
			m_Timer.Interval = 1000;
			m_Timer.Enabled = true;
		}
	}

	private void OnTimedEvent(System.Object source, ElapsedEventArgs e)
	{
		// Starting from 3, three ticks bring TimeLeft to 0 and stop the timer. Starting from 0,
		// the first tick gives -1 and stops it.
		TimeLeft--;
		if (TimeLeft <= 0) {
			if (m_Timer != null) {
				m_Timer.Stop();
			}
		}
	}

	/// <summary>
	/// Expects a flat troops node keyed by the troop type number as a string. Each type present
	/// gets one entry named from TroopTypes.names. A count of 0 is shown as an empty string, not
	/// "0".
	/// </summary>
	public Dictionary <string, string> GetTroopsTypesBasic()
	{
		Dictionary <string, string> troopsTypes = new Dictionary <string, string>();
		if(IncomingTroops != null)
		{
			object val;
			if(IncomingTroops.TryGetValue( ((int)TroopTypes.Type.Infantry).ToString(), out val))
			{
				int infantry = ConvertJson.ToInt32(val); 
				var infantryString = infantry == 0 ? string.Empty : Utils.FormatNumber(infantry);
				troopsTypes.Add( TroopTypes.names[(int)TroopTypes.Type.Infantry] , infantryString);
			}

			if(IncomingTroops.TryGetValue( ((int)TroopTypes.Type.Ranged).ToString(), out val))
			{
				int ranged = ConvertJson.ToInt32(val);
				string rangedString = ranged == 0 ? string.Empty : Utils.FormatNumber(ranged) ;
				troopsTypes.Add( TroopTypes.names[(int)TroopTypes.Type.Ranged] , rangedString);
			}

			if(IncomingTroops.TryGetValue( ((int)TroopTypes.Type.Mounted).ToString(), out val))
			{
				int cavalry = ConvertJson.ToInt32(val);
				string cavalryString = cavalry == 0 ? string.Empty : Utils.FormatNumber(cavalry) ;
				troopsTypes.Add( TroopTypes.names[(int)TroopTypes.Type.Mounted] , cavalryString);
			}

			if(IncomingTroops.TryGetValue( ((int)TroopTypes.Type.Seige).ToString(), out val))
			{
				int siege = ConvertJson.ToInt32(val);
				string siegeString = siege == 0 ? string.Empty : Utils.FormatNumber(siege) ;
				troopsTypes.Add(TroopTypes.names[(int)TroopTypes.Type.Seige] , siegeString);
			}
		}
		return troopsTypes;
	}


	/// <summary>
	/// Expects troops grouped by tier keys "1" to "4", each holding a node keyed by troop type
	/// number. Labels are localized from keys such as "InfantryTroopsTier2" for tier 2 infantry. A
	/// missing tier or type adds nothing.
	/// </summary>
	public Dictionary <string, string> GetTroopsTypesAdvanced()
	{
		Dictionary <string, string> troopsTypes = new Dictionary <string, string>();
		if(IncomingTroops != null)
		{
			object val;
			for(int i=1; i<=4; i++)
			{
				if(IncomingTroops.TryGetValue(i.ToString(), out val))
				{
					// This is a direct cast, so a tier value that is not a JSONNode throws
					// InvalidCastException.
					JSONNode subObj = (JSONNode)val;
					if(subObj.TryGetValue(((int)TroopTypes.Type.Infantry).ToString(), out val))
					{
						int infantry = ConvertJson.ToInt32(val); 
						var infantryString = infantry == 0 ? string.Empty : Utils.FormatNumber(infantry);
						troopsTypes.Add( I2.Loc.ScriptLocalization.Get("InfantryTroopsTier"+i) , infantryString);
					}

					if(subObj.TryGetValue(((int)TroopTypes.Type.Ranged).ToString(), out val))
					{
						int ranged = ConvertJson.ToInt32(val);
						string rangedString = ranged == 0 ? string.Empty : Utils.FormatNumber(ranged) ;
						troopsTypes.Add( I2.Loc.ScriptLocalization.Get("RangedTroopsTier"+i) , rangedString);
					}

					if(subObj.TryGetValue(((int)TroopTypes.Type.Mounted).ToString(), out val))
					{
						int cavalry = ConvertJson.ToInt32(val);
						string cavalryString = cavalry == 0 ? string.Empty : Utils.FormatNumber(cavalry) ;
						troopsTypes.Add( I2.Loc.ScriptLocalization.Get("CavalryTroopsTier"+i) , cavalryString);
					}

					if(subObj.TryGetValue(((int)TroopTypes.Type.Seige).ToString(), out val))
					{
						int siege = ConvertJson.ToInt32(val);
						string siegeString = siege == 0 ? string.Empty : Utils.FormatNumber(siege) ;
						troopsTypes.Add(I2.Loc.ScriptLocalization.Get("SiegeTroopsTier"+i) , siegeString);
					}
				}
			}
		}
		return troopsTypes;
	}
}
