/*
 * Builds a rally snapshot from server JSON, either fresh or by merging a partial update onto an
 * existing Rally. Both constructors parse counts, the start time, owner, target and members. They
 * derive IsOffensive by comparing the owner's alliance with the current user's, then set
 * CountsAsMarch when the user is the owner or a member of an offensive rally. The update
 * constructor keeps each old value whose field is reported default.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class Rally {

    public uint ID { get; private set; }
	public bool HasHero { get; private set; }
    public uint TroopsRallied { get; private set; }
    public uint TroopCapacity { get; private set; }
    public DateTime StartTime { get; private set; }
    /// <summary>
    /// StartTime minus Minutes: with Minutes 10, InitTime is ten minutes before StartTime.
    /// </summary>
    public DateTime InitTime { get; private set; }
    public RallyOwner Owner { get; private set; }
    public RallyTarget Target { get; private set; }
    public uint Minutes { get; private set; }
    public bool WaitingForMembers { get; private set; }
	public bool IsOffensive { get; private set; }
	/// <summary>
	/// Set true when the rally is offensive and the current user is its owner or one of its
	/// members.
	/// </summary>
	public bool CountsAsMarch { get; set; }


	/// <summary>
	/// Keyed by member player ID; Dictionary.Add throws if two members share an ID.
	/// </summary>
	private Dictionary<uint, RallyMember> m_Members = new Dictionary<uint, RallyMember>();
	public Dictionary<uint, RallyMember> Members { get { return m_Members; } set { m_Members = value; } }

	public Rally(JSONNode data)
	{
		TroopsRallied = ConvertJson.ToUInt32(data.GetValue("troopsRallied"));
		TroopCapacity = ConvertJson.ToUInt32(data.GetValue("troopsCapacity"));
		Minutes = ConvertJson.ToUInt32(data.GetValue("minutes"));
		// Any positive waitingFor count means the rally is still waiting for members.
		WaitingForMembers = ConvertJson.ToUInt32(data.GetValue("waitingFor")) > 0 ? true : false;
		CountsAsMarch = false;

		string startAt = ConvertJson.ToString(data.GetValue("startAt"));
		DateTime startTime;
		// Expects UTC with exactly three fraction digits. If parsing fails, StartTime and InitTime
		// keep their default values.
		if (DateTime.TryParseExact(startAt, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal|System.Globalization.DateTimeStyles.AdjustToUniversal, out startTime))
		{
			StartTime = startTime;
			System.TimeSpan tempSpan = new System.TimeSpan( 0, (int)Minutes, 0 );
			InitTime = StartTime.Subtract( tempSpan );
		}

		JSONNode ownerData = data.GetValue("owner") as JSONNode;
		JSONNode targetData = data.GetValue("target") as JSONNode;
		JSONArray membersData = data.GetValue("members") as JSONArray;

		HasHero = data.ContainsKey("hero");
		
		if(ownerData != null)
		{
			Owner = new RallyOwner(ownerData);

			ID = Owner.ID;

			// Offensive means the owner belongs to the current user's alliance.
			IsOffensive = (Owner.AllianceId == Game.Instance.User.AllianceId);

			if (Owner.ID == Game.Instance.User.Id
				&& IsOffensive )
			{
				CountsAsMarch = true;
			}
		}
		
		if(targetData != null)
		{
			Target = new RallyTarget(targetData);	
		}

		// Members are added after the owner, so IsOffensive is already set when each member is
		// checked.
		if (membersData != null)
		{
			membersData.ForEach(member => 
			{
				RallyMember rallyMember = new RallyMember(member);
				if (rallyMember.ID == Game.Instance.User.Id
					&& IsOffensive)
                {
					CountsAsMarch = true;
                }

				Members.Add(rallyMember.ID, rallyMember);
			});
		}
	}

	public Rally(Rally existingRally, JSONNode updatedData)
	{
		// For each field, IsDefault on the updated value decides whether to keep the old rally's
		// value or parse the new one.
		TroopsRallied = updatedData.GetValue("troopsRallied").IsDefault() ? existingRally.TroopsRallied : ConvertJson.ToUInt32(updatedData.GetValue("troopsRallied"));
		TroopCapacity = updatedData.GetValue("troopsCapacity").IsDefault() ? existingRally.TroopCapacity : ConvertJson.ToUInt32(updatedData.GetValue("troopsCapacity"));
		Minutes = updatedData.GetValue("minutes").IsDefault() ? existingRally.Minutes : ConvertJson.ToUInt32(updatedData.GetValue("minutes"));
		WaitingForMembers = updatedData.GetValue("waitingFor").IsDefault() ? existingRally.WaitingForMembers : ConvertJson.ToUInt32(updatedData.GetValue("waitingFor")) > 0 ? true : false;
		CountsAsMarch = false;

		if (updatedData.GetValue("startAt").IsDefault())
		{
			StartTime = existingRally.StartTime;
		}
		else
		{
			string startAt = ConvertJson.ToString(updatedData.GetValue("startAt"));
			DateTime startTime;
			if (DateTime.TryParseExact(startAt, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out startTime))
			{
				StartTime = startTime;
			}
			else
			{
				StartTime = existingRally.StartTime;
			}
		}
		
		// Recomputed after the merge so that InitTime matches the merged Minutes and StartTime,
		// whichever source each came from.
		System.TimeSpan tempSpan = new System.TimeSpan(0, (int)Minutes, 0);
		InitTime = StartTime.Subtract(tempSpan);

		JSONNode ownerData = updatedData.GetValue("owner") as JSONNode;
		JSONNode targetData = updatedData.GetValue("target") as JSONNode;
		JSONArray membersData = updatedData.GetValue("members") as JSONArray;

		if(ownerData != null)
		{
			Owner = new RallyOwner(existingRally.Owner, ownerData);

			ID = Owner.ID;
			IsOffensive = (Owner.AllianceId == Game.Instance.User.AllianceId) ? true : false;
			if (Owner.ID == Game.Instance.User.Id
				&& IsOffensive)
			{
				CountsAsMarch = true;
			}
		}
		else
		{
			// Without owner data, identity and CountsAsMarch are carried over, and the member
			// check below can only turn CountsAsMarch on.
			Owner = existingRally.Owner;
			ID = existingRally.ID;
			IsOffensive = existingRally.IsOffensive;
			CountsAsMarch = existingRally.CountsAsMarch;
		}
		
		if(targetData != null)
		{
			Target = new RallyTarget(existingRally.Target, targetData);
		}
		else
		{
			Target = existingRally.Target;
		}

		// A members array replaces the old set entirely, starting from this instance's empty
		// dictionary.
		if (membersData != null)
		{
			membersData.ForEach(member => 
			{
				RallyMember rallyMember = new RallyMember(member);
				if (rallyMember.ID == Game.Instance.User.Id
					&& IsOffensive)
				{
					CountsAsMarch = true;
				}

				Members.Add(rallyMember.ID, rallyMember);
			});
		}
		else
		{
			// The existing rally's dictionary instance is reused, not copied, so both Rally
			// objects share the same members.
			Members = existingRally.Members;
			foreach (RallyMember existingMember in Members.Values)
			{
				if (existingMember.ID == Game.Instance.User.Id
					&& IsOffensive)
				{
					CountsAsMarch = true;
				}
			}
		}
	}
}
