// Stand-in for the game's server: the in-memory world (accounts, cities, alliances, mail, map) and how each part looks on the wire.
using System.Text.Json.Nodes;

namespace GameServer;

public class Bld { public int Type, Level; }

public class Player
{
	public int Id;
	public string Name, Email, Password, FbId, GpId, CountryCode = "US", ReferralCode, Referrer, PendingLink;
	public readonly HashSet<string> Uids = new();
	public int X, Y, K = 1, Side, AvatarId = 1;
	public long Gold;
	public readonly double[] Res = new double[6];
	public DateTime ResAt = DateTime.UtcNow;
	public readonly Bld[] Buildings = new Bld[53];
	public readonly SortedDictionary<(int Tier, int Type), long> Troops = new(), Injured = new();
	public readonly SortedDictionary<int, int> Researches = new();
	public readonly SortedDictionary<string, int> Items = new();
	public int HeroLevel = 1, HeroXp, HeroSp;
	public JsonObject HeroSkills = new();
	public readonly List<JsonObject> Equipment = new(), Supplies = new();
	public JsonObject Presets = new() { ["equipment"] = new JsonObject(), ["skills"] = new JsonObject(), ["march"] = new JsonObject() };
	public int VipLevel = 1, VipPoints, DaysInARow = 1, Stamina = 10000;
	public DateTime VipExpire = DateTime.MinValue, LastBonus = DateTime.MinValue, LastLogin = DateTime.UtcNow;
	public readonly Job[] Builders = new Job[3];
	public Job ResearchJob, TrainJob, HealJob, EquipJob, SupplyJob, DailyJob, AllianceQuestJob, VipQuestJob;
	public readonly List<March> Marches = new();
	public readonly List<JsonObject> Reports = new(), SystemMessages = new(), Bookmarks = new(), AllianceGifts = new();
	public readonly Dictionary<int, JsonObject> Blocked = new();
	public readonly Dictionary<int, DateTime> Knights = new();
	public readonly HashSet<int> QuestsCollected = new(), QuestsNotified = new();
	public JsonArray DailyQuests = new(), AllianceQuests = new(), VipQuests = new();
	public int BookmarkCapacity = 5, AllianceId, AllianceRank, AlliancePoints, HelpPoints;
	public bool EverInAlliance, LikedPage;
	public long TroopsKilled, MonstersKilled, ResourcesGathered;
	public JsonObject PushSettings = new(), Boosts = new();
	public readonly List<(string Sender, DateTime SentOn)> FbGoldReceived = new();
	public readonly Dictionary<string, DateTime> FbGoldSent = new();
	public int FbGoldCollected, SecretGiftStep, OnboardingType = 1;
	public string RatedApp;    // the player's answer to the rate prompt: yes, later or no
	public DateTime SecretGiftAt;
	public JsonObject BlackMarket;
	public int BlackMarketRefreshes;
	public readonly Dictionary<string, int> Tracking = new();

	public Bld Castle => Buildings[0];
	public int Level(int type) => Buildings.Where(b => b != null && b.Type == type).Select(b => b.Level).DefaultIfEmpty(0).Max();
	public long Count(int tier, int type) => Troops.TryGetValue((tier, type), out var n) ? n : 0;
	public int Research(int type) => Researches.TryGetValue(type, out var l) ? l : 0;
	public int Item(string id) => Items.TryGetValue(id, out var n) ? n : 0;
}

public class March
{
	public long Id;
	public Player Owner;
	public int Type, X, Y, ToX, ToY;
	public JsonObject Troops = new(), Resources = new(), Injured = new(), Hero, Info;
	public string Phase = "going";     // going, gathering, stationed, returning
	public Job Job;
	public long Gathered;

	public JsonObject Node(Server server) => new()
	{
		["id"] = Id, ["type"] = Type, ["xStart"] = X, ["yStart"] = Y, ["xFinish"] = ToX, ["yFinish"] = ToY,
		["troops"] = Troops.DeepClone(), ["time_left"] = Job?.TimeLeft ?? 0, ["real_time"] = Job?.RealTime ?? 1,
		["userId"] = Owner.Id, ["userName"] = Owner.Name, ["userAllianceId"] = Owner.AllianceId,
		["userAllianceAcronym"] = server.State.Alliance(Owner.AllianceId)?.Acronym ?? "", ["speed"] = 1, ["phase"] = Phase,
		["updatedAt"] = J.Date(DateTime.UtcNow), ["hero"] = Hero?.DeepClone(),
	};
}

public class Alliance
{
	public int Id, LeaderId, GiftLevel = 1, GiftPoints;
	public string Name, Acronym, Status = "open", CountryCode = "US";
	public readonly List<int> Members = new(), Applications = new(), Invites = new();
	public readonly Dictionary<int, (int By, DateTime At)> Invited = new();
}

