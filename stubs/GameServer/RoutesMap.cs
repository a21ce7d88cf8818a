// Stand-in for the game's server: the world map — zone subscriptions, marches (attack, gather, scout, trade, monsters, reinforcements, rallies), reports, bookmarks, wonders.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	const int CellW = 8, CellH = 16, CellsPerRow = 32 * 512 / CellW;
	public readonly Dictionary<int, Player> Kings = new();                        // kingdom -> holder of its wonder
	public readonly Dictionary<int, Dictionary<int, int>> Titles = new();         // kingdom -> title -> user
	readonly Dictionary<int, JsonObject> m_Rallies = new();                       // owner id -> rally
	readonly Dictionary<int, DateTime> m_WonderProtected = new();                 // kingdom -> end of its wonder's protection

	static int CellOf(int x, int y) => y / CellH * CellsPerRow + x / CellW;
	static JsonObject At(int x, int y, int k) => new() { ["x"] = x, ["y"] = y, ["k"] = k };

	void RegisterMapRoutes()
	{
		On("map.mapHandler.subscribe", (s, b) =>
		{
			var zones = (J.Node(b["zones"]) as JsonArray ?? new JsonArray()).Select(z => J.I(z)).ToList();
			s.Zones.UnionWith(zones);
			var z = new JsonObject { ["castles"] = new JsonArray(), ["marches"] = new JsonArray(), ["resources"] = new JsonArray(), ["gatherings"] = new JsonArray(), ["monsters"] = new JsonArray(), ["wonders"] = new JsonArray() };
			bool In(int x, int y) => zones.Contains(CellOf(x, y));
			foreach (var p in State.Players.Where(p => In(p.X, p.Y))) ((JsonArray)z["castles"]).Add(CastleNode(p));
			foreach (var t in State.Tiles.Where(t => In(J.I(t["x"]), J.I(t["y"]))))
				((JsonArray)z[J.S(t["kind"]) == "monster" ? "monsters" : "resources"]).Add(t.DeepClone());
			foreach (var m in State.Players.SelectMany(p => p.Marches).Where(m => In(m.X, m.Y) || In(m.ToX, m.ToY)))
				((JsonArray)z[m.Phase == "gathering" ? "gatherings" : "marches"]).Add(m.Phase == "gathering" ? GatheringNode(m) : m.Node(this));
			foreach (JsonObject w in Tables.List("wonders").Where(w => In(J.I(w["x"]), J.I(w["y"]))))
				((JsonArray)z["wonders"]).Add(WonderNode(w));
			Push(s, "onMap", new JsonObject { ["zoneSubscribe"] = z });
			return J.Ok();
		});
		On("map.mapHandler.unSubscribe", (s, b) =>
		{
			foreach (var zone in J.Node(b["zones"]) as JsonArray ?? new JsonArray()) s.Zones.Remove(J.I(zone));
			return J.Ok();
		});

		On("city.cityHandler.startMarch", (s, b) => StartMarch(Me(s), J.I(b["type"]), J.I(b["finishCoordinateX"]), J.I(b["finishCoordinateY"]), J.Node(b["troops"]), J.Node(b["resources"]), J.B(b["useHero"])));

		On("city.cityHandler.goHome", (s, b) =>
		{
			var p = Me(s);
			var m = p.Marches.FirstOrDefault(x => x.Id == J.L(b["gatheringId"]) && x.Phase == "gathering");
			if (m == null) return J.Err("no such gathering");
			StopGathering(m);
			return J.Ok();
		});

		// A castle without an embassy answers level 0; the wonder's embassy is its garrison.
		On("city.cityHandler.getTargetEmbassy", (s, b) =>
		{
			int x = J.I(b["x"]), y = J.I(b["y"]);
			if (IsWonder(x, y)) return J.Ok(EmbassyNode(x, y, 1, WonderCapacity(x, y)));
			var target = State.Players.FirstOrDefault(p => p.X == x && p.Y == y);
			if (target == null) return J.Err("no castle there");
			return J.Ok(EmbassyNode(target));
		});

		// By the ally's id, or by the kingdom for the troops in its wonder.
		On("city.cityHandler.recallReinforcements", (s, b) =>
		{
			var p = Me(s);
			var wonder = b["playerId"] == null ? Tables.List("wonders").FirstOrDefault(w => J.I(w["k"]) == J.I(b["kingdomId"])) : null;
			var m = p.Marches.FirstOrDefault(x => x.Type == 11 && x.Phase == "stationed" && (wonder != null ? J.I(wonder["x"]) == x.ToX && J.I(wonder["y"]) == x.ToY
				: State.Players.Any(t => t.Id == J.I(b["playerId"]) && t.X == x.ToX && t.Y == x.ToY)));
			if (m == null) return J.Err("no reinforcements there");
			Recall(m);
			return J.Ok();
		});

		On("city.cityHandler.releaseReinforcements", (s, b) =>
		{
			var p = Me(s);
			// Each owner's entry for this castle empties (a recall by the owner drops it on the owner's side).
			foreach (var m in State.Players.SelectMany(o => o.Marches).Where(m => m.Type == 11 && m.Phase == "stationed" && m.ToX == p.X && m.ToY == p.Y).ToList())
			{
				Push(m.Owner, "onRefreshReinforcementsSent", ReinforcementNode(m, 0));
				Recall(m);
			}
			return J.Ok();
		});

		On("city.cityHandler.startRally", (s, b) =>
		{
			var p = Me(s);
			var troops = J.Node(b["troops"]);
			int minutes = J.I(b["minutes"], 5), x = J.I(b["x"]), y = J.I(b["y"]);
			if (p.AllianceId == 0) return J.Err("not in an alliance");
			if (m_Rallies.ContainsKey(p.Id)) return J.Err("rally already started");
			if (State.TroopCount(troops) <= 0 || !State.HasTroops(p, troops)) return J.Err("March size is bigger than troop(s) capacity");
			State.AddTroops(p.Troops, troops, -1);
			DropShield(p, "rally", null);
			var target = State.Players.FirstOrDefault(o => o.X == x && o.Y == y);
			var rally = new JsonObject
			{
				["owner"] = RallyPlayer(p), ["target"] = new JsonObject { ["item"] = target != null ? RallyPlayer(target) : null,
					["coordinates2D"] = new JsonObject { ["x"] = x, ["y"] = y }, ["coordinates3D"] = new JsonObject { ["x"] = x % 512, ["y"] = y % 1024, ["k"] = target?.K ?? p.K } },
				["minutes"] = minutes, ["troopsCapacity"] = J.I(State.Level(17, p.Level(17))?["totalRallyCapacity"], 2000),
				["members"] = new JsonArray(new JsonObject { ["player"] = RallyPlayer(p), ["troops"] = troops.DeepClone() }),
			};
			var job = Schedule(Scaled(minutes * 60), _ => LaunchRally(p));
			rally["startAt"] = J.Date(DateTime.UtcNow.AddSeconds(Scaled(minutes * 60)));
			m_Rallies[p.Id] = rally;
			m_RallyJobs[p.Id] = job;
			PushRally(p, rally);
			Refresh(p, "troops");
			return J.Ok();
		});

		On("city.cityHandler.cancelRally", (s, b) =>
		{
			var p = Me(s);
			if (!m_Rallies.Remove(p.Id, out var rally)) return J.Err("no rally");
			m_RallyJobs[p.Id].Cancel();
			foreach (var member in ((JsonArray)rally["members"]).OfType<JsonObject>())
			{
				var owner = State.Find(J.I(member["player"]?["id"]));
				if (owner == null) continue;
				State.AddTroops(owner.Troops, member["troops"]);
				Refresh(owner, "troops");
			}
			foreach (var m in RallyAudience(p, rally)) Push(m, "onRefreshRally", new JsonObject { ["cancelled"] = true, ["owner"] = RallyPlayer(p) });
			return J.Ok();
		});

		On("city.bookmarkHandler.save", (s, b) =>
		{
			var p = Me(s);
			int slot = J.I(b["slot"]);
			bool edit = slot != 0;
			if (!edit)
			{
				slot = Enumerable.Range(1, p.BookmarkCapacity).FirstOrDefault(i => p.Bookmarks.All(x => J.I(x["slot"]) != i));
				if (slot == 0) return J.Err("no free bookmark slot");
			}
			p.Bookmarks.RemoveAll(x => J.I(x["slot"]) == slot);
			p.Bookmarks.Add(new JsonObject { ["slot"] = slot, ["avatar"] = J.I(b["avatar"]), ["name"] = J.S(b["name"]) ?? "", ["coordinate"] = J.L(b["coordinate"]) });
			return edit ? J.Ok() : J.Ok(new JsonObject { ["slot"] = slot });     // a new bookmark learns its slot; an edit keeps its own
		});
		On("city.bookmarkHandler.delete", (s, b) => Me(s).Bookmarks.RemoveAll(x => J.I(x["slot"]) == J.I(b["slot"])) > 0 ? J.Ok() : J.Err("no such bookmark"));

		On("city.wonderHandler.getTitles", (s, b) =>
		{
			int k = J.I(b["kingdomId"], Me(s).K);
			var list = new JsonArray();
			foreach (var t in Titles.GetValueOrDefault(k) ?? new Dictionary<int, int>())
			{
				var holder = State.Find(t.Value);
				list.Add(new JsonObject { ["titleId"] = t.Key, ["userId"] = t.Value, ["userName"] = holder?.Name ?? "", ["allianceAcronym"] = State.Alliance(holder?.AllianceId ?? 0)?.Acronym ?? "" });
			}
			return J.Ok(new JsonObject { ["titles"] = list });
		});
		On("city.wonderHandler.assignTitle", (s, b) =>
		{
			var p = Me(s);
			int k = J.I(b["kingdomId"], p.K), titleId = J.I(b["titleId"]);
			var holder = State.Find(J.I(b["userId"]));
			if (!Kings.TryGetValue(k, out var king) || king != p) return J.Err("only the king can assign titles");
			if (holder == null || Tables.Config["kingdomTitles"]?[titleId.ToString()] == null) return J.Err("unknown player or title");
			if (!Titles.TryGetValue(k, out var titles)) Titles[k] = titles = new();
			var before = State.Find(titles.GetValueOrDefault(titleId));
			foreach (var t in titles.Where(t => t.Value == holder.Id).ToList()) titles.Remove(t.Key);
			titles[titleId] = holder.Id;
			Refresh(holder, "user");
			if (before != null && before != holder) Refresh(before, "user");     // the castles that gain or lose the title show it on the map
			foreach (var o in State.Players.Where(o => o.K == k))
				Push(o, "onRefreshTitle", new JsonObject { ["id"] = titleId, ["ownerName"] = holder.Name, ["ownerAllianceAcronym"] = State.Alliance(holder.AllianceId)?.Acronym ?? "" });
			return J.Ok();
		});
	}

	readonly Dictionary<int, Job> m_RallyJobs = new();

	IEnumerable<Player> MembersOf(int allianceId) => State.Alliance(allianceId)?.Members.Select(State.Find).Where(m => m != null) ?? Enumerable.Empty<Player>();

	JsonObject RallyPlayer(Player p) => new()
	{
		["id"] = p.Id, ["name"] = p.Name, ["allianceName"] = State.Alliance(p.AllianceId)?.Name ?? "", ["allianceAcronym"] = State.Alliance(p.AllianceId)?.Acronym ?? "",
		["allianceId"] = p.AllianceId, ["allianceRank"] = p.AllianceRank, ["avatarId"] = p.AvatarId, ["x"] = p.X, ["y"] = p.Y,
	};

	/// The rally as its side sees it: the attackers its members and their troops; the defenders the troops stationed
	/// with the target, who sent them, and the room left in its embassy (or the wonder).
	JsonObject RallyNode(JsonObject rally, bool offensive)
	{
		var node = (JsonObject)rally.DeepClone();
		if (!offensive)
		{
			int x = J.I(rally["target"]?["coordinates2D"]?["x"]), y = J.I(rally["target"]?["coordinates2D"]?["y"]);
			var target = State.Players.FirstOrDefault(o => o.X == x && o.Y == y);
			node["members"] = J.Arr(State.Players.SelectMany(o => o.Marches).Where(m => m.Type == 11 && m.Phase == "stationed" && m.ToX == x && m.ToY == y)
				.Select(m => (JsonNode)new JsonObject { ["player"] = RallyPlayer(m.Owner), ["troops"] = m.Troops.DeepClone() }));
			node["troopsCapacity"] = target != null ? J.L(State.Level(16, target.Level(16))?["totalReinforceCapacity"]) : WonderCapacity(x, y);
		}
		node["troopsRallied"] = ((JsonArray)node["members"]).Sum(m => State.TroopCount(m["troops"]));
		return node;
	}

	static bool Attacks(Player p, Player owner) => p == owner || p.AllianceId != 0 && p.AllianceId == owner.AllianceId;

	/// The rally's defender: the target's castle, or the king holding the wonder it marches on.
	Player Defender(JsonObject rally) =>
		State.Find(J.I(rally["target"]?["item"]?["id"])) ?? Kings.GetValueOrDefault(J.I(rally["target"]?["coordinates3D"]?["k"]));

	/// Who follows a rally: the owner's alliance (offensive) and the defender's (defensive), or the defender alone.
	bool Follows(Player p, Player owner, JsonObject rally)
	{
		var defender = Defender(rally);
		return Attacks(p, owner) || p == defender || defender != null && p.AllianceId != 0 && p.AllianceId == defender.AllianceId;
	}

	IEnumerable<Player> RallyAudience(Player owner, JsonObject rally) => State.Players.Where(p => Follows(p, owner, rally)).ToList();

	void PushRally(Player owner, JsonObject rally)
	{
		foreach (var m in RallyAudience(owner, rally)) Push(m, "onRefreshRally", RallyNode(rally, Attacks(m, owner)));
	}

	/// The defenders of a castle or wonder see who reinforces it, and with how many, in the rallies against it.
	void PushDefense(March stationed, int x, int y, bool removed)
	{
		foreach (var r in m_Rallies.Where(r => J.I(r.Value["target"]?["coordinates2D"]?["x"]) == x && J.I(r.Value["target"]?["coordinates2D"]?["y"]) == y).ToList())
		{
			var owner = State.Find(r.Key);
			var member = new JsonObject { ["rallyId"] = owner.Id, ["member"] = new JsonObject { ["player"] = RallyPlayer(stationed.Owner), ["troops"] = stationed.Troops.DeepClone() } };
			if (removed) member["isRemoved"] = true;
			foreach (var a in RallyAudience(owner, r.Value).Where(a => !Attacks(a, owner))) Push(a, "onRefreshRallyMember", member);
			PushRally(owner, r.Value);
		}
	}

	/// A player's rallies at start: the ones of the alliance, and the ones against it.
	JsonArray RalliesFor(Player p, bool offensive) =>
		J.Arr(m_Rallies.Where(r => State.Find(r.Key) is { } owner && Follows(p, owner, r.Value) && Attacks(p, owner) == offensive)
			.Select(r => (JsonNode)RallyNode(r.Value, offensive)));

	/// When its time is up the rally marches out: its followers drop it (the owner's march list shows the rally march).
	void LaunchRally(Player owner)
	{
		if (!m_Rallies.Remove(owner.Id, out var rally)) return;
		foreach (var a in RallyAudience(owner, rally)) Push(a, "onRefreshRally", new JsonObject { ["cancelled"] = false, ["owner"] = RallyPlayer(owner) });
		var all = new SortedDictionary<(int, int), long>();
		foreach (var member in ((JsonArray)rally["members"]).OfType<JsonObject>()) State.AddTroops(all, member["troops"]);
		var m = NewMarch(owner, 14, J.I(rally["target"]?["coordinates2D"]?["x"]), J.I(rally["target"]?["coordinates2D"]?["y"]), State.TroopsNode(all), null);
		m.Info = rally;
	}

	// ---------------- marches ----------------

	JsonObject StartMarch(Player p, int type, int x, int y, JsonNode troops, JsonNode resources, bool useHero)
	{
		troops ??= new JsonObject();
		if (!new[] { 1, 3, 4, 7, 9, 11, 13 }.Contains(type)) return J.Err("unknown march type");
		int slots = J.I(State.Level(1, p.Castle?.Level ?? 1)?["activeMarchesCapacity"], 1) + p.Research(11) + p.Research(35);
		if (p.Marches.Count(m => m.Phase != "stationed") >= slots) return J.Err("Cannot modify active marches amount");
		long count = State.TroopCount(troops);
		if (type != 4 && type != 7 && count <= 0) return J.Err("no troops");
		if (count > J.L(State.Level(1, p.Castle?.Level ?? 1)?["marchCapacity"], 500) || !State.HasTroops(p, troops))
			return J.Err("March size is bigger than troop(s) capacity");
		var target = State.Players.FirstOrDefault(o => o.X == x && o.Y == y);
		var tile = State.Tiles.FirstOrDefault(t => J.I(t["x"]) == x && J.I(t["y"]) == y);
		bool wonder = IsWonder(x, y);
		switch (type)
		{
			case 3 when tile == null || J.S(tile["kind"]) != "resource": return J.Err("no resource field there");
			case 3 when State.Players.SelectMany(o => o.Marches).Any(m => m.Type == 3 && m.ToX == x && m.ToY == y): return J.Err("ER_DUP_ENTRY: field already occupied");
			case 9 when tile == null || J.S(tile["kind"]) != "monster": return J.Err("no monster there");
			case 9 when p.Stamina < 2000: return J.Err("not enough stamina");
			case 11 when wonder && (p.AllianceId == 0 || WonderKing(x, y)?.AllianceId != p.AllianceId): return J.Err("the wonder is not the alliance's");
			case 7 or 11 or 13 when !(type == 11 && wonder) && (target == null || target == p || target.AllianceId != p.AllianceId || p.AllianceId == 0): return J.Err("target is not an ally");
			case 4 when target == null && tile == null && !wonder: return J.Err("nothing to scout");
			case 13 when !m_Rallies.ContainsKey(target.Id): return J.Err("no rally there");
			case 11 when ReinforcementsAt(x, y) + count > (wonder ? WonderCapacity(x, y) : J.L(State.Level(16, target.Level(16))?["totalReinforceCapacity"])): return J.Err("March size is bigger than troop capacity: the embassy is full");
		}
		if ((type == 1 || type == 4) && target != null && ActiveBoosts(target).ContainsKey("peaceShield")) return J.Err("target is protected by a peace shield");
		if (type is 1 or 4 or 11 or 13) DropShield(p, type switch { 1 => "attack", 4 => "scout", 11 => "reinforcements", _ => "joinRally" }, type is 1 or 4 ? target?.Name : null);
		// a scout costs what the watchtower of the target (or of the field's gatherer) asks (the client's price without one: 1,000 silver)
		if (type == 4 && !State.Pay(p, new JsonObject { ["5"] = J.L(State.Level(13, (target ?? GatheringAt(x, y)?.Owner)?.Level(13) ?? 0)?["totalScout"], 1000) })) return Short("silver");
		if (type == 7 && (J.Pairs(resources).Sum(r => J.D(r.Value)) <= 0 || !State.Pay(p, resources))) return Short("resources");
		if (type == 9) { p.Stamina -= 2000; Refresh(p, "stamina"); }
		State.AddTroops(p.Troops, troops, -1);
		var march = NewMarch(p, type, x, y, troops, resources);
		if (useHero && p.Marches.All(m => m.Hero == null)) { march.Hero = new JsonObject { ["level"] = p.HeroLevel }; Refresh(p, "hero"); }
		Refresh(p, "troops", "resources");
		return J.Ok(new JsonObject { ["march"] = march.Node(this) });
	}

	/// A castle on the map; a peace shield shows on it, an acronym only when its owner is in an alliance.
	JsonObject CastleNode(Player p)
	{
		var castle = State.CastleTile(p);
		if (p.AllianceId == 0) castle.Remove("allianceAcronym");
		if (ActiveBoosts(p).ContainsKey("peaceShield")) castle["castleState"] = "shield";
		castle["titles"] = new JsonObject(Titles.Where(k => k.Value.ContainsValue(p.Id)).Select(k => KeyValuePair.Create(k.Key.ToString(), (JsonNode)k.Value.First(t => t.Value == p.Id).Key)));
		return castle;
	}

	JsonObject Wonder(int x, int y) => Tables.List("wonders").OfType<JsonObject>().FirstOrDefault(w => J.I(w["x"]) == x && J.I(w["y"]) == y);

	bool IsWonder(int x, int y) => Wonder(x, y) != null;

	Player WonderKing(int x, int y) => Kings.GetValueOrDefault(J.I(Wonder(x, y)?["k"]));

	long WonderCapacity(int x, int y) => J.L(Wonder(x, y)?["reinforceCapacity"]);

	March GatheringAt(int x, int y) => State.Players.SelectMany(o => o.Marches).FirstOrDefault(g => g.Phase == "gathering" && g.ToX == x && g.ToY == y);

	long ReinforcementsAt(int x, int y) =>
		State.Players.SelectMany(o => o.Marches).Where(m => m.Type == 11 && m.ToX == x && m.ToY == y).Sum(m => State.TroopCount(m.Troops));

	March NewMarch(Player p, int type, int x, int y, JsonNode troops, JsonNode resources)
	{
		var m = new March { Id = State.NextMarchId(), Owner = p, Type = type, X = p.X, Y = p.Y, ToX = x, ToY = y, Troops = (JsonObject)troops.DeepClone(), Resources = resources?.DeepClone() as JsonObject ?? new JsonObject() };
		m.Job = Schedule(Scaled(TravelSeconds(m)), _ => Arrive(m));
		p.Marches.Add(m);
		PushMarch(m);
		return m;
	}

	double TravelSeconds(March m) => Math.Max(1, Math.Sqrt(Math.Pow(m.ToX - m.X, 2) + Math.Pow(m.ToY - m.Y, 2)) * J.D(Tables.Section("economy")["marchSecondsPerTile"], 2));

	/// Tells the owner (march list), the player it attacks or scouts (watchtower) and everyone watching a zone on its way
	/// (the client keeps drawing a march whose line crosses the zones it watches).
	void PushMarch(March m)
	{
		var node = m.Node(this);
		Push(m.Owner, "onRefreshMarch", node);
		if ((m.Type == 1 || m.Type == 4) && State.Players.FirstOrDefault(o => o != m.Owner && o.X == m.ToX && o.Y == m.ToY) is { } target)
			Push(target, "onRefreshIncomingMarch", IncomingNode(m));
		int n = Math.Max(1, Math.Max(Math.Abs(m.ToX - m.X), Math.Abs(m.ToY - m.Y)));
		var cells = Enumerable.Range(0, n + 1).Select(i => CellOf(m.X + (m.ToX - m.X) * i / n, m.Y + (m.ToY - m.Y) * i / n)).ToHashSet();
		PushAll(s => s.Zones.Overlaps(cells), "onMap", new JsonObject { ["refreshMarch"] = node });
	}

	/// What the player's user carries (name, alliance, place, titles, watchtower) shows on the map: the castle and the
	/// fields its troops gather at, to everyone watching their cells.
	void PushMap(Player p)
	{
		PushTile(p.X, p.Y, new JsonObject { ["castle"] = CastleNode(p) });
		foreach (var g in p.Marches.Where(g => g.Phase == "gathering")) PushTile(g.ToX, g.ToY, new JsonObject { ["gathering"] = GatheringNode(g) });
	}

	void PushTile(int x, int y, JsonObject content)
	{
		int cell = CellOf(x, y);
		PushAll(s => s.Zones.Contains(cell), "onRefreshTile", content);
	}

	void Arrive(March m)
	{
		var p = m.Owner;
		var target = State.Players.FirstOrDefault(o => o != p && o.X == m.ToX && o.Y == m.ToY);
		var tile = State.Tiles.FirstOrDefault(t => J.I(t["x"]) == m.ToX && J.I(t["y"]) == m.ToY);
		switch (m.Type)
		{
			case 1 or 14:
				if (target != null) Battle(m, target);
				else if (GatheringAt(m.ToX, m.ToY) is { } g && Battle(m, g.Owner, g)) StopGathering(g);     // the beaten gatherers go home
				else if (IsWonder(m.ToX, m.ToY)) TakeWonder(m);
				break;
			case 3 when tile != null:
				long load = J.Pairs(m.Troops).Sum(tier => J.Pairs(tier.Value).Sum(t => J.L(t.Value) * J.L(Tables.Troop(int.Parse(tier.Key), int.Parse(t.Key))?["load"])));
				m.Gathered = Math.Min(load, J.L(tile["quantity"]));
				m.Phase = "gathering";
				m.Job = Schedule(Scaled(m.Gathered / J.D(Tables.Section("economy")["gatherPerSecond"], 5)), _ => EndGathering(m, m.Gathered));
				Push(p, "onRefreshMarch", new JsonObject { ["id"] = m.Id, ["time_left"] = 0 });
				Push(p, "onStartGathering", GatheringNode(m));
				PushTile(m.ToX, m.ToY, new JsonObject { ["gathering"] = GatheringNode(m) });
				return;
			case 4:
				Scout(m, target, GatheringAt(m.ToX, m.ToY));
				break;
			case 7 when target != null:
				double tax = J.D(State.Level(14, Math.Max(1, p.Level(14)))?["totalTax"]) / 100;
				State.Give(target, m.Resources, 1 - tax);
				var trade = new JsonObject { ["sender"] = Who(p), ["receiver"] = Who(target), ["resources"] = m.Resources.DeepClone() };
				Report(p, "trade", trade);
				Report(target, "trade", trade);
				Refresh(target, "resources");
				m.Resources = new JsonObject();
				break;
			case 9 when tile != null:
				FightMonster(m, tile);
				break;
			case 11 when target != null || IsWonder(m.ToX, m.ToY):
				Push(p, "onRefreshMarch", new JsonObject { ["id"] = m.Id, ["time_left"] = 0 });
				// One entry a player and target: troops joining the ones already stationed there are added to them.
				var stationed = p.Marches.FirstOrDefault(x => x != m && x.Type == 11 && x.Phase == "stationed" && x.ToX == m.ToX && x.ToY == m.ToY);
				if (stationed != null)
				{
					var all = new SortedDictionary<(int, int), long>();
					State.AddTroops(all, stationed.Troops);
					State.AddTroops(all, m.Troops);
					stationed.Troops = State.TroopsNode(all);
					p.Marches.Remove(m);
					Push(p, "onRefreshReinforcementsSent", ReinforcementNode(stationed));
				}
				else
				{
					m.Phase = "stationed";
					Push(p, "onReinforcementsSent", ReinforcementNode(m));
				}
				if (target != null) Push(target, "onReinforcementsReceived", EmbassyNode(target));
				PushDefense(stationed ?? m, m.ToX, m.ToY, false);
				return;
			case 13 when target != null && m_Rallies.TryGetValue(target.Id, out var rally):
				var member = new JsonObject { ["player"] = RallyPlayer(p), ["troops"] = m.Troops.DeepClone(), ["march"] = new JsonObject { ["id"] = m.Id } };
				((JsonArray)rally["members"]).Add(member);
				p.Marches.Remove(m);
				Push(p, "onRefreshMarch", new JsonObject { ["id"] = m.Id, ["time_left"] = 0 });
				foreach (var a in RallyAudience(target, rally).Where(a => Attacks(a, target))) Push(a, "onRefreshRallyMember", new JsonObject { ["rallyId"] = target.Id, ["member"] = member.DeepClone() });
				PushRally(target, rally);
				return;
		}
		GoHome(m);
	}

	/// Turns the march around; on arrival the troops, loot and resources come home.
	void GoHome(March m)
	{
		m.Phase = "returning";
		m.Type = m.Type switch { 1 => 6, 4 => 5, 7 => 8, 9 => 10, 11 => 12, _ => 2 };
		(m.X, m.Y, m.ToX, m.ToY) = (m.ToX, m.ToY, m.Owner.X, m.Owner.Y);
		m.Job = Schedule(Scaled(TravelSeconds(m)), _ =>
		{
			var p = m.Owner;
			p.Marches.Remove(m);
			if (m.Info?["members"] is JsonArray members)
			{
				// a rally: every member gets back its share of the survivors
				double kept = (double)State.TroopCount(m.Troops) / Math.Max(1, members.Sum(x => State.TroopCount(x["troops"])));
				foreach (var member in members.OfType<JsonObject>())
				{
					var owner = State.Find(J.I(member["player"]?["id"]));
					var back = new SortedDictionary<(int, int), long>();
					State.AddTroops(back, member["troops"]);
					State.AddTroops(back, Losses(member["troops"], 1 - kept), -1);
					State.AddTroops(owner.Troops, State.TroopsNode(back));
					if (owner != p) Refresh(owner, "troops", "power");
				}
			}
			else State.AddTroops(p.Troops, m.Troops);
			State.Give(p, m.Resources);
			State.AddTroops(p.Injured, m.Injured);
			PushMarch(m);
			Refresh(p, "troops", "injured", "resources", "power");
			if (m.Hero != null) Refresh(p, "hero");
		});
		PushMarch(m);
	}

	/// Recall (item or reinforcement recall): the march returns from where it is now.
	void Recall(March m)
	{
		m.Job.Cancel();
		if (m.Phase == "gathering") { EndGathering(m, 0); return; }
		if (m.Type == 11 && m.Phase == "stationed")
		{
			var target = State.Players.FirstOrDefault(o => o.X == m.ToX && o.Y == m.ToY);
			(int x, int y) = (m.ToX, m.ToY);
			GoHome(m);
			if (target != null) Push(target, "onReinforcementsReleased", EmbassyNode(target));
			PushDefense(m, x, y, true);
			return;
		}
		double done = (DateTime.UtcNow - m.Job.Start).TotalSeconds / Math.Max(0.001, (m.Job.End - m.Job.Start).TotalSeconds);
		if (State.Players.FirstOrDefault(o => o != m.Owner && o.X == m.ToX && o.Y == m.ToY) is { } watcher && (m.Type == 1 || m.Type == 4))
			Push(watcher, "onFinishIncomingMarch", IncomingNode(m));
		m.ToX = m.X + (int)((m.ToX - m.X) * done);
		m.ToY = m.Y + (int)((m.ToY - m.Y) * done);
		GoHome(m);
	}

	/// The gatherers come home with what they have gathered so far.
	void StopGathering(March m)
	{
		double done = Math.Clamp((DateTime.UtcNow - m.Job.Start).TotalSeconds / Math.Max(0.001, (m.Job.End - m.Job.Start).TotalSeconds), 0, 1);
		m.Job.Cancel();
		EndGathering(m, (long)(m.Gathered * done));
	}

	void EndGathering(March m, long amount)
	{
		var tile = State.Tiles.FirstOrDefault(t => J.I(t["x"]) == m.ToX && J.I(t["y"]) == m.ToY);
		int res = J.I(tile?["type"]);
		m.Resources = new JsonObject { [res.ToString()] = amount };
		if (tile != null) tile["quantity"] = Math.Max(0, J.L(tile["quantity"]) - amount);
		m.Owner.ResourcesGathered += amount;
		Push(m.Owner, "onFinishGathering", new JsonObject { ["gatheringId"] = m.Id });
		Report(m.Owner, "gather", new JsonObject
		{
			["fromTile"] = new JsonObject { ["resourceType"] = res, ["resourceLevel"] = J.I(tile?["level"]), ["location"] = At(m.ToX % 512, m.ToY % 1024, m.Owner.K) },
			["resources"] = m.Resources.DeepClone(), ["items"] = new JsonArray(),
		});
		if (tile != null) PushTile(m.ToX, m.ToY, new JsonObject { ["resource"] = tile.DeepClone() });
		GoHome(m);
	}

	double Strength(JsonNode troops, string stat) =>
		J.Pairs(troops).Sum(tier => J.Pairs(tier.Value).Sum(t => J.L(t.Value) * J.D(Tables.Troop(int.Parse(tier.Key), int.Parse(t.Key))?[stat])));

	/// Takes `ratio` of every troop group; returns the lost troops.
	static JsonObject Losses(JsonNode troops, double ratio)
	{
		var lost = new JsonObject();
		foreach (var tier in J.Pairs(troops))
			foreach (var t in J.Pairs(tier.Value))
			{
				long n = (long)Math.Ceiling(J.L(t.Value) * ratio);
				if (n <= 0) continue;
				var row = lost[tier.Key] as JsonObject ?? new JsonObject();
				lost[tier.Key] = row;
				row[t.Key] = n;
			}
		return lost;
	}

	static JsonObject Half(JsonObject troops) =>
		new(J.Pairs(troops).Select(tier => KeyValuePair.Create(tier.Key, (JsonNode)new JsonObject(J.Pairs(tier.Value).Select(t => KeyValuePair.Create(t.Key, (JsonNode)(J.L(t.Value) / 2)))))));

	JsonObject Who(Player p)
	{
		var o = new JsonObject { ["id"] = p.Id, ["name"] = p.Name, ["location"] = At(p.X, p.Y, p.K), ["avatarId"] = p.AvatarId, ["heroLevel"] = p.HeroLevel };
		if (State.Alliance(p.AllianceId) is { } a) o["allianceAcronym"] = a.Acronym;
		return o;
	}

	/// A castle's battle, or (g) one with the troops gathering on a field, who have no walls and no stores to lose; true when the attacker wins.
	bool Battle(March m, Player d, March g = null)
	{
		var a = m.Owner;
		var troops = g == null ? d.Troops : Sum(g.Troops, new JsonObject());
		var defending = State.TroopsNode(troops);
		bool attackerWins = Strength(m.Troops, "attack") > Strength(defending, "defense") + (g == null ? d.Level(2) * 100 : 0);
		var aLost = Losses(m.Troops, attackerWins ? 0.1 : 0.3);
		var dLost = Losses(defending, attackerWins ? 0.3 : 0.1);
		var aLeft = new SortedDictionary<(int, int), long>();
		State.AddTroops(aLeft, m.Troops);
		State.AddTroops(aLeft, aLost, -1);
		m.Troops = State.TroopsNode(aLeft);
		m.Injured = Half(aLost);
		State.AddTroops(troops, dLost, -1);
		if (g == null) State.AddTroops(d.Injured, Half(dLost));
		else (g.Troops, g.Injured) = (State.TroopsNode(troops), Half(dLost));
		var loot = new JsonObject();
		if (attackerWins && g == null)
		{
			State.Settle(d);
			double load = Strength(m.Troops, "load");
			for (int r = 1; r <= 5 && load > 0; r++)
			{
				double take = Math.Min(load / 5, d.Res[r] * 0.2);
				d.Res[r] -= take;
				loot[r.ToString()] = Math.Floor(take);
				m.Resources[r.ToString()] = J.D(m.Resources[r.ToString()]) + Math.Floor(take);
			}
		}
		a.TroopsKilled += State.TroopCount(dLost) - State.TroopCount(Half(dLost));
		d.TroopsKilled += State.TroopCount(aLost) - State.TroopCount(Half(aLost));
		var att = Who(a); att["troopsLost"] = aLost; att["troopsLostAmount"] = State.TroopCount(aLost); att["initialTroopsAmount"] = State.TroopCount(aLost) + State.TroopCount(m.Troops);
		att["powerLost"] = (long)Strength(aLost, "power"); att["resourcesGained"] = loot.DeepClone(); att["members"] = Members(m, aLost);
		var def = Who(d); def["troopsLost"] = dLost; def["troopsLostAmount"] = State.TroopCount(dLost); def["initialTroopsAmount"] = State.TroopCount(defending);
		def["troopsInjuredAmount"] = State.TroopCount(Half(dLost)); def["troopsKilledAmount"] = State.TroopCount(dLost) - State.TroopCount(Half(dLost));
		def["powerLost"] = (long)Strength(dLost, "power"); def["resourcesLost"] = loot.DeepClone(); def["members"] = new JsonArray(Member(d, defending, dLost));
		var details = new JsonObject { ["attacker"] = att, ["defender"] = def, ["battleAt"] = At(m.ToX, m.ToY, d.K), ["winner"] = attackerWins ? "attacker" : "defender", ["targetType"] = g == null ? "Player" : "Gathering" };
		string kind = m.Type == 14 ? "rally" : "attack";
		foreach (var p in new[] { a, d }.Concat((m.Info?["members"] as JsonArray ?? new JsonArray()).Select(x => State.Find(J.I(x["player"]?["id"])))).Distinct())     // a rally's members too
		{
			Report(p, kind, details);
			Push(p, "onFinishAttack", new JsonObject { ["winner"] = details["winner"]!.DeepClone(), ["attacker"] = att.DeepClone(), ["defender"] = def.DeepClone() });
			Refresh(p, "counters", "power");
		}
		Push(d, "onFinishIncomingMarch", IncomingNode(m));
		Refresh(d, "troops", "injured", "resources");
		EventPoints(a, d);
		return attackerWins;
	}

	/// One side's member of a battle report: who fought with which troops, and what was lost and survived.
	JsonObject Member(Player p, JsonNode troops, JsonNode lost)
	{
		var left = new SortedDictionary<(int, int), long>();
		State.AddTroops(left, troops);
		State.AddTroops(left, lost, -1);
		return new JsonObject { ["id"] = p.Id, ["name"] = p.Name, ["troops"] = troops.DeepClone(), ["troopsKilled"] = lost.DeepClone(), ["troopsSurvived"] = State.TroopsNode(left) };
	}

	/// The attacking side: a rally's members with their share of the losses, else the march's owner.
	JsonArray Members(March m, JsonObject lost)
	{
		if (m.Info?["members"] is not JsonArray members) return new JsonArray(Member(m.Owner, State.TroopsNode(Sum(m.Troops, lost)), lost));
		double ratio = (double)State.TroopCount(lost) / Math.Max(1, members.Sum(x => State.TroopCount(x["troops"])));
		return J.Arr(members.OfType<JsonObject>().Select(x => (JsonNode)Member(State.Find(J.I(x["player"]?["id"])), x["troops"], Losses(x["troops"], ratio))));
	}

	SortedDictionary<(int, int), long> Sum(JsonNode a, JsonNode b)
	{
		var all = new SortedDictionary<(int, int), long>();
		State.AddTroops(all, a);
		State.AddTroops(all, b);
		return all;
	}

	void TakeWonder(March m)
	{
		var p = m.Owner;
		Kings[p.K] = p;
		if (!Titles.TryGetValue(p.K, out var titles)) Titles[p.K] = titles = new();
		var before = State.Find(titles.GetValueOrDefault(1));
		foreach (var t in titles.Where(t => t.Value == p.Id).ToList()) titles.Remove(t.Key);     // one title a player, as assignTitle gives them
		titles[1] = p.Id;                                                            // title 1 is the king's
		if (before != null && before != p) Refresh(before, "user");                  // the old king is king no more
		double protection = Scaled(J.D(Tables.Section("economy")["wonderProtectionSeconds"], 86400));
		m_WonderProtected[p.K] = DateTime.UtcNow.AddSeconds(protection);
		int x = m.ToX, y = m.ToY;
		Schedule(protection, _ =>     // the protection ends: the wonder is contested again, on the map and in the kingdom's notices
		{
			if (Wonder(x, y) is { } w) PushTile(x, y, new JsonObject { ["wonder"] = WonderNode(w) });
			foreach (var o in State.Players.Where(o => o.K == p.K)) Push(o, "onWonderEnteredContestedMode", new JsonObject());
		});
		Refresh(p, "user");
		if (Wonder(m.ToX, m.ToY) is { } w) PushTile(m.ToX, m.ToY, new JsonObject { ["wonder"] = WonderNode(w) });
		var att = Who(p); att["members"] = Members(m, new JsonObject());
		Report(p, "attack", new JsonObject { ["attacker"] = att, ["defender"] = new JsonObject { ["id"] = 0, ["name"] = "", ["location"] = At(m.ToX, m.ToY, p.K) }, ["battleAt"] = At(m.ToX, m.ToY, p.K), ["winner"] = "attacker", ["targetType"] = "Wonder" });
		foreach (var o in State.Players.Where(o => o.K == p.K))
			Push(o, "onWonderEnteredProtectedMode", new JsonObject { ["kingName"] = p.Name, ["kingAllianceAcronym"] = State.Alliance(p.AllianceId)?.Acronym ?? "" });
	}

	/// A castle's scout finds its stores, troops and buildings; a field's (g), the troops gathering there.
	void Scout(March m, Player target, March g)
	{
		var p = m.Owner;
		target ??= g?.Owner;
		var scouted = target == null ? new JsonObject { ["id"] = 0, ["name"] = "" } : Who(target);
		if (g != null) scouted["troops"] = g.Troops.DeepClone();
		else if (target != null)
		{
			State.Settle(target);
			scouted["resources"] = new JsonObject(Enumerable.Range(1, 5).Select(r => KeyValuePair.Create(r.ToString(), (JsonNode)Math.Floor(target.Res[r]))));
			scouted["troops"] = State.TroopsNode(target.Troops);
			scouted["troopsInjured"] = State.TroopsNode(target.Injured);
			scouted["buildings"] = J.Arr(target.Buildings.Where(x => x != null).Select(x => (JsonNode)new JsonObject { ["type"] = x.Type, ["level"] = x.Level }));
		}
		var details = new JsonObject { ["scouter"] = Who(p), ["scouted"] = scouted, ["location"] = At(m.ToX, m.ToY, p.K), ["isAntiscout"] = false, ["targetType"] = g != null ? "Gathering" : target != null ? "castle" : "tile" };
		Report(p, "scout", details);
		if (target == null) return;
		Report(target, "scout", details);
		Push(target, "onFinishIncomingMarch", IncomingNode(m));
	}

	void FightMonster(March m, JsonObject tile)
	{
		var p = m.Owner;
		int level = J.I(tile["level"], 1);
		bool won = Strength(m.Troops, "attack") >= level * J.D(Tables.Section("economy")["monsterStrength"], 1500);
		var lost = Losses(m.Troops, won ? 0.05 : 0.3);
		var left = new SortedDictionary<(int, int), long>();
		State.AddTroops(left, m.Troops);
		State.AddTroops(left, lost, -1);
		long sent = State.TroopCount(m.Troops);
		m.Troops = State.TroopsNode(left);
		m.Injured = Half(lost);
		var items = new JsonArray();
		int xp = won ? level * 50 : level * 10;
		if (won)
		{
			foreach (var id in (Tables.Config["monsters"]?[level.ToString()]?["rewards"] as JsonArray ?? new JsonArray()).Select(x => J.S(x)))
			{
				p.Items[id] = p.Item(id) + 1;
				items.Add(new JsonObject { ["id"] = id, ["amount"] = 1 });
			}
			p.MonstersKilled++;
			State.Tiles.Remove(tile);
			PushTile(m.ToX, m.ToY, new JsonObject { ["emptyTile"] = new JsonObject { ["x"] = m.ToX, ["y"] = m.ToY } });
			Push(p, "onRefreshKilledMonster", new JsonObject { ["level"] = level });
			Refresh(p, "items", "counters");
			EventPoints(p);
			GiveAllianceGift(p, Math.Min(4, level));
		}
		AddXp(p, xp);
		Report(p, "monsterAttack", new JsonObject
		{
			["level"] = level, ["won"] = won, ["firstKill"] = won && p.MonstersKilled == 1, ["items"] = items, ["xp"] = xp, ["troopsSent"] = sent,
			["troopsLost"] = State.TroopCount(lost), ["powerLost"] = (long)Strength(lost, "power"), ["location"] = At(m.ToX % 512, m.ToY % 1024, p.K),
		});
	}

	/// A march out of a shielded castle (attack, scout, reinforcement, rally) ends its peace shield, as the client
	/// drops it; the player has the report, with the shield's length and the player attacked or scouted.
	void DropShield(Player p, string reason, string defender)
	{
		if (ActiveBoosts(p)["peaceShield"] is not JsonObject shield) return;
		p.Boosts.Remove("peaceShield");
		var details = new JsonObject { ["shieldDuration"] = J.D(shield["seconds"]), ["reason"] = reason };
		if (defender != null) details["defenderName"] = defender;
		Report(p, "shieldDeactivated", details);
	}

	/// Stores a report for the player and tells them.
	void Report(Player p, string type, JsonObject details)
	{
		var r = new JsonObject { ["id"] = State.NextMessageId(), ["type"] = type, ["read"] = false, ["timestamp"] = J.Date(DateTime.UtcNow), ["details"] = details.DeepClone() };
		p.Reports.Insert(0, r);
		Push(p, "onNewReport", r);
	}

	JsonObject GatheringNode(March m)
	{
		var tile = State.Tiles.FirstOrDefault(t => J.I(t["x"]) == m.ToX && J.I(t["y"]) == m.ToY);
		return new JsonObject
		{
			["id"] = m.Id, ["x"] = m.ToX, ["y"] = m.ToY, ["k"] = m.Owner.K, ["resource_type"] = J.I(tile?["type"]), ["resourceType"] = J.I(tile?["type"]),
			["resourceLevel"] = J.I(tile?["level"]), ["current_amount"] = 0, ["total_amount"] = m.Gathered, ["amountLeft"] = J.L(tile?["quantity"]),
			["speed"] = J.D(Tables.Section("economy")["gatherPerSecond"], 5), ["gatheringSpeed"] = J.D(Tables.Section("economy")["gatherPerSecond"], 5),
			["troops"] = m.Troops.DeepClone(), ["hero"] = m.Hero?.DeepClone(), ["userId"] = m.Owner.Id, ["userName"] = m.Owner.Name,
			["userAllianceId"] = m.Owner.AllianceId, ["userAllianceAcronym"] = State.Alliance(m.Owner.AllianceId)?.Acronym ?? "",
			["time_left"] = m.Job?.TimeLeft ?? 0, ["real_time"] = m.Job?.RealTime ?? 1, ["watchtowerLevel"] = m.Owner.Level(13),
		};
	}

	JsonObject IncomingNode(March m) => new()
	{
		["id"] = m.Id, ["playerMarchId"] = m.Id, ["type"] = m.Type, ["playerName"] = m.Owner.Name, ["allianceAcronym"] = State.Alliance(m.Owner.AllianceId)?.Acronym ?? "",
		["allianceName"] = State.Alliance(m.Owner.AllianceId)?.Name ?? "", ["playerCoordinates"] = At(m.X, m.Y, m.Owner.K), ["targetCoordinates"] = At(m.ToX, m.ToY, m.Owner.K),
		["x"] = m.X, ["y"] = m.Y, ["time_left"] = m.Job?.TimeLeft ?? 0, ["real_time"] = m.Job?.RealTime ?? 1, ["estimatedTroopsNumber"] = State.TroopCount(m.Troops),
		["troops"] = m.Troops.DeepClone(), ["heroLevel"] = m.Hero != null ? m.Owner.HeroLevel : 0, ["researches"] = new JsonObject(), ["target"] = "castle",
	};

	JsonArray IncomingFor(Player p) =>
		J.Arr(State.Players.SelectMany(o => o.Marches).Where(m => (m.Type == 1 || m.Type == 4) && m.Phase == "going" && m.ToX == p.X && m.ToY == p.Y).Select(m => (JsonNode)IncomingNode(m)));

	/// A wonder's entry is keyed by its kingdom (the client turns it negative).
	JsonObject ReinforcementNode(March m, long? troops = null)
	{
		var target = State.Players.FirstOrDefault(o => o.X == m.ToX && o.Y == m.ToY);
		var wonder = Wonder(m.ToX, m.ToY);
		return new JsonObject
		{
			["playerId"] = target?.Id ?? J.I(wonder?["k"]), ["player"] = target?.Name ?? J.S(wonder?["name"]) ?? "", ["allianceAcronym"] = State.Alliance(target?.AllianceId ?? 0)?.Acronym ?? "",
			["k"] = target?.K ?? J.I(wonder?["k"], 1), ["x"] = m.ToX % 512, ["y"] = m.ToY % 1024, ["troopCount"] = troops ?? State.TroopCount(m.Troops),
		};
	}

	JsonObject EmbassyNode(Player p) => EmbassyNode(p.X, p.Y, p.Level(16), J.L(State.Level(16, p.Level(16))?["totalReinforceCapacity"]), p);

	JsonObject EmbassyNode(int x, int y, int level, long capacity, Player owner = null)
	{
		var received = new SortedDictionary<(int, int), long>();
		var sent = new SortedDictionary<(int, int), long>();
		foreach (var m in State.Players.SelectMany(o => o.Marches).Where(m => m.Type == 11 && m.Phase == "stationed"))
		{
			if (m.ToX == x && m.ToY == y) State.AddTroops(received, m.Troops);
			if (m.Owner == owner) State.AddTroops(sent, m.Troops);
		}
		return new JsonObject
		{
			["level"] = level, ["troopCapacity"] = capacity,
			["totalReinforcements"] = new JsonObject { ["received"] = received.Values.Sum(), ["sent"] = sent.Values.Sum() },
			["reinforcements"] = new JsonObject { ["received"] = State.TroopsNode(received), ["sent"] = State.TroopsNode(sent) },
		};
	}

	/// The wonder's tile: protected for a while after it is taken, else contested; its king by name, castle and alliance.
	JsonObject WonderNode(JsonObject w)
	{
		var o = (JsonObject)w.DeepClone();
		int k = J.I(w["k"]);
		bool protectedNow = m_WonderProtected.TryGetValue(k, out var until) && until > DateTime.UtcNow;
		o["status"] = protectedNow ? "protected" : "contested";
		if (protectedNow) o["expireAt"] = J.Date(until);
		if (Kings.TryGetValue(k, out var king))
		{
			o["kingId"] = king.Id; o["name"] = king.Name; o["avatarId"] = king.AvatarId; o["kingX"] = king.X % 512; o["kingY"] = king.Y % 1024; o["kingK"] = king.K;
			o["allianceId"] = king.AllianceId; o["allianceAcronym"] = State.Alliance(king.AllianceId)?.Acronym ?? ""; o["allianceName"] = State.Alliance(king.AllianceId)?.Name ?? "";
		}
		return o;
	}
}
