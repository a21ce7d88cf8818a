// Stand-in for the game's server: gate, login, e-mail accounts, start-up data, social sign-in, tracking and settings routes.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	static Player Me(Session s) => s.Player ?? throw new InvalidOperationException("not logged in");

	/// Sends the named refresh pushes for the player (resources, troops, injured, power, researches, gold, items, user, hero, quests, unread).
	public void Refresh(Player p, params string[] what)
	{
		foreach (var w in what)
			switch (w)
			{
				case "resources": Push(p, "onRefreshResources", State.ResourcesNode(p)); break;
				case "troops": Push(p, "onRefreshTroops", new JsonObject { ["troops"] = State.TroopsNode(p.Troops) }); break;
				case "injured": Push(p, "onRefreshTroopsInjured", new JsonObject { ["troopsInjured"] = State.TroopsNode(p.Injured) }); break;
				case "power": Push(p, "onRefreshPower", new JsonObject { ["power"] = State.Power(p) }); break;
				case "researches": Push(p, "onRefreshResearches", new JsonObject(p.Researches.Select(r => KeyValuePair.Create(r.Key.ToString(), (JsonNode)r.Value)))); break;
				case "gold": Push(p, "onRefreshGold", new JsonObject { ["gold"] = new JsonObject { ["amount"] = p.Gold } }); break;
				case "items": Push(p, "onRefreshItems", new JsonObject { ["items"] = ItemsNode(p) }); break;
				case "user": Push(p, "onRefreshUser", new JsonObject { ["user"] = State.UserNode(p) }); PushMap(p); break;
				case "hero": Push(p, "onRefreshHero", HeroNode(p)); break;
				case "quests": Push(p, "onRefreshQuests", new JsonObject { ["quests"] = QuestsNode(p) }); break;
				case "unread": Push(p, "onRefreshUnreadMessages", State.Unread(p)); break;
				case "bonuses": Push(p, "onRefreshBonuses", BonusesNode(p)); break;
				case "capacities": Push(p, "onRefreshBuildingsCapacities", CapacitiesNode(p)); break;
				case "alliancePoints": Push(p, "onRefreshAlliancePoints", new JsonObject { ["total"] = p.AlliancePoints, ["pointsFromHelping"] = p.HelpPoints }); break;
				case "stamina": Push(p, "onRefreshStamina", new JsonObject { ["amount"] = p.Stamina, ["capacity"] = 10000 }); break;
				case "counters": Push(p, "onRefreshCounters", new JsonObject { ["troopsKilled"] = p.TroopsKilled, ["monstersKilled"] = p.MonstersKilled }); break;
			}
	}

	/// The owned items; a live refresh also sends used-up ones (count 0), which tells the client to drop them.
	static JsonObject ItemsNode(Player p, bool owned = false) => new(p.Items.Where(i => !owned || i.Value > 0).Select(i => KeyValuePair.Create(i.Key, (JsonNode)i.Value)));

	JsonObject HeroNode(Player p) => new()
	{
		["level"] = p.HeroLevel, ["xp"] = p.HeroXp, ["sp"] = p.HeroSp, ["skills"] = p.HeroSkills.DeepClone(),
		["status"] = p.Marches.Any(m => m.Hero != null) ? "marching" : "resting",
	};

	/// Bonuses ({"<bonus type>":value}): each research's "totalBonus" under the bonus type its level names ("bonusType"),
	/// and each hired knight's "bonusValue" under its "bonusType".
	JsonObject BonusesNode(Player p)
	{
		var o = new JsonObject();
		foreach (var r in p.Researches)
		{
			var lvl = Tables.ResearchLevel(r.Key, r.Value);
			if (lvl?["bonusType"] is JsonNode type)
				o[type.ToString()] = J.D(o[type.ToString()]) + J.D(lvl["totalBonus"]);
		}
		foreach (var k in p.Knights.Where(k => k.Value > DateTime.UtcNow))
			if (Tables.Config["knights"]?[k.Key.ToString()] is JsonNode knight)
				o[knight["bonusType"].ToString()] = J.D(o[knight["bonusType"].ToString()]) + J.D(knight["bonusValue"]);
		return o;
	}

	/// BuildingCapacities: "1" hospital beds, "2" barracks slots.
	JsonObject CapacitiesNode(Player p) => new()
	{
		["1"] = p.Buildings.Where(b => b?.Type == 12).Sum(b => J.L(State.Level(12, b.Level)?["capacity"])),
		["2"] = TrainCapacity(p),
	};

	long TrainCapacity(Player p) => J.L(Tables.Start["trainCapacity"], 100) + p.Buildings.Where(b => b?.Type == 10).Sum(b => J.L(State.Level(10, b.Level)?["capacity"]));

	/// Adds hero experience, levelling up through config.hero.levels (skill points as rewards).
	public void AddXp(Player p, int xp)
	{
		if (xp <= 0) return;
		p.HeroXp += xp;
		JsonObject next;
		while ((next = Tables.HeroLevel(p.HeroLevel + 1)) != null && p.HeroXp >= J.I(next["requiredXp"]))
		{
			p.HeroXp -= J.I(next["requiredXp"]);
			p.HeroLevel++;
			p.HeroSp += J.I(next["rewards"]?["sp"]);
		}
		Refresh(p, "hero", "power");
	}

	void RegisterAccountRoutes()
	{
		On("gate.gateHandler.queryEntry", (s, b) =>
		{
			if (ClientVersion != null && Version.TryParse(J.S(b["clientVersion"]), out var v) && v < Version.Parse(ClientVersion))
				return J.Err("client " + v + " is older than " + ClientVersion, 2003);
			return J.Ok(new JsonObject { ["host"] = "127.0.0.1", ["port"] = Port });
		});

		On("connector.entryHandler.entry", (s, b) =>
		{
			string uid = J.S(b["newUid"]) ?? J.S(b["deviceUniqueIdentifier"]);
			string loginType = J.S(b["loginType"]);
			Player p;
			if (loginType == "email")
			{
				p = State.FindByEmail(J.S(b["email"]));
				if (p == null || p.Password != Hash(J.S(b["password"])))
					return J.Err("invalid credentials", 1003);
				State.Bind(p, uid);
			}
			else if (loginType == "facebook" || loginType == "googlePlay")
			{
				string id = J.S(b["loginId"]);
				p = State.Players.FirstOrDefault(o => (loginType == "facebook" ? o.FbId : o.GpId) == id);
				if (p == null)
				{
					p = State.NewPlayer(null);
					if (loginType == "facebook") p.FbId = id; else p.GpId = id;
				}
				State.Bind(p, uid);
			}
			else if (J.B(b["startNewAccount"]))
				State.Bind(p = State.NewPlayer(null), uid);
			else
			{
				p = State.FindByUid(uid);
				if (p == null && State.SignedOut.Contains(uid))
					return J.Err("signed out: sign in or start a new account", 1004);
				p ??= State.NewPlayer(uid);
			}
			s.Player = p;
			return J.Ok(new JsonObject { ["user"] = State.UserNode(p) });
		});

		On("auth.authHandler.register", (s, b) =>
		{
			var p = Me(s);
			string email = J.S(b["email"]), password = J.S(b["password"]);
			if (string.IsNullOrWhiteSpace(email) || !email.Contains('@') || string.IsNullOrEmpty(password))
				return J.Err("invalid e-mail or password");
			var owner = State.FindByEmail(email);
			if (owner != null && owner != p)
				return J.Err("ER_DUP_ENTRY: e-mail " + email + " is already registered");
			p.Email = email;
			p.Password = Hash(password);
			return J.Ok(new JsonObject { ["email"] = email });
		});

		On("auth.authHandler.logOut", (s, b) =>
		{
			var p = Me(s);
			State.SignedOut.UnionWith(p.Uids);
			p.Uids.Clear();
			return J.Ok();
		});

		On("connector.accountHandler.resetPassword", (s, b) =>
		{
			var p = State.FindByEmail(J.S(b["email"]));
			if (p == null) return J.Err("no account with that e-mail");
			p.SystemMessages.Add(new JsonObject { ["id"] = State.NextMessageId(), ["subject"] = "Password reset", ["body"] = "A reset link was sent to " + p.Email, ["read"] = false, ["timestamp"] = J.Date(DateTime.UtcNow) });
			Refresh(p, "unread");
			return J.Ok();
		});

		On("city.cityHandler.initGame", (s, b) =>
		{
			var p = Me(s);
			string md5 = ConfigMd5();
			var reply = J.Ok(new JsonObject { ["configMd5"] = md5 });
			if (J.S(b["configMd5"]) != md5) reply["config"] = Tables.Config.DeepClone();
			// a day's first login earns the VIP points the VIP view promised for it (nineDaysBonus is never set)
			int points = Math.Min(7500, 100 + (p.DaysInARow + 1) * 100);
			if (p.LastLogin.Date < DateTime.UtcNow.Date) AddVipPoints(p, VipActive(p) ? points + 100 + 200 * (points / 1000) : points);
			p.LastLogin = DateTime.UtcNow;
			reply["landmarks"] = Tables.Root["landmarks"]?.DeepClone() ?? new JsonObject();
			reply["device"] = new JsonObject { ["pushNotificationSettings"] = p.PushSettings.DeepClone() };
			reply["player"] = PlayerBlock(p);
			Refresh(p, "resources", "troops", "injured", "power", "researches", "bonuses", "capacities", "quests", "unread", "stamina");
			if (p.ResearchJob != null) Push(p, "onRefreshResearchTimer", TimerNode(p.ResearchJob));
			if (p.TrainJob != null) Push(p, "onRefreshTrainTimer", TimerNode(p.TrainJob));
			return reply;
		});

		On("city.cityHandler.postInitGame", (s, b) =>
		{
			var p = Me(s);
			var reply = J.Ok(new JsonObject { ["bookmarks"] = J.Arr(p.Bookmarks) });
			if (p.BlackMarket != null) reply["blackMarket"] = BlackMarketNode(p);
			Push(p, "onRefreshStorePacks", StorePacks());
			return reply;
		});

		// Social sign-in: links the id to the current account; a linked id elsewhere is reported for the chooser.
		On("city.facebookHandler.connect", (s, b) => Link(Me(s), "facebook", J.S(b["facebookUserId"])));
		On("city.googlePlayHandler.connect", (s, b) => Link(Me(s), "googlePlay", J.S(b["googlePlayUserId"])));
		On("city.facebookHandler.selectAccount", (s, b) => Select(Me(s), "facebook", J.S(b["account"])));
		On("city.googlePlayHandler.selectAccount", (s, b) => Select(Me(s), "googlePlay", J.S(b["account"])));
		On("city.facebookHandler.disconnect", (s, b) => { Me(s).FbId = null; return J.Ok(); });
		On("city.googlePlayHandler.disconnect", (s, b) => { Me(s).GpId = null; return J.Ok(); });
		On("city.googlePlayHandler.switchAccount", (s, b) =>
		{
			var p = Me(s);
			var other = p.PendingLink?.StartsWith("googlePlay:") == true ? State.Players.FirstOrDefault(o => o != p && "googlePlay:" + o.GpId == p.PendingLink) : null;
			if (other == null) return J.Err("no other account");
			foreach (var uid in p.Uids.ToList()) State.Bind(other, uid);
			return J.Ok();
		});
		On("city.googleQuestsHandler.getCompletedQuests", (s, b) => J.Ok(new JsonObject { ["quests"] = new JsonArray() }));
		On("city.googleQuestsHandler.start", (s, b) => J.Ok());
		On("city.googleQuestsHandler.collect", (s, b) => J.Err("quest not completed"));

		// Tracking: accepted and counted per route.
		foreach (var route in new[] { "onboarding", "tutorial", "logGooglePlayServices" })
			On("city.trackingHandler." + route, (s, b) => Track(s, route, b));
		On("city.trackingHandler.rateMyApp", (s, b) =>
		{
			Me(s).RatedApp = J.S(b["rated"]);
			return Track(s, "rateMyApp", b);
		});
		On("city.trackingHandler.store", (s, b) =>
		{
			if (b["receipt"] != null || b["purchaseData"] != null || b["paymentId"] != null)
				return Refuse(s, "store", b);
			return Track(s, "store", b);
		});
		On("city.paymentsHandler.validateTransaction", (s, b) => Refuse(s, "validateTransaction", b));
		On("city.couponsHandler.validate", (s, b) => Refuse(s, "coupon", b));

		On("city.cityHandler.changePushNotificationSettings", (s, b) =>
		{
			var p = Me(s);
			foreach (var kv in J.Pairs(b["pushNotificationSettings"])) p.PushSettings[kv.Key] = J.S(kv.Value);
			return J.Ok();
		});
		On("city.cityHandler.getFaq", (s, b) => J.Ok(new JsonObject { ["faq"] = Tables.List("faq").DeepClone() }));

		// Referrals and gifted gold between friends.
		On("city.facebookHandler.setReferrer", (s, b) =>
		{
			var p = Me(s);
			string code = J.S(b["referralCode"]);
			var referrer = State.Players.FirstOrDefault(o => o.ReferralCode == code);
			if (referrer == p) return J.Err("User cannot refer himself");
			if (referrer == null || p.Referrer != null) return J.Err("Invalid referral code");
			if (State.Players.Count(o => o.Referrer == code) >= J.I(Tables.Section("economy")["maxReferrals"], 20)) return J.Err("max number of referrals reached");
			p.Referrer = code;
			ReferralReward(p, 1);
			return J.Ok(new JsonObject { ["referrer"] = new JsonObject { ["id"] = referrer.Id, ["name"] = referrer.Name } });
		});
		On("city.facebookHandler.getReferrals", (s, b) =>
		{
			var p = Me(s);
			return J.Ok(new JsonObject { ["referrals"] = J.Arr(State.Players.Where(o => o.Referrer == p.ReferralCode).Select(o => { var n = ReferralNode(o); n["castleLevel"] = o.Castle?.Level ?? 1; return (JsonNode)n; })) });
		});
		On("city.facebookHandler.logInviteRequest", (s, b) => Track(s, "invite", b));
		On("city.facebookHandler.getGoldSent", (s, b) => J.Ok(new JsonObject { ["goldSent"] = GoldSent(Me(s)) }));
		On("city.facebookHandler.sendGold", (s, b) =>
		{
			var p = Me(s);
			foreach (var fb in (J.Node(b["fbUsers"]) as JsonArray ?? new JsonArray()).Select(x => J.S(x)))
			{
				if (p.FbGoldSent.TryGetValue(fb, out var at) && at > DateTime.UtcNow) continue;
				p.FbGoldSent[fb] = DateTime.UtcNow.AddSeconds(Scaled(86400));
				var friend = State.Players.FirstOrDefault(o => o.FbId == fb);
				if (friend == null) continue;
				friend.FbGoldReceived.Add((p.FbId ?? p.Id.ToString(), DateTime.UtcNow));
				Push(friend, "onFbGoldReceived", new JsonObject { ["fbSenderId"] = p.FbId ?? p.Id.ToString(), ["fbName"] = J.S(b["fbName"]) ?? p.Name });
			}
			return J.Ok(new JsonObject { ["goldSent"] = GoldSent(p) });
		});
		On("city.facebookHandler.collectGoldReceived", (s, b) =>
		{
			var p = Me(s);
			int count = p.FbGoldReceived.Count;
			p.Gold += count * J.L(Tables.Section("economy")["fbGiftGold"], 5);
			p.FbGoldCollected += count;
			p.FbGoldReceived.Clear();
			Refresh(p, "gold");
			return J.Ok(new JsonObject { ["collectCount"] = count });
		});
	}

	// A player as the referral windows show him: name, alliance acronym and castle level.
	/// The referral reward of a castle level (referralRewards, level 1 when the code is entered): the code's owner and the
	/// player who entered it have its gold and the report of it (the code's owner as its sender).
	void ReferralReward(Player referred, int level)
	{
		var referrer = State.Players.FirstOrDefault(o => o.ReferralCode == referred.Referrer);
		if (referrer == null || Tables.Config["referralRewards"]?[level.ToString()] is not JsonObject reward) return;
		long gold = J.L(reward["gold"]);
		foreach (var o in new[] { referrer, referred })
		{
			o.Gold += gold;
			Refresh(o, "gold");
			Report(o, "acceptedInvite", new JsonObject { ["sender"] = ReferralNode(referrer), ["receiver"] = ReferralNode(referred), ["castleLevel"] = level, ["gold"] = gold });
		}
	}

	JsonObject ReferralNode(Player o) => new JsonObject { ["id"] = o.Id, ["name"] = o.Name, ["allianceAcronym"] = State.Alliance(o.AllianceId)?.Acronym ?? "", ["castle"] = new JsonObject { ["level"] = o.Castle?.Level ?? 1 } };

	JsonArray GoldSent(Player p) => J.Arr(p.FbGoldSent.Where(x => x.Value > DateTime.UtcNow).Select(x => (JsonNode)new JsonObject { ["receiverId"] = x.Key, ["timeLeft"] = (int)(x.Value - DateTime.UtcNow).TotalSeconds }));

	JsonObject Link(Player p, string kind, string id)
	{
		if (string.IsNullOrEmpty(id)) return J.Err("missing id");
		var other = State.Players.FirstOrDefault(o => o != p && (kind == "facebook" ? o.FbId : o.GpId) == id);
		p.PendingLink = kind + ":" + id;
		if (other == null)
		{
			if (kind == "facebook") p.FbId = id; else p.GpId = id;
			return J.Ok();
		}
		return J.Ok(new JsonObject { [kind] = new JsonObject { ["name"] = other.Name, ["power"] = State.Power(other), ["k"] = other.K } });
	}

	/// The player picks the device's ("mobile") account or the one linked to the social id.
	JsonObject Select(Player p, string kind, string account)
	{
		if (p.PendingLink?.StartsWith(kind + ":") != true) return J.Err("nothing to select");
		string id = p.PendingLink.Substring(kind.Length + 1);
		var other = State.Players.FirstOrDefault(o => o != p && (kind == "facebook" ? o.FbId : o.GpId) == id);
		if (account == "mobile" || other == null)
		{
			if (other != null) { if (kind == "facebook") other.FbId = null; else other.GpId = null; }
			if (kind == "facebook") p.FbId = id; else p.GpId = id;
			return J.Ok();
		}
		foreach (var uid in p.Uids.ToList()) State.Bind(other, uid);
		return J.Ok(new JsonObject { ["reload"] = true });
	}

	JsonObject Track(Session s, string what, JsonObject body)
	{
		if (s.Player != null) s.Player.Tracking[what] = s.Player.Tracking.GetValueOrDefault(what) + 1;
		return J.Ok();
	}

	JsonObject Refuse(Session s, string what, JsonObject body)
	{
		State.Payments.Add(new JsonObject { ["what"] = what, ["player"] = s.Player?.Id, ["body"] = body.DeepClone() });
		return J.Err(what == "coupon" ? "Invalid coupon code" : "purchase not verified");
	}

	string m_ConfigMd5;
	string ConfigMd5() => m_ConfigMd5 ??= Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Tables.Config.ToJsonString()))).ToLowerInvariant();

	/// The store's packs; a promo pack (one with a duration) runs that long from the server's start, counting down to its end.
	JsonArray StorePacks()
	{
		var packs = Tables.List("storePacks").DeepClone().AsArray();
		foreach (var pack in packs.OfType<JsonObject>().Where(x => x["duration"] != null))
		{
			double duration = Scaled(J.D(pack["duration"]));
			var end = Started.AddSeconds(duration);
			pack["duration"] = (int)duration;
			pack["timeLeft"] = (int)Math.Max(0, (end - DateTime.UtcNow).TotalSeconds);
			pack["endAt"] = J.Date(end);
		}
		return packs;
	}

	static string Hash(string password) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("salt:" + password)));

	/// The initGame "player" block (GameManager.InitData.cs reads it key by key).
	JsonObject PlayerBlock(Player p)
	{
		State.Settle(p);
		var buildings = new JsonArray();
		for (int g = 0; g < p.Buildings.Length; g++)
			buildings.Add(p.Buildings[g] == null ? new JsonObject() : new JsonObject { ["type"] = p.Buildings[g].Type, ["level"] = p.Buildings[g].Level });
		var o = new JsonObject
		{
			["countryCode"] = p.CountryCode,
			["tutorialTypes"] = new JsonArray(),
			["onboardingType"] = p.OnboardingType,
			["shouldShowRateMyApp"] = p.RatedApp != "yes" && p.RatedApp != "no",
			["shouldShowFacebookLike"] = !p.LikedPage,
			["referralCode"] = p.ReferralCode,
			["counters"] = new JsonObject { ["troopsKilled"] = p.TroopsKilled, ["monstersKilled"] = p.MonstersKilled },
			["boosts"] = ActiveBoosts(p),
			["vip"] = VipNode(p),
			["helpsRequested"] = HelpRequestsFor(p),
			["repetitiveQuestsTimer"] = new JsonObject { ["refreshAt"] = J.Unix(DateTime.UtcNow.Date.AddDays(1)) },
			["supplies"] = J.Arr(p.Supplies),
			["presets"] = p.Presets.DeepClone(),
			["equipment"] = J.Arr(p.Equipment),
			["hero"] = HeroNode(p),
			["buildings"] = buildings,
			["items"] = ItemsNode(p, true),
			["dailyBonus"] = DailyBonusNode(p),
			["gold"] = new JsonObject { ["amount"] = p.Gold },
			["trainCapacity"] = TrainCapacity(p),
			["dailyQuests"] = p.DailyQuests.DeepClone(),
			["allianceQuests"] = p.AllianceQuests.DeepClone(),
			["vipQuests"] = p.VipQuests.DeepClone(),
			["activeMarches"] = J.Arr(p.Marches.Where(m => m.Phase != "gathering").Select(m => (JsonNode)m.Node(this))),
			["incomingMarches"] = IncomingFor(p),
			["gatherings"] = J.Arr(p.Marches.Where(m => m.Phase == "gathering").Select(m => (JsonNode)GatheringNode(m))),
			["secretGift"] = SecretGiftNode(p),
			["event"] = EventNode(p, "event"),
			["allianceEvent"] = EventNode(p, "allianceEvent"),
			// a gift waits a day from when it was sent, as the client counts it (FBGoldReceived)
			["fbGoldReceived"] = J.Arr(p.FbGoldReceived.Select(x => (JsonNode)new JsonObject
			{
				["senderId"] = x.Sender, ["sentOn"] = J.Date(x.SentOn), ["timeLeft"] = (int)Math.Max(0, (x.SentOn.AddDays(1) - DateTime.UtcNow).TotalSeconds), ["collected"] = "no",
			})),
			["fbGoldCollected"] = p.FbGoldCollected,
			["alliancePoints"] = new JsonObject { ["total"] = p.AlliancePoints, ["pointsFromHelping"] = p.HelpPoints },
			["blockedUsers"] = J.Arr(p.Blocked.Values),
			["stamina"] = new JsonObject { ["amount"] = p.Stamina, ["capacity"] = 10000 },
			["rallies"] = RalliesFor(p, true),
			["defensiveRallies"] = RalliesFor(p, false),
			["reinforcements"] = new JsonObject { ["activeMarches"] = J.Arr(p.Marches.Where(m => m.Type == 11 && m.Phase == "stationed").Select(m => (JsonNode)ReinforcementNode(m))) },
			["knights"] = J.Arr(p.Knights.Where(k => k.Value > DateTime.UtcNow).Select(k => (JsonNode)new JsonObject { ["id"] = k.Key, ["finishAt"] = J.Date(k.Value) })),
			["bookmarkCapacity"] = p.BookmarkCapacity,
		};
		if (p.Email != null) o["accountEmail"] = p.Email;
		if (p.FbId != null) o["fbUserId"] = p.FbId;
		if (State.Players.FirstOrDefault(x => p.Referrer != null && x.ReferralCode == p.Referrer) is { } referrer) o["referrer"] = ReferralNode(referrer);
		o["embassy"] = EmbassyNode(p);
		if (KvkKingdoms().Contains(p.K)) o["kingdomEvent"] = KvkEventNode(p);
		var a = State.Alliance(p.AllianceId);
		if (a != null)
		{
			o["allianceGiftLevel"] = new JsonObject { ["level"] = a.GiftLevel, ["points"] = a.GiftPoints, ["pointsRequired"] = a.GiftLevel * 100 };
			if (p.AllianceGifts.Count > 0) o["allianceGifts"] = J.Arr(p.AllianceGifts.Select(GiftNode));
		}
		for (int i = 1; i <= 2; i++)
			if (p.Builders[i] != null) o["upgrade" + (i == 1 ? "" : "2") + "Timer"] = TimerNode(p.Builders[i]);
		if (p.HealJob != null) o["healTroopsTimer"] = TimerNode(p.HealJob);
		if (p.EquipJob != null) o["upgradeEquipmentTimer"] = TimerNode(p.EquipJob);
		if (p.SupplyJob != null) o["upgradeSupplyTimer"] = TimerNode(p.SupplyJob);
		if (p.DailyJob != null) o["dailyQuestsTimer"] = TimerNode(p.DailyJob);
		if (p.AllianceQuestJob != null) o["allianceQuestsTimer"] = TimerNode(p.AllianceQuestJob);
		if (p.VipQuestJob != null) o["vipQuestsTimer"] = TimerNode(p.VipQuestJob);
		return o;
	}
}