public class Conversation
{
	public int Id, AllianceId;
	public string Subject, Type = "default";
	public readonly List<int> Members = new();
	public readonly List<JsonObject> Messages = new();
	public readonly HashSet<int> Unread = new();
}

public class State
{
	readonly Server m_Server;
	public readonly List<Player> Players = new();
	public readonly List<Alliance> Alliances = new();
	public readonly List<Conversation> Conversations = new();
	public readonly Dictionary<string, List<JsonObject>> Chat = new();
	public readonly List<JsonObject> Tiles = new();      // resource fields and monsters on the map
	public readonly List<JsonObject> Payments = new();   // refused billing/coupon attempts, kept for inspection
	public readonly HashSet<string> SignedOut = new();   // device ids whose account logged out: their next entry answers 1004
	int m_NextPlayer = 1000, m_NextAlliance = 1, m_NextConversation = 1, m_NextMessage = 1;
	long m_NextMarch = 1;
	readonly Random m_Random = new(7);

	public State(Server server)
	{
		m_Server = server;
		foreach (JsonObject t in server.Tables.List("mapTiles"))
			Tiles.Add((JsonObject)t.DeepClone());
	}

	public int NextMessageId() => m_NextMessage++;
	public long NextMarchId() => m_NextMarch++;
	public Player Find(int id) => Players.FirstOrDefault(p => p.Id == id);
	public Player FindByUid(string uid) => string.IsNullOrEmpty(uid) ? null : Players.FirstOrDefault(p => p.Uids.Contains(uid));
	public Player FindByEmail(string email) => string.IsNullOrEmpty(email) ? null : Players.FirstOrDefault(p => string.Equals(p.Email, email, StringComparison.OrdinalIgnoreCase));
	public Alliance Alliance(int id) => id == 0 ? null : Alliances.FirstOrDefault(a => a.Id == id);
	public Conversation Conversation(int id) => Conversations.FirstOrDefault(c => c.Id == id);

	public Alliance NewAlliance(string name, string acronym, Player leader)
	{
		var a = new Alliance { Id = m_NextAlliance++, Name = name, Acronym = acronym, LeaderId = leader.Id, CountryCode = leader.CountryCode };
		Alliances.Add(a);
		return a;
	}

	public Conversation NewConversation(string subject, IEnumerable<int> members)
	{
		var c = new Conversation { Id = m_NextConversation++, Subject = subject };
		c.Members.AddRange(members.Distinct());
		Conversations.Add(c);
		return c;
	}

	/// A new city from tables.start (no side chosen yet): castle on grid 0, walls on grid 1, a few buildings, resources, troops and items.
	public Player NewPlayer(string uid)
	{
		var start = m_Server.Tables.Start;
		var p = new Player { Id = m_NextPlayer++ };
		p.Name = "Lord" + p.Id;
		p.ReferralCode = "R" + p.Id;
		if (!string.IsNullOrEmpty(uid)) p.Uids.Add(uid);
		p.X = 512 + 40 + m_Random.Next(400);
		p.Y = 40 + m_Random.Next(900);
		p.Y += (p.X + p.Y) % 2;    // tiles lie where x + y is even
		foreach (JsonObject b in (JsonArray)start["buildings"])
			p.Buildings[J.I(b["grid"])] = new Bld { Type = J.I(b["type"]), Level = J.I(b["level"]) };
		foreach (var r in J.Pairs(start["resources"])) p.Res[int.Parse(r.Key)] = J.D(r.Value);
		foreach (var tier in J.Pairs(start["troops"]))
			foreach (var t in J.Pairs(tier.Value)) p.Troops[(int.Parse(tier.Key), int.Parse(t.Key))] = J.L(t.Value);
		AddTroops(p.Injured, start["injured"]);
		foreach (var i in J.Pairs(start["items"])) p.Items[i.Key] = J.I(i.Value);
		foreach (var r in J.Pairs(start["researches"])) p.Researches[int.Parse(r.Key)] = J.I(r.Value);
		foreach (JsonObject e in start["equipment"] as JsonArray ?? new JsonArray()) p.Equipment.Add((JsonObject)e.DeepClone());
		foreach (JsonObject s in start["supplies"] as JsonArray ?? new JsonArray()) p.Supplies.Add((JsonObject)s.DeepClone());
		p.Gold = J.L(start["gold"]);
		p.HeroLevel = J.I(start["heroLevel"], 1);
		p.HeroSp = J.I(start["heroSp"]);
		p.SecretGiftAt = DateTime.UtcNow.AddSeconds(m_Server.Scaled(J.D(m_Server.Tables.Section("economy")["secretGiftSeconds"], 600)));
		p.OnboardingType = J.I(start["onboardingType"], 1);
		if (J.B(start["bonusTaken"])) p.LastBonus = DateTime.UtcNow;    // the first day's bonus counts as taken, so the city boots without the reward window
		p.DailyQuests = (JsonArray)(m_Server.Tables.List("dailyQuests").DeepClone());
		p.AllianceQuests = (JsonArray)(m_Server.Tables.List("allianceQuests").DeepClone());
		p.VipQuests = (JsonArray)(m_Server.Tables.List("vipQuests").DeepClone());
		Players.Add(p);
		return p;
	}

