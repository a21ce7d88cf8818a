// Stand-in for the game's server: items, store, black market, quests, daily rewards, VIP and the player's profile.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	static readonly string[] MarketPositions = { "firstItem", "secondItem", "thirdItem", "fourthItem" };

	void RegisterItemRoutes()
	{
		On("city.cityHandler.useItem", (s, b) => UseItem(Me(s), b));

		On("city.cityHandler.useItems", (s, b) =>
		{
			var p = Me(s);
			var buys = (J.Node(b["buyItems"]) as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
			foreach (var buy in buys)
				if (!Buy(p, J.S(buy["id"]), J.I(buy["amount"], 1), null)) return Short("gold");
			// bought items are used along with the owned ones
			foreach (var use in (J.Node(b["items"]) as JsonArray ?? new JsonArray()).OfType<JsonObject>().Concat(buys))
			{
				var r = UseItem(p, new JsonObject { ["id"] = J.S(use["id"]), ["amount"] = J.I(use["amount"], 1) });
				if (J.I(r["code"]) != 200) return r;
			}
			return J.Ok();
		});

		On("city.storeItemsHandler.purchaseItem", (s, b) =>
		{
			var p = Me(s);
			string store = J.S(b["store"]);
			if (Tables.StorePrice(J.S(b["id"]) ?? "", store) < 0) return J.Err("item is not sold here");
			return Buy(p, J.S(b["id"]), J.I(b["amount"], 1), store) ? J.Ok() : Short(store == "alliance" ? "alliance points" : "gold");
		});

		On("city.blackMarketHandler.init", (s, b) =>
		{
			var p = Me(s);
			if (p.BlackMarket == null || J.L(p.BlackMarket["day"]) != DateTime.UtcNow.Date.Ticks)
				NewBlackMarket(p);
			return J.Ok(new JsonObject { ["blackMarket"] = BlackMarketNode(p) });
		});

		On("city.blackMarketHandler.refresh", (s, b) =>
		{
			var p = Me(s);
			var cfg = Tables.Config["blackMarketStore"];
			// the first refresh is free, each one after it a step dearer, as the client shows
			long cost = Math.Min(J.L(cfg?["maxCost"]), J.L(cfg?["step"]) * p.BlackMarketRefreshes);
			if (!PayGold(p, cost)) return Short("gold");
			p.BlackMarketRefreshes++;
			NewBlackMarket(p);
			Refresh(p, "gold");
			return J.Ok(new JsonObject { ["blackMarket"] = BlackMarketNode(p) });
		});

		On("city.blackMarketHandler.purchaseItem", (s, b) =>
		{
			var p = Me(s);
			string id = J.S(b["itemId"]), position = J.S(b["position"]);
			if (p.BlackMarket == null || id == null || position == null || J.S(p.BlackMarket[position]) != id) return J.Err("item not on offer");
			long price = J.L(Tables.Config["blackMarketStoreItems"]?[id], -1);
			if (!PayGold(p, price)) return Short("gold");
			p.BlackMarket.Remove(position);
			p.Items[id] = p.Item(id) + 1;
			Refresh(p, "items", "gold");
			return J.Ok(new JsonObject { ["blackMarket"] = BlackMarketNode(p) });
		});

		// City quests: completed ones pay out once; skippable ones can be dismissed.
		On("city.cityHandler.collectQuest", (s, b) =>
		{
			var p = Me(s);
			var q = Quest(J.I(b["questId"]));
			if (q == null || p.QuestsCollected.Contains(J.I(q["id"])) || !QuestMet(p, q)) return J.Err("quest not completed");
			p.QuestsCollected.Add(J.I(q["id"]));
			GiveRewards(p, q["rewards"]);
			Refresh(p, "quests");
			return J.Ok();
		});
		On("city.cityHandler.skipQuest", (s, b) =>
		{
			var p = Me(s);
			var q = Quest(J.I(b["questId"]));
			if (q == null || !J.B(q["isSkippable"])) return J.Err("quest cannot be skipped");
			p.QuestsCollected.Add(J.I(q["id"]));
			Refresh(p, "quests");
			return J.Ok();
		});

		foreach (var kind in new[] { "Daily", "Alliance", "Vip" })
		{
			On("city.cityHandler.start" + kind + "Quest", (s, b) => StartTimedQuest(Me(s), kind, J.I(b["questId"])));
			On("city.cityHandler.collect" + kind + "Quest", (s, b) => CollectTimedQuest(Me(s), kind, J.I(b["questId"])));
		}

		On("city.cityHandler.collectDailyBonus", (s, b) =>
		{
			var p = Me(s);
			if (!DailyBonusAvailable(p)) return J.Err("daily bonus already collected");
			var rewards = Tables.List("dailyRewards");
			var reward = rewards[(p.DaysInARow - 1) % Math.Max(1, rewards.Count)];
			int times = 1 + (J.B(b["videoAd"]) ? 1 : 0) + (J.B(b["facebookLike"]) ? 1 : 0);
			p.LikedPage |= J.B(b["facebookLike"]);
			string item = J.S(reward?["itemId"]);
			if (item != null) p.Items[item] = p.Item(item) + J.I(reward["amount"], 1) * times;
			p.Gold += J.L(reward?["gold"]) * times;
			p.DaysInARow = p.LastBonus.Date == DateTime.UtcNow.Date.AddDays(-1) ? p.DaysInARow + 1 : 1;
			p.LastBonus = DateTime.UtcNow;
			Refresh(p, "items", "gold");
			return J.Ok(new JsonObject { ["dailyBonus"] = DailyBonusNode(p) });
		});

		On("city.cityHandler.collectSecretGift", (s, b) =>
		{
			var p = Me(s);
			// The client counts the first second of the wait at once, so it shows the chest open up to a second early.
			if (DateTime.UtcNow.AddSeconds(1) < p.SecretGiftAt) return J.Err("secret gift not ready");
			var gifts = Tables.List("secretGifts");
			var gift = gifts[p.SecretGiftStep % Math.Max(1, gifts.Count)];
			string item = J.S(gift?["itemId"]);
			if (item != null) p.Items[item] = p.Item(item) + J.I(gift["amount"], 1);
			p.SecretGiftStep++;
			p.SecretGiftAt = DateTime.UtcNow.AddSeconds(Scaled(J.D(Tables.Section("economy")["secretGiftSeconds"], 600)));
			Refresh(p, "items");
			return J.Ok(new JsonObject { ["secretGift"] = SecretGiftNode(p) });
		});

		On("city.cityHandler.collectDailySubscription", (s, b) => J.Err("no active subscription for pack " + J.S(b["packId"])));

		// Profile.
		On("city.cityHandler.changePlayerName", (s, b) =>
		{
			var p = Me(s);
			var error = Rename(p, J.S(b["name"]));
			return error ?? J.Ok();
		});
		On("city.cityHandler.changePlayerAvatar", (s, b) =>
		{
			var p = Me(s);
			p.AvatarId = J.I(b["avatarId"], p.AvatarId);
			Refresh(p, "user");
			return J.Ok();
		});
		On("city.cityHandler.setCountryCode", (s, b) =>
		{
			var p = Me(s);
			string code = J.S(b["code"]);
			if (string.IsNullOrEmpty(code)) return J.Err("missing country code");
			p.CountryCode = code;
			return J.Ok();
		});
		On("city.cityHandler.setSide", (s, b) =>
		{
			var p = Me(s);
			int side = J.I(b["side"]);
			if (side != 1 && side != 2) return J.Err("side must be 1 or 2");
			if (p.Side != 0 && p.Side != side) return J.Err("use the change-side item");
			p.Side = side;
			Refresh(p, "user");
			return J.Ok();
		});
	}

	bool Buy(Player p, string id, int amount, string store)
	{
		int price = Tables.StorePrice(id ?? "", store);
		if (price < 0 || amount <= 0) return false;
		if (store == "alliance")
		{
			if (p.AlliancePoints < price * amount) return false;
			p.AlliancePoints -= price * amount;
			Refresh(p, "alliancePoints");
		}
		else if (!PayGold(p, (long)price * amount)) return false;
		else Refresh(p, "gold");
		p.Items[id] = p.Item(id) + amount;
		Refresh(p, "items");
		return true;
	}

	/// Uses `amount` of an item (buying it first with spendGold); what it does depends on the item's category.
	JsonObject UseItem(Player p, JsonObject b)
	{
		string id = J.S(b["id"]);
		int amount = Math.Max(1, J.I(b["amount"], 1));
		var item = Tables.Item(id ?? "");
		if (item == null) return J.Err("unknown item");
		if (p.Item(id) < amount && !(J.B(b["spendGold"]) && Buy(p, id, amount - p.Item(id), null)))
			return Short("items");
		var reply = J.Ok();
		string category = J.S(item["category"]);
		switch (category)
		{
			case "speedUp":
				SpeedUp(p, J.S(b["speedUpType"]), Scaled(J.D(item["seconds"]) * amount));
				break;
			case "marchSpeedUp":
			case "marchRecall":
				var march = p.Marches.FirstOrDefault(m => m.Id == J.L(b["marchId"]));
				if (march == null) return J.Err("no such march");
				if (category == "marchRecall") Recall(march);
				else { march.Job.End = DateTime.UtcNow.AddSeconds(march.Job.TimeLeft / Math.Max(1, J.D(item["multiplier"], 2))); PushMarch(march); }
				amount = 1;
				break;
			case "resources":
				State.Give(p, new JsonObject { [J.S(item["resourceType"])] = J.D(item["quantity"]) }, amount);
				Refresh(p, "resources");
				break;
			case "gold":
				p.Gold += J.L(item["amount"]) * amount;
				Refresh(p, "gold");
				break;
			case "teleport":
				var dest = J.Node(b["destination"]);
				int x = J.I(dest?["x"]), y = J.I(dest?["y"]);
				if (dest == null || State.Players.Any(o => o != p && o.X == x && o.Y == y)) return J.Err("destination occupied");
				if (p.Marches.Count > 0) return J.Err("marches are out");
				PushTile(p.X, p.Y, new JsonObject { ["emptyTile"] = new JsonObject { ["x"] = p.X, ["y"] = p.Y } });
				p.X = x; p.Y = y; p.K = y / 1024 * 32 + x / 512;
				// a castle in a wonder's forest loses its peace shield (as the client drops it after such a teleport)
				if (Tables.List("wonders").Any(w => System.Math.Sqrt(System.Math.Pow(J.I(w["x"]) - x, 2) + System.Math.Pow(J.I(w["y"]) - y, 2)) < 50)) p.Boosts.Remove("peaceShield");
				amount = 1;
				Refresh(p, "user");
				break;
			case "changeName":
				var error = Rename(p, J.S(b["name"]));
				if (error != null) return error;
				amount = 1;
				break;
			case "changeSide":
				p.Side = p.Side == 1 ? 2 : 1;
				Refresh(p, "user");
				break;
			case "vipPoints":
				AddVipPoints(p, J.I(item["amount"]) * amount);
				Push(p, "onRefreshVip", VipNode(p));
				break;
			case "vipTime":
				p.VipExpire = (VipActive(p) ? p.VipExpire : DateTime.UtcNow).AddSeconds(Scaled(J.D(item["seconds"]) * amount));
				Push(p, "onRefreshVip", VipNode(p));
				break;
			case "lordXp":
				AddXp(p, J.I(item["amount"]) * amount);
				break;
			case "heroStamina":
				p.Stamina += J.I(item["amount"]) * amount;
				Refresh(p, "stamina");
				break;
			case "refreshMissions":
				string kind = J.S(item["type"]) switch { "alliance" => "Alliance", "vip" => "Vip", _ => "Daily" };
				SetQuestList(p, kind, (JsonArray)Tables.List(kind.ToLowerInvariant() + "Quests").DeepClone());
				Push(p, "onRefresh" + kind + "Quests", QuestList(p, kind).DeepClone());
				break;
			case "chest":
				foreach (var content in (item["gameItems"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
					p.Items[J.S(content["id"])] = p.Item(J.S(content["id"])) + J.I(content["amount"], 1) * amount;
				break;
			case "equipmentChest":
				var pieces = new JsonArray();
				var defs = J.Pairs(Tables.Config["heroEquipment"]).SelectMany(g => J.Pairs(g.Value)).Select(d => J.I(d.Value["id"])).ToList();
				for (int i = 0; i < J.I(item["amount"], 1) * amount; i++)
				{
					int eid = defs[(p.Equipment.Sum(e => J.I(e["items"])) + i) % defs.Count];
					var e = p.Equipment.FirstOrDefault(x => J.I(x["id"]) == eid);
					if (e == null) p.Equipment.Add(e = new JsonObject { ["id"] = eid, ["level"] = 1, ["items"] = 0, ["equipped"] = false, ["slot"] = 1 });
					e["items"] = J.I(e["items"]) + 1;
					pieces.Add(new JsonObject { ["id"] = eid, ["amount"] = 1 });
				}
				reply["chestEquipment"] = pieces;
				break;
			case "suppliesChest":
				var got = new JsonArray();
				var sids = J.Pairs(Tables.Config["supplies"]).Select(d => J.I(d.Value["id"])).ToList();
				for (int i = 0; i < J.I(item["amount"], 1) * amount; i++)
				{
					int sid = sids[(p.Supplies.Sum(x => J.I(x["amount"])) + i) % sids.Count];
					AddSupply(p, sid, 1, 1);
					got.Add(new JsonObject { ["id"] = sid, ["level"] = 1, ["amount"] = 1 });
				}
				reply["supplies"] = got;
				break;
			case "bookmarkSlots":
				p.BookmarkCapacity = Math.Min(J.I(Tables.Config["maxBookmarkSlots"], 20), p.BookmarkCapacity + J.I(item["amount"]) * amount);
				break;
			case "resetHeroSkills":
				p.HeroSp += J.Pairs(p.HeroSkills).Sum(x => J.I(x.Value));
				p.HeroSkills = new JsonObject();
				Refresh(p, "hero", "bonuses");
				break;
			case "equipHeroPreset":
				var preset = p.Presets["equipment"]?[J.S(b["slot"]) ?? ""];
				if (preset == null) return J.Err("empty preset");
				// the hero's pieces come off, then the preset's {pieceId: slot} go on
				foreach (var on in p.Equipment.Where(x => J.B(x["equipped"])).ToList())
					Equip(p, J.I(on["id"]), J.I(on["slot"], 1), false);
				foreach (var piece in J.Pairs(preset["preset"]))
					Equip(p, int.Parse(piece.Key), J.I(piece.Value), true);
				// the preset's skills (kept beside its equipment) take the place of the hero's: the points come back, the preset's are spent
				if (J.Node(p.Presets["skills"]?[J.S(b["slot"]) ?? ""]?["preset"]) is JsonObject skills)
				{
					var points = new JsonObject(J.Pairs(skills).Select(x => KeyValuePair.Create(x.Key, (JsonNode)J.I(x.Value))));
					p.HeroSp += J.Pairs(p.HeroSkills).Sum(x => J.I(x.Value)) - J.Pairs(points).Sum(x => J.I(x.Value));
					p.HeroSkills = points;
				}
				Refresh(p, "hero");
				break;
			case "resetHeroPreset":
				((JsonObject)p.Presets["equipment"]).Remove(J.S(b["slot"]) ?? "");
				((JsonObject)p.Presets["skills"]).Remove(J.S(b["slot"]) ?? "");
				break;
			case "resetMarchPreset":
				((JsonObject)p.Presets["march"]).Remove(J.S(b["slot"]) ?? "");
				break;
			default:
				if (!BoostKeys.TryGetValue(category ?? "", out var boost)) return J.Err("item cannot be used");
				var until = DateTime.UtcNow.AddSeconds(Scaled(J.D(item["seconds"], 3600)));
				p.Boosts[boost] = new JsonObject { ["finishAt"] = J.Date(until), ["bonusValue"] = J.D(item["bonusValue"]), ["seconds"] = J.D(item["seconds"], 3600) };
				Schedule((until - DateTime.UtcNow).TotalSeconds, _ =>
				{
					if (J.S(p.Boosts[boost]?["finishAt"]) != J.Date(until)) return;
					p.Boosts.Remove(boost);
					if (boost == "peaceShield") Push(p, "onPeaceShieldExpired", new JsonObject());
				});
				break;
		}
		p.Items[id] = p.Item(id) - amount; // a used-up item stays at 0, so the refresh tells the client to drop it
		Refresh(p, "items");
		return reply;
	}

	/// Boost item categories and the "boosts" keys the client knows them by (ItemsHandler.AvailableBoosts).
	static readonly Dictionary<string, string> BoostKeys = new()
	{
		["peaceShield"] = "peaceShield", ["troopAttackBooster"] = "troopAttack", ["troopAttackDebuffBooster"] = "troopAttackDebuff",
		["troopDefenseBooster"] = "troopDefense", ["troopDefenseDebuffBooster"] = "troopDefenseDebuff", ["troopHealthBooster"] = "troopHealth",
		["troopHealthDebuffBooster"] = "troopHealthDebuff", ["antiscoutBooster"] = "antiScout", ["marchSizeBooster"] = "marchSize",
		["marchSpeedBooster"] = "marchSpeed", ["lordXpBooster"] = "moreLordXp", ["upkeepReductionBooster"] = "upkeepReduction",
		["trainingSpeedBooster"] = "trainingSpeed", ["constructionSpeedBooster"] = "constructionSpeed", ["researchSpeedBooster"] = "researchSpeed",
		["gatheringSpeedBooster"] = "gatheringSpeed", ["stoneProductionBooster"] = "stoneProduction", ["woodProductionBooster"] = "woodProduction",
		["ironProductionBooster"] = "ironProduction", ["foodProductionBooster"] = "foodProduction", ["silverProductionBooster"] = "silverProduction",
	};

	JsonObject ActiveBoosts(Player p) =>
		new(J.Pairs(p.Boosts).Where(x => DateTime.Parse(J.S(x.Value["finishAt"])).ToUniversalTime() > DateTime.UtcNow).Select(x => KeyValuePair.Create(x.Key, x.Value.DeepClone())));

	JsonObject Rename(Player p, string name)
	{
		name = name?.Trim();
		if (string.IsNullOrEmpty(name) || name.Length < 3 || name.Length > 20) return J.Err("name must be 3-20 characters");
		if (State.Players.Any(o => o != p && string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase))) return J.Err("name taken");
		p.Name = name;
		Refresh(p, "user");
		return null;
	}

	void NewBlackMarket(Player p)
	{
		var ids = J.Pairs(Tables.Config["blackMarketStoreItems"]).Select(x => x.Key).ToList();
		p.BlackMarket = new JsonObject { ["day"] = DateTime.UtcNow.Date.Ticks };
		for (int i = 0; i < MarketPositions.Length && ids.Count > 0; i++)
			p.BlackMarket[MarketPositions[i]] = ids[(p.BlackMarketRefreshes * MarketPositions.Length + i) % ids.Count];
	}

	JsonObject BlackMarketNode(Player p)
	{
		var o = new JsonObject { ["refreshes"] = p.BlackMarketRefreshes };
		foreach (var pos in MarketPositions)
			if (p.BlackMarket?[pos] != null) o[pos] = J.S(p.BlackMarket[pos]);
		return o;
	}

	// ---- quests ----

	/// The troop types by the names train quests give them (UIQuestGuide reads the name and the tier).
	static readonly string[] TroopNames = { "infantry", "ranged", "cavalry", "siege" };

	JsonObject Quest(int id) => Tables.List("quests").OfType<JsonObject>().FirstOrDefault(q => J.I(q["id"]) == id);

	bool QuestMet(Player p, JsonNode q)
	{
		var req = q["requirement"];
		int what = J.I(req?["what"]), level = J.I(req?["level"]);
		return J.S(req?["type"]) switch
		{
			"build" or "upgrade" => p.Level(what) >= level,
			"train" => p.Count(level, Array.IndexOf(TroopNames, J.S(req["what"])) + 1) >= J.L(req["amount"]),
			"research" => p.Research(what) >= level,
			"miscellaneous" => p.AllianceId != 0,
			_ => false,
		};
	}

	JsonObject QuestsNode(Player p)
	{
		var open = Tables.List("quests").OfType<JsonObject>().Where(q => !p.QuestsCollected.Contains(J.I(q["id"]))).ToList();
		var lists = new JsonObject();
		foreach (var cat in new[] { "completed", "build", "train", "research", "miscellaneous" })
			lists[cat] = J.Arr(open.Where(q => cat == "completed" ? QuestMet(p, q) : !QuestMet(p, q) && J.S(q["category"]) == cat));
		var o = new JsonObject { ["questsLists"] = lists };
		var next = open.FirstOrDefault(q => !QuestMet(p, q)) ?? open.FirstOrDefault();
		if (next != null) o["recommendedQuest"] = next.DeepClone();
		return o;
	}

	/// Tells the player about newly met quests, then refreshes the quest lists.
	void CheckQuests(Player p)
	{
		foreach (var q in Tables.List("quests").OfType<JsonObject>())
		{
			int id = J.I(q["id"]);
			if (!p.QuestsCollected.Contains(id) && !p.QuestsNotified.Contains(id) && QuestMet(p, q))
			{
				p.QuestsNotified.Add(id);
				Push(p, "onQuestCompleted", new JsonObject { ["quest_id"] = id });
			}
		}
		Refresh(p, "quests");
	}

	void GiveRewards(Player p, JsonNode rewards)
	{
		State.Give(p, rewards?["resources"]);
		p.Gold += J.L(rewards?["gold"]);
		p.AlliancePoints += J.I(rewards?["alliancePoints"]);
		Refresh(p, "resources", "gold", "power");
		if (rewards?["alliancePoints"] != null) Refresh(p, "alliancePoints");
		AddXp(p, J.I(rewards?["xp"]));
	}

	JsonArray QuestList(Player p, string kind) => kind switch { "Alliance" => p.AllianceQuests, "Vip" => p.VipQuests, _ => p.DailyQuests };

	void SetQuestList(Player p, string kind, JsonArray list)
	{
		if (kind == "Alliance") p.AllianceQuests = list; else if (kind == "Vip") p.VipQuests = list; else p.DailyQuests = list;
	}

	ref Job QuestJob(Player p, string kind)
	{
		if (kind == "Alliance") return ref p.AllianceQuestJob;
		if (kind == "Vip") return ref p.VipQuestJob;
		return ref p.DailyJob;
	}

	JsonObject StartTimedQuest(Player p, string kind, int id)
	{
		var list = QuestList(p, kind);
		var q = list.OfType<JsonObject>().FirstOrDefault(x => J.I(x["id"]) == id);
		if (q == null || J.S(q["status"]) != "available") return J.Err("quest not available");
		if (kind == "Alliance" && p.AllianceId == 0) return J.Err("not in an alliance");
		if (kind == "Vip" && !VipActive(p)) return J.Err("VIP is not active");
		if (QuestJob(p, kind) != null) return J.Err("a quest is in progress");
		q["status"] = "started";
		var job = NewTimer(p, J.D(q["timeNeeded"]), new JsonObject { ["questId"] = id }, j =>
		{
			QuestJob(p, kind) = null;
			q["status"] = "completed";
			Push(p, "on" + kind + "QuestCompleted", new JsonObject { ["questId"] = id });
			Push(p, "onRefresh" + kind + "Quests", list.DeepClone());
		});
		QuestJob(p, kind) = job;
		Push(p, "onRefresh" + kind + "QuestsTimer", TimerNode(job));
		return J.Ok();
	}

	JsonObject CollectTimedQuest(Player p, string kind, int id)
	{
		var list = QuestList(p, kind);
		var q = list.OfType<JsonObject>().FirstOrDefault(x => J.I(x["id"]) == id);
		// a VIP level that completes these quests lets collect all take the ones not done yet
		bool vip = VipActive(p) && Tables.Config["vipLevels"]?[p.VipLevel.ToString()]?["benefits"]?["autoComplete" + kind + "Quests"] != null;
		if (q == null || J.S(q["status"]) != "completed" && !vip) return J.Err("quest not completed");
		if (J.S(q["status"]) == "started" && QuestJob(p, kind) is { } job)
		{
			job.Cancel();
			job.End = DateTime.UtcNow;
			QuestJob(p, kind) = null;
			Push(p, "onRefresh" + kind + "QuestsTimer", TimerNode(job));
		}
		list.Remove(q);
		GiveRewards(p, q["rewards"]);
		Push(p, "onRefresh" + kind + "Quests", list.DeepClone());
		return J.Ok();
	}

	// ---- daily bonus, secret gift, VIP ----

	bool DailyBonusAvailable(Player p) => p.LastBonus.Date < DateTime.UtcNow.Date;

	JsonObject DailyBonusNode(Player p) => new()
	{
		["daysInARow"] = p.DaysInARow, ["available"] = DailyBonusAvailable(p), ["rewards"] = Tables.List("dailyRewards").DeepClone(),
		["rewardId"] = (p.DaysInARow - 1) % Math.Max(1, Tables.List("dailyRewards").Count) + 1,
	};

	JsonObject SecretGiftNode(Player p)
	{
		var gifts = Tables.List("secretGifts");
		var gift = gifts[p.SecretGiftStep % Math.Max(1, gifts.Count)];
		return new JsonObject { ["timeLeft"] = (int)Math.Ceiling(Math.Max(0, (p.SecretGiftAt - DateTime.UtcNow).TotalSeconds)), ["itemId"] = J.S(gift?["itemId"]) ?? "0" };
	}

	static bool VipActive(Player p) => p.VipExpire > DateTime.UtcNow;

	// the points count toward the next level, whose pointsNeeded they pay when it is reached (as the client reads them)
	void AddVipPoints(Player p, int points)
	{
		p.VipPoints += points;
		for (JsonNode next; (next = Tables.Config["vipLevels"]?[(p.VipLevel + 1).ToString()]) != null && p.VipPoints >= J.I(next["pointsNeeded"]); p.VipLevel++)
			p.VipPoints -= J.I(next["pointsNeeded"]);
	}

	JsonObject VipNode(Player p)
	{
		var o = new JsonObject { ["level"] = p.VipLevel, ["points"] = p.VipPoints, ["daysInARow"] = p.DaysInARow, ["nineDaysBonus"] = false };
		if (VipActive(p)) o["expireAt"] = J.Date(p.VipExpire);
		return o;
	}
}
