/*
 * Parses a march's ID, duration in seconds and finish time, and derives its start time from them.
 * The finish time is read from finishAt and, if that does not parse, from finishAtDate.
 */
using System;
using SimpleJson;

public class RallyMemberMarch
{
	public uint ID { get; private set; }
	public uint RealTime { get; private set; }
	public DateTime FinishAt { get; private set; }
	public DateTime InitTime { get; private set; }

	public RallyMemberMarch(JSONNode data)
	{
		ID = ConvertJson.ToUInt32(data.GetValue("id"));
		RealTime = ConvertJson.ToUInt32(data.GetValue("realTime"));
		
		string finishAt = ConvertJson.ToString(data.GetValue("finishAt"));
		DateTime time;		
		// InitTime is FinishAt minus RealTime seconds, e.g. RealTime 90 puts it 1 min 30 s
		// earlier. When neither field parses, both times stay default.
		if (DateTime.TryParseExact(finishAt, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal|System.Globalization.DateTimeStyles.AdjustToUniversal, out time))
		{
			FinishAt = time;
			System.TimeSpan tempSpan = new System.TimeSpan(0, 0, (int)RealTime);
			InitTime = FinishAt.Subtract(tempSpan);
		}
		else
		{	
			finishAt = ConvertJson.ToString(data.GetValue("finishAtDate"));
			if (DateTime.TryParseExact(finishAt, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal|System.Globalization.DateTimeStyles.AdjustToUniversal, out time))
			{
				FinishAt = time;
				System.TimeSpan tempSpan = new System.TimeSpan(0, 0, (int)RealTime);
				InitTime = FinishAt.Subtract(tempSpan);
			}
		}			
	}
}