	/// Moves the device id to the account (a device plays one account at a time).
	public void Bind(Player p, string uid)
	{
		if (string.IsNullOrEmpty(uid)) return;
		Players.ForEach(o => o.Uids.Remove(uid));
		SignedOut.Remove(uid);
		p.Uids.Add(uid);
	}


	// ---------------- economy ----------------

	public JsonObject Level(int type, int level) => m_Server.Tables.BuildingLevel(type, level);

	public double Production(Player p, int res)
	{
		var eco = m_Server.Tables.Section("economy");
		double total = J.D(eco["baseProduction"]?[res.ToString()]);
		foreach (var b in p.Buildings.Where(b => b != null))
			if (J.I(eco["producers"]?[b.Type.ToString()]) == res)
				total += J.D(Level(b.Type, b.Level)?["production"]);
		return total;
	}

	public double Capacity(Player p, int res)
	{
		var eco = m_Server.Tables.Section("economy");
		double total = J.D(eco["baseCapacity"]);
		foreach (var b in p.Buildings.Where(b => b != null))
			if (J.I(eco["producers"]?[b.Type.ToString()]) == res)
				total += J.D(Level(b.Type, b.Level)?["capacity"]);
		return total;
	}

	public double Upkeep(Player p) => p.Troops.Sum(t => t.Value * J.D(m_Server.Tables.Troop(t.Key.Tier, t.Key.Type)?["upkeep"]));

	/// Brings the stored amounts up to now (production per hour, food minus upkeep, capped at capacity).
	public void Settle(Player p)
	{
		var now = DateTime.UtcNow;
		double hours = (now - p.ResAt).TotalHours;
		for (int r = 1; r <= 5; r++)
		{
			double rate = Production(p, r) - (r == 4 ? Upkeep(p) : 0), cap = Capacity(p, r);
			if (rate > 0 && p.Res[r] < cap) p.Res[r] = Math.Min(cap, p.Res[r] + rate * hours);
			else if (rate < 0) p.Res[r] = Math.Max(0, p.Res[r] + rate * hours);
		}
		p.ResAt = now;
	}

	static readonly string[] ResNames = { "", "stone", "wood", "iron", "food", "silver" };
	public static int ResType(string key) => int.TryParse(key, out var n) ? n : Array.IndexOf(ResNames, key);

	/// Takes {"<res>":n} (or {"food":n}) times `times`; false (and nothing taken) when short.
	public bool Pay(Player p, JsonNode cost, double times = 1)
	{
		Settle(p);
		var list = J.Pairs(cost).Select(c => (ResType(c.Key), J.D(c.Value) * times)).Where(c => c.Item1 > 0).ToList();
		if (list.Any(c => p.Res[c.Item1] + 1e-6 < c.Item2)) return false;
		foreach (var (r, n) in list) p.Res[r] -= n;
		return true;
	}

	public void Give(Player p, JsonNode resources, double times = 1)
	{
		Settle(p);
		foreach (var c in J.Pairs(resources))
			if (ResType(c.Key) > 0) p.Res[ResType(c.Key)] += J.D(c.Value) * times;
	}

	public void AddTroops(SortedDictionary<(int, int), long> to, JsonNode troops, long sign = 1)
	{
		foreach (var tier in J.Pairs(troops))
			foreach (var t in J.Pairs(tier.Value))
			{
				var key = (int.Parse(tier.Key), int.Parse(t.Key));
				to[key] = Math.Max(0, (to.TryGetValue(key, out var n) ? n : 0) + sign * J.L(t.Value));
				if (to[key] == 0) to.Remove(key);
			}
	}

	public bool HasTroops(Player p, JsonNode troops) =>
		J.Pairs(troops).All(tier => J.Pairs(tier.Value).All(t => p.Count(int.Parse(tier.Key), int.Parse(t.Key)) >= J.L(t.Value)));

	public static long TroopCount(JsonNode troops) => J.Pairs(troops).Sum(tier => J.Pairs(tier.Value).Sum(t => J.L(t.Value)));

