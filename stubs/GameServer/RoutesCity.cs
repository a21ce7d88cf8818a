// Stand-in for the game's server: the city — buildings, training, healing, research, timers and speed-ups, help, knights, hero.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	static readonly string[] UpgradeRoutes = { "", "onRefreshUpgradeTimer", "onRefreshUpgrade2Timer" };

	public static JsonObject TimerNode(Job j)
	{
		var o = (JsonObject)j.Info.DeepClone();
		o.Remove("helpers");
		o["time_left"] = j.TimeLeft;
		o["real_time"] = j.RealTime;
		return o;
	}

	/// The running timer of a client timer type (QueueTimer.GetStringType) and the push that refreshes it.
	(Job Job, string Route) TimerOf(Player p, string type) => type switch
	{
		"upgrade" => (p.Builders[1], "onRefreshUpgradeTimer"),
		"upgrade2" => (p.Builders[2], "onRefreshUpgrade2Timer"),
		"research" => (p.ResearchJob, "onRefreshResearchTimer"),
		"train" => (p.TrainJob, "onRefreshTrainTimer"),
		"healTroops" => (p.HealJob, "onRefreshHealTroopsTimer"),
		"upgradeEquipment" => (p.EquipJob, "onRefreshEquipmentTimer"),
		"upgradeSupply" => (p.SupplyJob, "onRefreshSupplyTimer"),
		"dailyQuest" => (p.DailyJob, "onRefreshDailyQuestsTimer"),
		"allianceQuest" => (p.AllianceQuestJob, "onRefreshAllianceQuestsTimer"),
		"vipQuest" => (p.VipQuestJob, "onRefreshVipQuestsTimer"),
		_ => (null, null),
	};

	IEnumerable<(Job Job, string Type)> Timers(Player p) =>
		new[] { "upgrade", "upgrade2", "research", "train", "healTroops", "upgradeEquipment", "upgradeSupply" }
			.Select(t => (TimerOf(p, t).Job, t)).Where(x => x.Job != null && !x.Job.Done);

	/// Takes seconds off a timer and tells the owner (the timer ends on the next tick when nothing is left).
	void SpeedUp(Player p, string type, double seconds)
	{
		var (job, route) = TimerOf(p, type);
		if (job == null || job.Done) throw new InvalidOperationException("no running " + type + " timer");
		job.SpeedUp(seconds);
		Push(p, route, TimerNode(job));
	}

	Job NewTimer(Player p, double tableSeconds, JsonObject info, Action<Job> finish)
	{
		var job = Schedule(Scaled(tableSeconds), finish);
		job.Info = info;
		info["helps_requested"] = 0;
		info["helps_received"] = 0;
		return job;
	}

	bool PayGold(Player p, long gold)
	{
		if (gold < 0 || p.Gold < gold) return false;
		p.Gold -= gold;
		return true;
	}

	static JsonObject Short(string what) => J.Err("Not enough " + what);

	void RegisterCityRoutes()
	{
		On("city.cityHandler.startUpgrade", (s, b) =>
		{
			var p = Me(s);
			int tile = J.I(b["tile_id"]), type = J.I(b["type_id"]), slot = J.I(b["slot"], 1);
			if (slot < 1 || slot > 2 || p.Builders[slot] != null) return J.Err("builder busy");
			var (level, error) = CheckBuild(p, tile, type);
			if (error != null) return error;
			var lvl = State.Level(type, level);
			if (!State.Pay(p, lvl["resources"])) return Short("resources");
			var info = new JsonObject { ["tile_id"] = tile, ["type_id"] = type, ["level"] = level };
			p.Builders[slot] = NewTimer(p, J.D(lvl["time"]), info, j => FinishUpgrade(p, slot, j));
			Refresh(p, "resources");
			return J.Ok(new JsonObject { ["upgradeTimer"] = TimerNode(p.Builders[slot]) });
		});

		On("city.cityHandler.instantBuild", (s, b) =>
		{
			var p = Me(s);
			int tile = J.I(b["tile_id"]), type = J.I(b["type_id"]);
			var (level, error) = CheckBuild(p, tile, type);
			if (error != null) return error;
			var lvl = State.Level(type, level);
			int gold = Tables.InstantGold(J.D(lvl["time"]));
			if (p.Gold < gold) return Short("gold");
			if (!State.Pay(p, lvl["resources"])) return Short("resources");
			PayGold(p, gold);
			SetBuilding(p, tile, type, level);
			Refresh(p, "resources", "gold", "power", "capacities");
			if (type == 1 || type == 13) Refresh(p, "user");     // the castle's and watchtower's levels show on the map
			CheckQuests(p);
			return J.Ok(new JsonObject { ["building"] = new JsonObject { ["tile_id"] = tile, ["type"] = type, ["level"] = level } });
		});

		On("city.cityHandler.instantDemolish", (s, b) =>
		{
			var p = Me(s);
			int tile = J.I(b["tileId"]);
			var bld = tile >= 0 && tile < p.Buildings.Length ? p.Buildings[tile] : null;
			if (bld == null) return J.Err("nothing to demolish");
			if (!J.B(Tables.Building(bld.Type)?["canDemolish"])) return J.Err("cannot demolish");
			if (p.Builders.Any(j => j != null && J.I(j.Info["tile_id"]) == tile)) return J.Err("building is being upgraded");
			if (!PayGold(p, J.L(Tables.Section("economy")["demolishGold"], 1))) return Short("gold");
			State.Settle(p);
			p.Buildings[tile] = null;
			Refresh(p, "resources", "gold", "power", "capacities");
			if (bld.Type == 13) Refresh(p, "user");
			return J.Ok();
		});

		On("city.cityHandler.useFreeSpeedUp", (s, b) =>
		{
			var p = Me(s);
			int free = FreeSeconds(p);
			var timers = b["slot"] != null ? new[] { (Job: p.Builders[Math.Clamp(J.I(b["slot"]), 1, 2)], Type: J.I(b["slot"]) == 2 ? "upgrade2" : "upgrade") } : Timers(p).ToArray();
			var t = timers.FirstOrDefault(x => x.Job != null && !x.Job.Done && x.Job.TimeLeft <= free);
			if (t.Job == null) return J.Err("no timer within the free speed-up");
			SpeedUp(p, t.Type, t.Job.TimeLeft);
			return J.Ok();
		});

		On("city.cityHandler.rewardVideoAdd", (s, b) =>
		{
			var p = Me(s);
			string type = J.S(b["speedUpType"]);
			var (job, _) = TimerOf(p, type);
			if (job == null) return J.Err("no running timer");
			var ads = Tables.Config["videoAds"];
			double cut = Math.Clamp((job.End - job.Start).TotalSeconds * J.D(ads?["speedUpPercent"], 10) / 100, Scaled(J.D(ads?["min"], 60)), Scaled(J.D(ads?["max"], 1800)));
			SpeedUp(p, type, cut);
			return J.Ok(new JsonObject { ["lastView"] = J.Date(DateTime.UtcNow) });
		});

		On("city.cityHandler.startTrain", (s, b) =>
		{
			var p = Me(s);
			int tier = J.I(b["tier"]), type = J.I(b["type"]);
			long amount = J.L(b["amount"]);
			var troop = Tables.Troop(tier, type);
			if (troop == null || amount <= 0) return J.Err("unknown troop");
			if (p.TrainJob != null) return J.Err("training in progress");
			if (amount > TrainCapacity(p)) return J.Err("amount above train capacity");
			if (!State.Pay(p, troop["trainRequirements"]?["resources"], amount)) return Short("resources");
			var info = new JsonObject { ["tier"] = tier, ["type"] = type, ["amount"] = amount };
			p.TrainJob = NewTimer(p, J.D(troop["trainRequirements"]?["time"]) * amount, info, j =>
			{
				p.TrainJob = null;
				State.Settle(p);
				p.Troops[(tier, type)] = p.Count(tier, type) + amount;
				Push(p, "onFinishTrainTimer", TimerNode(j));
				Refresh(p, "troops", "power", "resources");
				CheckQuests(p);
			});
			Push(p, "onRefreshTrainTimer", TimerNode(p.TrainJob));
			Refresh(p, "resources");
			return J.Ok();
		});

		On("city.cityHandler.startHeal", (s, b) =>
		{
			var p = Me(s);
			var troops = J.Node(b["troops"]);
			bool instant = J.B(b["instant"]);
			if (State.TroopCount(troops) <= 0) return J.Err("no troops to heal");
			if (!J.Pairs(troops).All(tier => J.Pairs(tier.Value).All(t => (p.Injured.TryGetValue((int.Parse(tier.Key), int.Parse(t.Key)), out var n) ? n : 0) >= J.L(t.Value))))
				return J.Err("not that many injured troops");
			if (!instant && p.HealJob != null) return J.Err("healing in progress");
			double time = 0;
			var cost = new JsonObject();
			foreach (var tier in J.Pairs(troops))
				foreach (var t in J.Pairs(tier.Value))
				{
					var req = Tables.Troop(int.Parse(tier.Key), int.Parse(t.Key))?["healRequirements"];
					time += J.D(req?["time"]) * J.L(t.Value);
					foreach (var r in J.Pairs(req?["resources"])) cost[r.Key] = J.D(cost[r.Key]) + J.D(r.Value) * J.L(t.Value);
				}
			int gold = instant ? Tables.InstantGold(time) : 0;
			if (p.Gold < gold) return Short("gold");
			if (!State.Pay(p, cost)) return Short("resources");
			PayGold(p, gold);
			var healed = troops.DeepClone();
			// The troops leave the hospital when their healing starts.
			State.AddTroops(p.Injured, healed, -1);
			void Heal(Job j)
			{
				p.HealJob = null;
				State.AddTroops(p.Troops, healed);
				if (j != null) Push(p, "onFinishHealTroopsTimer", TimerNode(j));
				Refresh(p, "injured", "troops", "power", "resources", "gold");
			}
			if (instant) Heal(null);
			else
			{
				p.HealJob = NewTimer(p, time, new JsonObject { ["troops"] = healed.DeepClone() }, Heal);
				Push(p, "onRefreshHealTroopsTimer", TimerNode(p.HealJob));
				Refresh(p, "resources", "injured");
			}
			return J.Ok();
		});

		On("city.researchHandler.start", (s, b) =>
		{
			var p = Me(s);
			int type = J.I(b["researchType"]), level = J.I(b["level"]);
			var (lvl, error) = CheckResearch(p, type, level);
			if (error != null) return error;
			if (p.ResearchJob != null) return J.Err("research in progress");
			if (!State.Pay(p, lvl["requirements"]?["resources"])) return Short("resources");
			var info = new JsonObject { ["type_id"] = type, ["level"] = level };
			p.ResearchJob = NewTimer(p, J.D(lvl["timeToComplete"]), info, j =>
			{
				p.ResearchJob = null;
				FinishResearch(p, type, level);
				Push(p, "onFinishResearchTimer", TimerNode(j));
			});
			Push(p, "onRefreshResearchTimer", TimerNode(p.ResearchJob));
			Refresh(p, "resources");
			return J.Ok();
		});

		On("city.researchHandler.instantResearch", (s, b) =>
		{
			var p = Me(s);
			int type = J.I(b["researchType"]), level = J.I(b["level"]);
			var (lvl, error) = CheckResearch(p, type, level);
			if (error != null) return error;
			if (p.ResearchJob != null && J.I(p.ResearchJob.Info["type_id"]) == type) return J.Err("research in progress");
			int gold = Tables.InstantGold(J.D(lvl["timeToComplete"]));
			if (p.Gold < gold) return Short("gold");
			if (!State.Pay(p, lvl["requirements"]?["resources"])) return Short("resources");
			PayGold(p, gold);
			FinishResearch(p, type, level);
			Refresh(p, "gold");
			return J.Ok();
		});

		// A knight serves for its table duration, in minutes (the unit the client shows in hours).
		On("city.cityHandler.hireKnight", (s, b) =>
		{
			var p = Me(s);
			int id = J.I(b["knightId"]);
			var knight = Tables.Config["knights"]?[id.ToString()];
			if (knight == null) return J.Err("unknown knight");
			if (p.Knights.TryGetValue(id, out var until) && until > DateTime.UtcNow) return J.Err("knight already hired");
			if (!PayGold(p, J.L(knight["cost"]))) return Short("gold");
			var job = Schedule(Scaled(J.D(knight["duration"]) * 60), _ =>
			{
				p.Knights.Remove(id);
				Push(p, "onRemoveKnight", new JsonObject { ["knight"] = new JsonObject { ["id"] = id } });
				Refresh(p, "bonuses");
			});
			p.Knights[id] = job.End;
			Push(p, "onRefreshKnight", new JsonObject { ["knight"] = new JsonObject { ["id"] = id, ["finishAt"] = J.Date(job.End) } });
			Refresh(p, "gold", "bonuses");
			return J.Ok();
		});

		// Alliance help: the owner asks, members help (each help takes time off and counts towards the castle's maximum).
		On("city.cityHandler.requestHelp", (s, b) =>
		{
			var p = Me(s);
			string type = J.S(b["type"]);
			var (job, _) = TimerOf(p, type);
			if (p.AllianceId == 0) return J.Err("not in an alliance");
			if (job == null) return J.Err("no running timer");
			int max = J.I(State.Level(1, p.Castle?.Level ?? 1)?["maxAllianceHelp"], 5);
			job.Info["helps_requested"] = max;
			BroadcastHelp(p, type, job);
			return J.Ok(new JsonObject { ["helps_requested"] = max });
		});

		On("city.cityHandler.helpAll", (s, b) =>
		{
			var p = Me(s);
			int helped = 0;
			foreach (var req in (J.Node(b["helpRequests"]) as JsonArray ?? new JsonArray()).OfType<JsonObject>())
			{
				var owner = State.Find(J.I(req["userId"]));
				string type = J.S(req["type"]);
				if (owner == null || owner == p || owner.AllianceId != p.AllianceId || p.AllianceId == 0) continue;
				var (job, route) = TimerOf(owner, type);
				if (job == null || job.Done) continue;
				var helpers = job.Info["helpers"] as JsonObject ?? new JsonObject();
				job.Info["helpers"] = helpers;
				if (helpers.ContainsKey(p.Id.ToString()) || J.I(job.Info["helps_received"]) >= J.I(job.Info["helps_requested"])) continue;
				helpers[p.Id.ToString()] = p.Name;
				job.Info["helps_received"] = J.I(job.Info["helps_received"]) + 1;
				var eco = Tables.Section("economy");
				job.SpeedUp(Math.Max(Scaled(J.D(eco["helpSeconds"], 60)), (job.End - job.Start).TotalSeconds * J.D(eco["helpPercent"], 1) / 100));
				Push(owner, route, TimerNode(job));
				Push(owner, "onHelpReceived", new JsonObject { ["timerType"] = type, ["helperName"] = p.Name });
				BroadcastHelp(owner, type, job);
				helped++;
			}
			if (helped > 0)
			{
				p.HelpPoints += helped * 10;
				p.AlliancePoints += helped * 10;
				Refresh(p, "alliancePoints");
			}
			return J.Ok(new JsonObject { ["helped"] = helped });
		});

		// Hero: skill points, equipment and supplies.
		On("city.cityHandler.useHeroSkillPoints", (s, b) =>
		{
			var p = Me(s);
			var skills = J.Pairs(b["skills"]).Select(x => (Id: x.Key, Points: J.I(x.Value))).Where(x => x.Points > 0).ToList();
			if (skills.Sum(x => x.Points) > p.HeroSp) return J.Err("not enough skill points");
			var defs = Tables.Config["hero"]?["skills"];
			foreach (var (id, points) in skills)
			{
				var def = defs?[id];
				if (def == null || J.I(p.HeroSkills[id]) + points > J.I(def["maxLevel"], 1)) return J.Err("skill " + id + " cannot take that many points");
				if (J.Pairs(def["unlockedBy"]).Any(u => J.I(p.HeroSkills[u.Key]) + skills.Where(x => x.Id == u.Key).Sum(x => x.Points) < J.I(u.Value)))
					return J.Err("skill " + id + " is locked");
			}
			foreach (var (id, points) in skills)
			{
				p.HeroSkills[id] = J.I(p.HeroSkills[id]) + points;
				p.HeroSp -= points;
			}
			Refresh(p, "hero", "bonuses");
			return J.Ok();
		});

		On("city.heroHandler.equip", (s, b) => Equip(Me(s), J.I(b["equipmentId"]), J.I(b["slot"], 1), true));
		On("city.heroHandler.unequip", (s, b) => Equip(Me(s), J.I(b["equipmentId"]), J.I(b["slot"], 1), false));
		On("city.heroHandler.upgradeEquipment", (s, b) =>
		{
			var p = Me(s);
			int id = J.I(b["equipmentId"]);
			var e = p.Equipment.FirstOrDefault(x => J.I(x["id"]) == id);
			var def = EquipmentDef(id);
			if (e == null || def == null) return J.Err("unknown equipment");
			if (p.EquipJob != null) return J.Err("upgrade in progress");
			int level = J.I(e["level"], 1) + 1;
			var lvl = def["levels"]?[level.ToString()];
			if (lvl == null) return J.Err("max level");
			if (J.I(e["items"]) < J.I(lvl["requirements"])) return J.Err("not enough pieces");
			if (!State.Pay(p, new JsonObject { ["5"] = J.D(lvl["silver"]) })) return Short("silver");
			e["items"] = J.I(e["items"]) - J.I(lvl["requirements"]);
			p.EquipJob = NewTimer(p, J.D(lvl["time"]), new JsonObject { ["details"] = new JsonObject { ["id"] = id, ["level"] = level } }, j =>
			{
				p.EquipJob = null;
				e["level"] = level;
				Push(p, "onFinishEquipmentTimer", TimerNode(j));
				Push(p, "onRefreshEquipment", EquipmentNode(e));
				Refresh(p, "bonuses", "power");
			});
			Refresh(p, "resources");
			return J.Ok(new JsonObject { ["upgradeEquipmentTimer"] = TimerNode(p.EquipJob) });
		});

		On("city.heroHandler.equipSupply", (s, b) =>
		{
			var p = Me(s);
			int id = J.I(b["id"]), level = J.I(b["level"], 1), slot = J.I(b["slot"], 1);
			var stock = p.Supplies.FirstOrDefault(x => J.I(x["id"]) == id && J.I(x["level"]) == level && J.I(x["slot"]) == 0 && J.I(x["amount"]) > 0);
			if (stock == null) return J.Err("no such supply");
			p.Supplies.RemoveAll(x => J.I(x["slot"]) == slot);
			stock["amount"] = J.I(stock["amount"]) - 1;
			var def = Tables.Config["supplies"]?[id.ToString()];
			long finishAt = J.Unix(DateTime.UtcNow.AddSeconds(Scaled(J.D(def?["levels"]?[level.ToString()]?["duration"], J.D(def?["duration"], 3600)))));
			var equipped = new JsonObject { ["id"] = id, ["level"] = level, ["amount"] = 1, ["slot"] = slot, ["finishAt"] = finishAt };
			p.Supplies.Add(equipped);
			// when its time is up the supply is gone, and the player has the report
			Schedule(finishAt - J.Unix(DateTime.UtcNow), _ => { if (p.Supplies.Remove(equipped)) Report(p, "supplyExpired", new JsonObject { ["id"] = id, ["level"] = level }); });
			p.Supplies.RemoveAll(x => J.I(x["slot"]) == 0 && J.I(x["amount"]) <= 0);
			return J.Ok(new JsonObject { ["finishAt"] = finishAt });
		});

		On("city.heroHandler.unequipSupply", (s, b) =>
		{
			var p = Me(s);
			int slot = J.I(b["slot"]);
			return p.Supplies.RemoveAll(x => J.I(x["slot"]) == slot && slot != 0) > 0 ? J.Ok() : J.Err("slot is empty");
		});

		On("city.heroHandler.upgradeSupply", (s, b) =>
		{
			var p = Me(s);
			int id = J.I(b["id"]), level = J.I(b["level"]);
			var lvl = Tables.Config["supplies"]?[id.ToString()]?["levels"]?[level.ToString()];
			var stock = p.Supplies.FirstOrDefault(x => J.I(x["id"]) == id && J.I(x["level"]) == level - 1 && J.I(x["slot"]) == 0);
			if (lvl == null || stock == null) return J.Err("cannot upgrade");
			if (p.SupplyJob != null) return J.Err("upgrade in progress");
			if (J.I(stock["amount"]) < J.I(lvl["requirements"])) return J.Err("not enough supplies");
			if (!State.Pay(p, new JsonObject { ["5"] = J.D(lvl["silver"]) })) return Short("silver");
			stock["amount"] = J.I(stock["amount"]) - J.I(lvl["requirements"]);
			p.SupplyJob = NewTimer(p, J.D(lvl["time"]), new JsonObject { ["details"] = new JsonObject { ["id"] = id, ["level"] = level } }, j =>
			{
				p.SupplyJob = null;
				var made = AddSupply(p, id, level, 1);
				Push(p, "onFinishSupplyTimer", TimerNode(j));
				Push(p, "onRefreshSupply", made.DeepClone());
			});
			Refresh(p, "resources");
			return J.Ok(new JsonObject { ["upgradeSupplyTimer"] = TimerNode(p.SupplyJob) });
		});

		On("city.presetsHandler.save", (s, b) =>
		{
			var p = Me(s);
			string type = J.S(b["type"]);
			int slot = J.I(b["slot"]);
			var preset = (JsonObject)(J.Node(b["preset"]) as JsonObject ?? new JsonObject()).DeepClone();
			preset["name"] = J.S(b["name"]) ?? "";
			// a march preset is kept as the client keeps its own: {type, name, slot, preset{troops, hero?}}
			if (type == "march") ((JsonObject)p.Presets["march"])[slot.ToString()] = new JsonObject { ["type"] = type, ["name"] = preset["name"]?.DeepClone(), ["slot"] = slot, ["preset"] = J.Node(b["preset"])?.DeepClone() };
			else if (type == "hero")
			{
				((JsonObject)p.Presets["equipment"])[slot.ToString()] = new JsonObject { ["name"] = preset["name"]?.DeepClone(), ["preset"] = preset["equipment"]?.DeepClone() };
				((JsonObject)p.Presets["skills"])[slot.ToString()] = new JsonObject { ["name"] = preset["name"]?.DeepClone(), ["preset"] = preset["skills"]?.DeepClone() };
			}
			else return J.Err("unknown preset type");
			return J.Ok();
		});
	}

	/// Level the tile would reach and whether the player may build it (tile, type, table, required buildings).
	(int Level, JsonObject Error) CheckBuild(Player p, int tile, int type)
	{
		if (tile < 0 || tile >= p.Buildings.Length) return (0, J.Err("bad tile"));
		var cur = p.Buildings[tile];
		if (cur != null && cur.Type != type) return (0, J.Err("tile holds another building"));
		if (p.Builders.Any(j => j != null && J.I(j.Info["tile_id"]) == tile)) return (0, J.Err("tile is being built"));
		if (cur == null && p.Level(type) > 0 && !J.B(Tables.Building(type)?["canBuildMoreThanOne"])) return (0, J.Err("only one allowed"));
		int level = (cur?.Level ?? 0) + 1;
		var lvl = State.Level(type, level);
		if (lvl == null) return (0, J.Err("max level reached"));
		foreach (var req in J.Pairs(lvl["buildings"]))
			if (p.Level(int.Parse(req.Key)) < J.I(req.Value)) return (0, J.Err("requires building " + req.Key + " level " + J.I(req.Value)));
		return (level, null);
	}

	void SetBuilding(Player p, int tile, int type, int level)
	{
		State.Settle(p);
		p.Buildings[tile] = new Bld { Type = type, Level = level };
		foreach (var r in J.Pairs(State.Level(type, level)?["rewards"]))
			if (r.Key == "gold") p.Gold += J.L(r.Value);
		if (type == 1 && p.Referrer != null) ReferralReward(p, level);
	}

	void FinishUpgrade(Player p, int slot, Job j)
	{
		p.Builders[slot] = null;
		int tile = J.I(j.Info["tile_id"]), type = J.I(j.Info["type_id"]), level = J.I(j.Info["level"]);
		SetBuilding(p, tile, type, level);
		Push(p, slot == 1 ? "onUpgradeTimerFinished" : "onUpgrade2TimerFinished", new JsonObject { ["building"] = new JsonObject { ["tile_id"] = tile, ["type"] = type, ["level"] = level } });
		Refresh(p, "resources", "power", "capacities", "gold");
		if (type == 1 || type == 13) Refresh(p, "user");
		CheckQuests(p);
	}

	(JsonObject Level, JsonObject Error) CheckResearch(Player p, int type, int level)
	{
		var lvl = Tables.ResearchLevel(type, level);
		if (lvl == null) return (null, J.Err("unknown research level"));
		if (p.Research(type) != level - 1) return (null, J.Err("research must be level " + (level - 1)));
		foreach (var req in J.Pairs(lvl["requirements"]?["buildings"]))
			if (p.Level(int.Parse(req.Key)) < J.I(req.Value)) return (null, J.Err("requires building " + req.Key));
		foreach (var req in J.Pairs(lvl["requirements"]?["researches"]))
			if (p.Research(int.Parse(req.Key)) < J.I(req.Value)) return (null, J.Err("requires research " + req.Key));
		return (lvl, null);
	}

	void FinishResearch(Player p, int type, int level)
	{
		p.Researches[type] = level;
		Refresh(p, "researches", "bonuses", "power", "resources");
		CheckQuests(p);
	}

	int FreeSeconds(Player p) =>
		60 * J.I(Tables.Config["vipLevels"]?[VipActive(p) ? p.VipLevel.ToString() : "0"]?["benefits"]?["freeSpeedUp"], J.I(Tables.Section("economy")["freeSpeedUpSeconds"], 300) / 60);

	void BroadcastHelp(Player owner, string type, Job job)
	{
		var a = State.Alliance(owner.AllianceId);
		if (a == null) return;
		var node = HelpNode(owner, type, job);
		node["helpers"] = job.Info["helpers"]?.DeepClone() ?? new JsonObject();
		foreach (var m in a.Members.Select(State.Find).Where(m => m != null))
			Push(m, "onHelpRequest", node);
	}

	/// Open help requests of the player's alliance (the initGame "helpsRequested" list).
	JsonArray HelpRequestsFor(Player p)
	{
		var list = new JsonArray();
		var a = State.Alliance(p.AllianceId);
		if (a == null) return list;
		foreach (var m in a.Members.Select(State.Find).Where(m => m != null && m != p))
			foreach (var (job, type) in Timers(m))
				if (J.I(job.Info["helps_requested"]) > J.I(job.Info["helps_received"]) && (job.Info["helpers"] as JsonObject)?.ContainsKey(p.Id.ToString()) != true)
					list.Add(HelpNode(m, type, job));
		return list;
	}

	/// A help request as the alliance's rows read it: whose timer, its type, and what it builds, researches or upgrades to which level.
	static JsonObject HelpNode(Player owner, string type, Job job)
	{
		var node = TimerNode(job);
		node["userId"] = owner.Id;
		node["playerName"] = owner.Name;
		node["type"] = type;
		if ((job.Info["type_id"] ?? job.Info["details"]?["id"]) is JsonNode what)
			node["what"] = what.DeepClone();
		if (job.Info["details"]?["level"] is JsonNode level)
			node["level"] = level.DeepClone();
		return node;
	}

	JsonObject EquipmentDef(int id) =>
		J.Pairs(Tables.Config["heroEquipment"]).SelectMany(g => J.Pairs(g.Value)).Select(x => x.Value as JsonObject).FirstOrDefault(x => J.I(x?["id"]) == id);

	static JsonObject EquipmentNode(JsonObject e)
	{
		var o = (JsonObject)e.DeepClone();
		o["slotId"] = J.I(e["slot"], 1);
		return o;
	}

	JsonObject Equip(Player p, int id, int slot, bool on)
	{
		var e = p.Equipment.FirstOrDefault(x => J.I(x["id"]) == id);
		if (e == null) return J.Err("unknown equipment");
		if (on)
		{
			string kind = J.S(EquipmentDef(id)?["type"]);
			foreach (var other in p.Equipment.Where(x => x != e && J.B(x["equipped"]) && J.I(x["slot"], 1) == slot && J.S(EquipmentDef(J.I(x["id"]))?["type"]) == kind))
				other["equipped"] = false;
		}
		e["equipped"] = on;
		e["slot"] = slot;
		Push(p, "onRefreshEquipment", EquipmentNode(e));
		Refresh(p, "bonuses", "power");
		return J.Ok();
	}

	JsonObject AddSupply(Player p, int id, int level, int amount)
	{
		var stock = p.Supplies.FirstOrDefault(x => J.I(x["id"]) == id && J.I(x["level"]) == level && J.I(x["slot"]) == 0);
		if (stock == null) p.Supplies.Add(stock = new JsonObject { ["id"] = id, ["level"] = level, ["amount"] = 0, ["slot"] = 0, ["finishAt"] = -1 });
		stock["amount"] = J.I(stock["amount"]) + amount;
		return stock;
	}
}