	public long Power(Player p)
	{
		double power = p.Buildings.Where(b => b != null).Sum(b => J.D(Level(b.Type, b.Level)?["totalPower"]));
		power += p.Troops.Sum(t => t.Value * J.D(m_Server.Tables.Troop(t.Key.Tier, t.Key.Type)?["power"]));
		power += p.Marches.Sum(m => J.Pairs(m.Troops).Sum(tier => J.Pairs(tier.Value).Sum(t => J.L(t.Value) * J.D(m_Server.Tables.Troop(int.Parse(tier.Key), int.Parse(t.Key))?["power"]))));
		power += p.Researches.Sum(r => J.D(m_Server.Tables.ResearchLevel(r.Key, r.Value)?["power"]));
		return (long)power + p.HeroLevel * 5;
	}

	// ---------------- wire shapes ----------------

	public JsonObject UserNode(Player p)
	{
		var a = Alliance(p.AllianceId);
		var u = new JsonObject
		{
			["id"] = p.Id, ["name"] = p.Name, ["x"] = p.X, ["y"] = p.Y, ["k"] = p.K, ["power"] = Power(p), ["side"] = p.Side,
			["avatarId"] = p.AvatarId, ["countryCode"] = p.CountryCode, ["allianceRank"] = p.AllianceRank,
		};
		if (a != null) { u["allianceId"] = a.Id; u["allianceAcronym"] = a.Acronym; u["allianceName"] = a.Name; }
		else if (p.EverInAlliance) u["allianceId"] = 0;
		var titles = new JsonObject();                                               // kingdom -> the title the player holds there
		foreach (var k in m_Server.Titles)
			foreach (var t in k.Value.Where(t => t.Value == p.Id)) titles[k.Key.ToString()] = t.Key;
		u["titles"] = titles;
		return u;
	}

	public JsonObject ResourcesNode(Player p)
	{
		Settle(p);
		var o = new JsonObject();
		for (int r = 1; r <= 5; r++)
		{
			var n = new JsonObject
			{
				["type"] = r, ["amount"] = Math.Floor(p.Res[r]), ["updated_at"] = J.Unix(p.ResAt), ["production"] = Production(p, r),
				["productionBonus"] = 0, ["capacity"] = Capacity(p, r), ["capacityBonus"] = 0,
			};
			if (r == 4) n["upkeep"] = Upkeep(p);
			o[r.ToString()] = n;
		}
		return o;
	}

	public static JsonObject TroopsNode(SortedDictionary<(int Tier, int Type), long> troops)
	{
		var o = new JsonObject();
		foreach (var t in troops)
		{
			var tier = o[t.Key.Tier.ToString()] as JsonObject ?? new JsonObject();
			o[t.Key.Tier.ToString()] = tier;
			tier[t.Key.Type.ToString()] = t.Value;
		}
		return o;
	}

	public JsonObject CastleTile(Player p) => new()
	{
		["id"] = p.Id, ["x"] = p.X, ["y"] = p.Y, ["k"] = p.K, ["name"] = p.Name, ["power"] = Power(p), ["level"] = p.Castle?.Level ?? 1,
		["allianceId"] = p.AllianceId, ["allianceAcronym"] = Alliance(p.AllianceId)?.Acronym ?? "", ["allianceName"] = Alliance(p.AllianceId)?.Name ?? "", ["countryCode"] = p.CountryCode,
		["side"] = p.Side, ["avatarId"] = p.AvatarId, ["kills"] = p.TroopsKilled, ["castleState"] = 0, ["watchtowerLevel"] = p.Level(13),
	};

	/// Members shape read by AllianceMember.
	public JsonObject MemberNode(Player p) => new()
	{
		["user_id"] = p.Id, ["name"] = p.Name, ["power"] = Power(p), ["rank"] = p.AllianceRank, ["avatarId"] = p.AvatarId,
		["countryCode"] = p.CountryCode, ["side"] = p.Side, ["allianceId"] = p.AllianceId, ["displayedX"] = p.X % 512,
		["displayedY"] = p.Y % 1024, ["realK"] = p.K, ["last_seen"] = J.Date(DateTime.UtcNow), ["allianceStatus"] = Alliance(p.AllianceId)?.Status ?? "",
	};

	public JsonObject AllianceNode(Alliance a) => new()
	{
		["id"] = a.Id, ["name"] = a.Name, ["acronym"] = a.Acronym, ["status"] = a.Status, ["leader_id"] = a.LeaderId,
		["leader_name"] = Find(a.LeaderId)?.Name ?? "", ["members_count"] = a.Members.Count,
		["members_power"] = a.Members.Select(Find).Where(m => m != null).Sum(Power), ["giftLevel"] = a.GiftLevel, ["countryCode"] = a.CountryCode,
	};

	public JsonObject Unread(Player p) => new()
	{
		["unreadConversations"] = Conversations.Count(c => c.Members.Contains(p.Id) && c.Unread.Contains(p.Id)),
		["unreadReports"] = p.Reports.Count(r => !J.B(r["read"])),
		["systemMessages"] = p.SystemMessages.Count(m => !J.B(m["read"])),
	};
}
