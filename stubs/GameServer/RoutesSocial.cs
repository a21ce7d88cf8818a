// Stand-in for the game's server: alliances, mail, chat, blocking, leaderboards and events.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	const int Leader = 5, MaxMembers = 50;

	JsonObject MessageNode(Player from, string body, JsonObject extra = null)
	{
		var details = new JsonObject
		{
			["avatarId"] = from.AvatarId, ["side"] = from.Side, ["vipLevel"] = VipActive(from) ? from.VipLevel : 0, ["k"] = from.K,
			["countryCode"] = from.CountryCode, ["allianceId"] = from.AllianceId, ["allianceStatus"] = State.Alliance(from.AllianceId)?.Status ?? "",
			["titleId"] = Titles.GetValueOrDefault(from.K)?.FirstOrDefault(t => t.Value == from.Id).Key ?? 0,
		};
		if (State.Alliance(from.AllianceId) is { } a) details["allianceAcronym"] = a.Acronym;
		var o = new JsonObject { ["id"] = State.NextMessageId(), ["playerId"] = from.Id, ["playerName"] = from.Name, ["body"] = body ?? "", ["timestamp"] = J.Date(DateTime.UtcNow), ["playerDetails"] = details, ["readBy"] = new JsonArray(from.Id) };
		foreach (var kv in extra ?? new JsonObject()) o[kv.Key] = kv.Value?.DeepClone();
		return o;
	}

	JsonObject ConversationNode(Conversation c, Player viewer)
	{
		var messages = new JsonArray();
		foreach (var m in c.Messages)
		{
			var n = (JsonObject)m.DeepClone();
			n["read"] = ((JsonArray)m["readBy"]).Any(x => J.I(x) == viewer.Id);
			n.Remove("readBy");
			messages.Add(n);
		}
		var o = new JsonObject
		{
			["id"] = c.Id, ["subject"] = c.Subject, ["messages"] = messages,
			["members"] = J.Arr(c.Members.Select(State.Find).Where(m => m != null).Select(m => (JsonNode)new JsonObject { ["id"] = m.Id, ["name"] = m.Name, ["allianceAcronym"] = State.Alliance(m.AllianceId)?.Acronym })),
			["details"] = new JsonObject { ["type"] = c.Type, ["allianceId"] = c.AllianceId, ["allianceName"] = State.Alliance(c.AllianceId)?.Name ?? "", ["allianceAcronym"] = State.Alliance(c.AllianceId)?.Acronym ?? "" },
		};
		if (c.AllianceId != 0 && c.Type == "default") o["allianceId"] = c.AllianceId;
		return o;
	}

	/// Adds a message to a conversation and tells the other members.
	void Post(Conversation c, Player from, string body)
	{
		c.Messages.Insert(0, MessageNode(from, body));
		foreach (var m in c.Members.Where(id => id != from.Id).Select(State.Find).Where(m => m != null && !m.Blocked.ContainsKey(from.Id)))
		{
			c.Unread.Add(m.Id);
			Push(m, "onNewMessage", new JsonObject { ["sender"] = new JsonObject { ["id"] = from.Id, ["name"] = from.Name }, ["conversationId"] = c.Id });
			Refresh(m, "unread");
		}
	}

	Conversation Invite(Alliance a, Player from, Player to, string type)
	{
		var c = State.NewConversation(a.Name, new[] { from.Id, to.Id });
		c.AllianceId = a.Id;
		c.Type = type;
		Post(c, from, a.Name + " [" + a.Acronym + "]");
		return c;
	}

	void JoinAlliance(Player p, Alliance a)
	{
		if (!p.EverInAlliance) p.Gold += J.L(Tables.Section("economy")["firstAllianceGold"], 100);
		p.AllianceId = a.Id;
		p.AllianceRank = 1;
		p.EverInAlliance = true;
		a.Members.Add(p.Id);
		a.Applications.Remove(p.Id);
		a.Invites.Remove(p.Id);
		foreach (var other in State.Alliances) { other.Applications.Remove(p.Id); other.Invites.Remove(p.Id); }
		Refresh(p, "user", "gold");
		Push(p, "onRefreshAllianceGiftLevel", GiftLevel(a));
		CheckQuests(p);
	}

	void LeaveAlliance(Player p)
	{
		var a = State.Alliance(p.AllianceId);
		a?.Members.Remove(p.Id);
		p.AllianceId = 0;
		p.AllianceRank = 0;
		p.AllianceGifts.Clear();
		Refresh(p, "user");
		if (a != null && a.Members.Count == 0) State.Alliances.Remove(a);
	}

	/// A gift for every member (from monster kills and alliance purchases); the alliance gains gift points.
	public void GiveAllianceGift(Player from, int giftType)
	{
		var a = State.Alliance(from.AllianceId);
		if (a == null) return;
		int points = J.I(Tables.Config["allianceGifts"]?[giftType.ToString()]?["points"]);
		a.GiftPoints += points;
		bool up = a.GiftPoints >= a.GiftLevel * 100;
		if (up) { a.GiftPoints -= a.GiftLevel * 100; a.GiftLevel++; }
		foreach (var m in MembersOf(a.Id))
		{
			if (up) Report(m, "allianceGiftLevel", new JsonObject { ["level"] = a.GiftLevel });
			var gift = new JsonObject
			{
				["id"] = State.NextMessageId(), ["giftType"] = giftType, ["level"] = a.GiftLevel, ["name"] = from.Name, ["points"] = points, ["status"] = "available",
				["expireAt"] = J.Date(DateTime.UtcNow.AddSeconds(Scaled(86400))), ["hiddenReward"] = new JsonObject { ["itemId"] = giftType >= 3 ? "2" : "1" },
			};
			m.AllianceGifts.Add(gift);
			Push(m, "onRefreshAllianceGift", GiftNode(gift));
			Push(m, "onRefreshAllianceGiftLevel", GiftLevel(a));
		}
	}

	static JsonObject GiftLevel(Alliance a) => new() { ["level"] = a.GiftLevel, ["points"] = a.GiftPoints, ["pointsRequired"] = a.GiftLevel * 100 };

	static JsonObject GiftNode(JsonObject g)
	{
		var o = (JsonObject)g.DeepClone();
		var reward = o["hiddenReward"];
		o.Remove("hiddenReward");
		if (J.S(g["status"]) == "collected") o["reward"] = reward?.DeepClone();
		if (J.S(g["status"]) == "available" && DateTime.Parse(J.S(g["expireAt"])).ToUniversalTime() < DateTime.UtcNow) o["status"] = "expired";
		return o;
	}

	JsonObject CollectGift(Player p, JsonObject g)
	{
		g["status"] = "collected";
		string item = J.S(g["hiddenReward"]?["itemId"]);
		if (item != null) p.Items[item] = p.Item(item) + 1;
		Refresh(p, "items");
		return GiftNode(g);
	}

	void RegisterSocialRoutes()
	{
		RegisterItemRoutes();

		On("city.allianceHandler.checkName", (s, b) => J.Ok(new JsonObject { ["nameTaken"] = State.Alliances.Any(a => string.Equals(a.Name, J.S(b["name"]), StringComparison.OrdinalIgnoreCase)) }));
		On("city.allianceHandler.checkAcronym", (s, b) => J.Ok(new JsonObject { ["acronymTaken"] = State.Alliances.Any(a => string.Equals(a.Acronym, J.S(b["acronym"]), StringComparison.OrdinalIgnoreCase)) }));

		On("city.allianceHandler.createAlliance", (s, b) =>
		{
			var p = Me(s);
			string name = J.S(b["name"])?.Trim(), acronym = J.S(b["acronym"])?.Trim();
			if (p.AllianceId != 0) return J.Err("Player is already in an alliance");
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(acronym) || acronym.Length > 4) return J.Err("invalid name or acronym");
			if (State.Alliances.Any(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(a.Acronym, acronym, StringComparison.OrdinalIgnoreCase)))
				return J.Err("ER_DUP_ENTRY: name or acronym taken");
			if (!PayGold(p, J.L(Tables.Section("economy")["allianceCreateGold"]))) return Short("gold");
			var a = State.NewAlliance(name, acronym, p);
			JoinAlliance(p, a);
			p.AllianceRank = Leader;
			Refresh(p, "user");
			return J.Ok(new JsonObject { ["alliance"] = State.AllianceNode(a) });
		});

		On("city.cityHandler.getAlliances", (s, b) => J.Ok(new JsonObject { ["alliances"] = J.Arr(State.Alliances.Select(a => (JsonNode)State.AllianceNode(a))) }));
		On("city.allianceHandler.getByName", (s, b) =>
		{
			string key = J.S(b["name"]) ?? "";
			return J.Ok(new JsonObject { ["alliances"] = J.Arr(State.Alliances.Where(a => a.Name.Contains(key, StringComparison.OrdinalIgnoreCase) || a.Acronym.Contains(key, StringComparison.OrdinalIgnoreCase)).Select(a => (JsonNode)State.AllianceNode(a))) });
		});
		On("city.cityHandler.getAlliance", (s, b) =>
		{
			var a = State.Alliance(Me(s).AllianceId);
			return a == null ? J.Err("not in an alliance") : J.Ok(new JsonObject { ["alliance"] = State.AllianceNode(a) });
		});
		On("city.cityHandler.getAllianceMembers", (s, b) => J.Ok(new JsonObject { ["members"] = J.Arr(MembersOf(Me(s).AllianceId).Select(m => (JsonNode)State.MemberNode(m))) }));

		On("city.allianceHandler.join", (s, b) =>
		{
			var p = Me(s);
			var a = b["id"] != null ? State.Alliance(J.I(b["id"])) : State.Alliances.FirstOrDefault(x => string.Equals(x.Acronym, J.S(b["allianceAcronym"]), StringComparison.OrdinalIgnoreCase));
			if (a == null) return J.Err("Alliance not found");
			if (p.AllianceId != 0) return J.Err("Player is already in an alliance");
			if (a.Status != "open" && !a.Invites.Contains(p.Id)) return J.Err("Alliance is closed");
			if (a.Members.Count >= MaxMembers) return J.Err("Alliance is full");
			JoinAlliance(p, a);
			return J.Ok();
		});

		On("city.allianceHandler.leave", (s, b) =>
		{
			var p = Me(s);
			var a = State.Alliance(p.AllianceId);
			if (a == null) return J.Err("not in an alliance");
			if (Kings.ContainsValue(p)) return J.Err("King cannot leave alliance");
			if (p.AllianceRank == Leader && a.Members.Count > 1)
			{
				var heir = MembersOf(a.Id).Where(m => m != p).OrderByDescending(m => m.AllianceRank).First();
				heir.AllianceRank = Leader;
				a.LeaderId = heir.Id;
				Refresh(heir, "user");
			}
			LeaveAlliance(p);
			return J.Ok();
		});

		On("city.allianceHandler.kick", (s, b) =>
		{
			var p = Me(s);
			var m = State.Find(J.I(b["memberId"]));
			if (m == null || m.AllianceId != p.AllianceId || p.AllianceId == 0 || m.AllianceRank >= p.AllianceRank) return J.Err("cannot kick this member");
			LeaveAlliance(m);
			return J.Ok();
		});

		On("city.allianceHandler.setUserRank", (s, b) =>
		{
			var p = Me(s);
			var m = State.Find(J.I(b["memberId"]));
			int rank = J.I(b["newRank"]);
			if (m == null || m == p || m.AllianceId != p.AllianceId || p.AllianceId == 0 || m.AllianceRank >= p.AllianceRank || rank < 1 || rank > Leader) return J.Err("cannot change this member's rank");
			if (rank == Leader)
			{
				if (p.AllianceRank != Leader) return J.Err("only the leader can transfer leadership");
				p.AllianceRank = Leader - 1;
				State.Alliance(p.AllianceId).LeaderId = m.Id;
				Refresh(p, "user");
			}
			else if (rank >= p.AllianceRank) return J.Err("rank too high");
			m.AllianceRank = rank;
			Refresh(m, "user");
			return J.Ok();
		});

		On("city.allianceHandler.setStatus", (s, b) =>
		{
			var p = Me(s);
			var a = State.Alliance(p.AllianceId);
			if (a == null || p.AllianceRank < 4) return J.Err("not allowed");
			string status = J.S(b["status"]);
			a.Status = status == "open" || status == "closed" || status == "join" ? status : a.Status == "open" ? "closed" : "open";
			return J.Ok(new JsonObject { ["status"] = a.Status });
		});

		On("city.allianceHandler.setCountryCode", (s, b) =>
		{
			var p = Me(s);
			var a = State.Alliance(p.AllianceId);
			if (a == null || p.AllianceRank < 4) return J.Err("not allowed");
			a.CountryCode = J.S(b["code"]) ?? a.CountryCode;
			return J.Ok();
		});

		On("city.allianceHandler.invites", (s, b) =>
		{
			var a = State.Alliance(Me(s).AllianceId);
			return J.Ok(new JsonObject { ["invites"] = J.Arr((a?.Invites ?? new List<int>()).Select(State.Find).Where(x => x != null).Select(x => (JsonNode)InviteRow(x, a))) });
		});
		On("city.allianceHandler.applications", (s, b) =>
		{
			var a = State.Alliance(Me(s).AllianceId);
			return J.Ok(new JsonObject { ["applications"] = J.Arr((a?.Applications ?? new List<int>()).Select(State.Find).Where(x => x != null).Select(x => (JsonNode)InviteRow(x, a, false))) });
		});

		// Officers: invite | accept (application) | reject (application) | cancel (invite).
		On("city.allianceHandler.allianceManagement", (s, b) =>
		{
			var p = Me(s);
			var a = State.Alliance(p.AllianceId);
			var u = State.Find(J.I(b["userId"]));
			if (a == null || u == null || p.AllianceRank < 3) return J.Err("not allowed");
			switch (J.S(b["action"]))
			{
				case "invite":
					if (u.Blocked.ContainsKey(p.Id)) return J.Err("invite fail due to user has blocked you");
					if (u.AllianceId != 0) return J.Err("Player is already in an alliance");
					if (a.Invites.Count >= MaxMembers) return J.Err("invite fail due to alliance list is already full");
					if (!a.Invites.Contains(u.Id)) a.Invites.Add(u.Id);
					a.Invited[u.Id] = (p.Id, DateTime.UtcNow);
					Invite(a, p, u, "invite");
					return J.Ok();
				case "accept":
					if (!a.Applications.Contains(u.Id)) return J.Err("no such application");
					if (u.AllianceId != 0) { a.Applications.Remove(u.Id); return J.Err("Player is already in an alliance"); }
					JoinAlliance(u, a);
					Invite(a, p, u, "accept");
					return J.Ok();
				case "reject":
					if (!a.Applications.Remove(u.Id)) return J.Err("no such application");
					Invite(a, p, u, "reject");
					return J.Ok();
				case "cancel":
					return a.Invites.Remove(u.Id) ? J.Ok() : J.Err("no such invite");
			}
			return J.Err("unknown action");
		});

		// Players: apply | accept (invite) | reject (invite).
		On("city.allianceHandler.playerManagement", (s, b) =>
		{
			var p = Me(s);
			var a = State.Alliance(J.I(b["allianceId"]));
			if (a == null) return J.Err("Alliance not found");
			switch (J.S(b["action"]))
			{
				case "apply":
					if (p.AllianceId != 0) return J.Err("Player is already in an alliance");
					if (a.Applications.Count >= MaxMembers) return J.Err("cannot apply due to alliance applications list full");
					if (!a.Applications.Contains(p.Id)) a.Applications.Add(p.Id);
					return J.Ok();
				case "accept":
					if (p.AllianceId != 0) return J.Err("Player is already in an alliance");
					if (!a.Invites.Contains(p.Id)) return J.Err("no invite from this alliance");
					JoinAlliance(p, a);
					return J.Ok();
				case "reject":
					return a.Invites.Remove(p.Id) ? J.Ok() : J.Err("no invite from this alliance");
			}
			return J.Err("unknown action");
		});

		On("city.allianceHandler.collectGift", (s, b) =>
		{
			var p = Me(s);
			var g = p.AllianceGifts.FirstOrDefault(x => J.I(x["id"]) == J.I(b["id"]) && J.S(GiftNode(x)["status"]) == "available");
			return g == null ? J.Err("gift not available") : J.Ok(CollectGift(p, g));
		});
		On("city.allianceHandler.collectAllGifts", (s, b) =>
		{
			var p = Me(s);
			var collected = p.AllianceGifts.Where(x => J.S(GiftNode(x)["status"]) == "available").ToList().Select(g => (JsonNode)CollectGift(p, g));
			return J.Ok(new JsonObject { ["collectedGifts"] = J.Arr(collected.ToList()) });
		});
		On("city.allianceHandler.clearGift", (s, b) => Me(s).AllianceGifts.RemoveAll(x => J.I(x["id"]) == J.I(b["id"]) && J.S(GiftNode(x)["status"]) != "available") > 0 ? J.Ok() : J.Err("gift cannot be cleared"));
		On("city.allianceHandler.clearExpiredGifts", (s, b) => { Me(s).AllianceGifts.RemoveAll(x => J.S(GiftNode(x)["status"]) != "available"); return J.Ok(); });

		On("city.allianceHandler.eventMembers", (s, b) => EventMembers(Me(s)));
		On("city.allianceHandler.kvkEventMembers", (s, b) =>
		{
			var p = Me(s);
			var members = MembersOf(p.AllianceId).Where(m => KvkKingdoms().Contains(m.K) && KvkPoints(m) > 0).OrderByDescending(KvkPoints);
			return J.Ok(new JsonObject { ["members"] = J.Arr(members.Select(m => (JsonNode)new JsonObject { ["id"] = m.Id, ["name"] = m.Name, ["points"] = KvkPoints(m), ["avatarId"] = m.AvatarId })) });
		});
		foreach (var r in new[] { "city.allianceHandler.getEventsHistory", "city.cityHandler.getEventsHistory", "city.cityHandler.getKingdomEventsHistory" })
			On(r, (s, b) => J.Ok(new JsonObject { ["events"] = J.Arr(Me(s).Reports.Where(x => J.S(x["type"])?.EndsWith("ventPrize") == true)) }));

		// Mail.
		On("city.cityHandler.getInbox", (s, b) =>
		{
			var p = Me(s);
			return J.Ok(new JsonObject
			{
				["conversations"] = new JsonObject(State.Conversations.Where(c => c.Members.Contains(p.Id)).Select(c => KeyValuePair.Create(c.Id.ToString(), (JsonNode)ConversationNode(c, p)))),
				["systemMessages"] = new JsonObject(p.SystemMessages.Select(m => KeyValuePair.Create(J.S(m["id"]), m.DeepClone()))),
			});
		});
		On("city.messagesHandler.startConversation", (s, b) =>
		{
			var p = Me(s);
			int to = J.I(b["recipientId"]);
			Conversation c;
			if (to == 0)
			{
				if (p.AllianceId == 0) return J.Err("not in an alliance");
				c = State.NewConversation(J.S(b["subject"]) ?? "", State.Alliance(p.AllianceId).Members);
				c.AllianceId = p.AllianceId;
			}
			else
			{
				var r = State.Find(to);
				if (r == null || r == p) return J.Err("unknown recipient");
				if (r.Blocked.ContainsKey(p.Id)) return J.Err("recipient has blocked you");
				c = State.NewConversation(J.S(b["subject"]) ?? "", new[] { p.Id, to });
			}
			Post(c, p, J.S(b["body"]));
			return J.Ok(new JsonObject { ["conversationId"] = c.Id });
		});
		On("city.messagesHandler.replyToConversation", (s, b) =>
		{
			var p = Me(s);
			var c = State.Conversation(J.I(b["conversation_id"]));
			if (c == null || !c.Members.Contains(p.Id)) return J.Err("no such conversation");
			Post(c, p, J.S(b["body"]));
			return J.Ok();
		});
		On("city.messagesHandler.readConversation", (s, b) =>
		{
			var p = Me(s);
			var c = State.Conversation(J.I(b["conversationId"]));
			if (c == null || !c.Members.Contains(p.Id)) return J.Err("no such conversation");
			c.Unread.Remove(p.Id);
			foreach (var m in c.Messages) if (((JsonArray)m["readBy"]).All(x => J.I(x) != p.Id)) ((JsonArray)m["readBy"]).Add(p.Id);
			return J.Ok(new JsonObject { ["conversation"] = ConversationNode(c, p) });
		});
		On("city.messagesHandler.leaveConversation", (s, b) =>
		{
			var p = Me(s);
			var c = State.Conversation(J.I(b["conversationId"]));
			if (c == null || !c.Members.Remove(p.Id)) return J.Err("no such conversation");
			c.Unread.Remove(p.Id);
			if (c.Members.Count == 0) State.Conversations.Remove(c);
			Refresh(p, "unread");
			return J.Ok();
		});
		On("city.messagesHandler.deleteMessages", (s, b) =>
		{
			var p = Me(s);
			var ids = (J.Node(b["ids"]) as JsonArray ?? new JsonArray()).Select(x => J.I(x)).ToHashSet();
			int removed = J.S(b["type"]) == "conversation"
				? State.Conversations.Where(c => ids.Contains(c.Id) && c.Members.Remove(p.Id)).ToList().Count
				: p.Reports.RemoveAll(r => ids.Contains(J.I(r["id"]))) + p.SystemMessages.RemoveAll(m => ids.Contains(J.I(m["id"])));
			State.Conversations.RemoveAll(c => c.Members.Count == 0);
			Refresh(p, "unread");
			return J.Ok(new JsonObject { ["deleted"] = removed });
		});
		On("city.messagesHandler.readSystemMessage", (s, b) => MarkRead(Me(s), Me(s).SystemMessages, J.I(b["messageId"])));
		On("city.cityHandler.getReports", (s, b) => J.Ok(new JsonObject { ["reports"] = J.Arr(Me(s).Reports) }));
		On("city.messagesHandler.readReport", (s, b) => MarkRead(Me(s), Me(s).Reports, J.I(b["reportId"])));
		On("city.messagesHandler.blockUser", (s, b) =>
		{
			var p = Me(s);
			var u = State.Find(J.I(b["userId"]));
			if (u == null || u == p) return J.Err("unknown player");
			p.Blocked[u.Id] = new JsonObject { ["id"] = u.Id, ["userName"] = u.Name, ["allianceAcronym"] = State.Alliance(u.AllianceId)?.Acronym ?? "" };
			return J.Ok();
		});
		On("city.messagesHandler.unblockUser", (s, b) => Me(s).Blocked.Remove(J.I(b["userId"])) ? J.Ok() : J.Err("player is not blocked"));

		// Chat: kingdom, alliance and language channels; the last 50 lines are kept per channel.
		On("chat.chatHandler.joinChannel", (s, b) =>
		{
			var p = Me(s);
			string ch = J.S(b["channelId"]) ?? "";
			if (ch == "") return J.Err("missing channel");
			if (ch.StartsWith("alliance_") && ch != "alliance_" + p.AllianceId) return J.Err("not a member of this alliance");
			s.Channels.Add(ch);
			return J.Ok(new JsonObject { ["channelHistory"] = J.Arr(History(p, ch).Where(m => !p.Blocked.ContainsKey(J.I(m["playerId"])))) });
		});
		On("chat.chatHandler.leaveChannel", (s, b) => s.Channels.Remove(J.S(b["channelId"]) ?? "") ? J.Ok() : J.Err("not in channel"));
		On("chat.chatHandler.sendMessage", (s, b) =>
		{
			var p = Me(s);
			string ch = J.S(b["channelId"]) ?? "";
			if (!s.Channels.Contains(ch)) return J.Err("join the channel first");
			var msg = MessageNode(p, J.S(b["body"]), new JsonObject { ["channelId"] = ch });
			msg.Remove("readBy");
			var history = History(p, ch);
			history.Add(msg);
			if (history.Count > 50) history.RemoveAt(0);
			PushAll(o => o.Player != null && o.Channels.Contains(ch) && (ch != "kingdomChannel" || o.Player.K == p.K) && !o.Player.Blocked.ContainsKey(p.Id), "onChatMessage", msg);
			return J.Ok();
		});

		// Leaderboards.
		On("city.leaderboardHandler.getLeaderboard", (s, b) => J.Ok(new JsonObject { ["rows"] = Board(J.S(b["type"]) ?? "playersByPower") }));
		On("city.leaderboardHandler.getLeaderboards", (s, b) =>
		{
			var o = J.Ok();
			foreach (var who in new[] { "players", "alliances" })
				foreach (var what in new[] { "Power", "ResourcesGathered", "TroopsKilled", "MonstersKilled" })
					if (Board(who + "By" + what).FirstOrDefault() is JsonObject top)
						o[who + "By" + what] = new JsonObject { ["name"] = top["name"]?.DeepClone(), ["allianceAcronym"] = top["allianceAcronym"]?.DeepClone(), ["value"] = top["value"]?.DeepClone() };
			return o;
		});
		foreach (var old in new[] { "PlayersByPower", "AlliancesByPower", "PlayersByResourcesGathered", "AlliancesByResourcesGathered", "PlayersByTroopsKilled", "AlliancesByTroopsKilled" })
			On("city.leaderboardHandler.get" + old, (s, b) => J.Ok(new JsonObject { ["rows"] = Board(char.ToLowerInvariant(old[0]) + old.Substring(1)) }));
	}

	List<JsonObject> History(Player p, string ch)
	{
		string key = ch == "kingdomChannel" ? ch + ":" + p.K : ch;
		return State.Chat.TryGetValue(key, out var list) ? list : State.Chat[key] = new List<JsonObject>();
	}

	JsonObject MarkRead(Player p, List<JsonObject> list, int id)
	{
		var item = list.FirstOrDefault(x => J.I(x["id"]) == id);
		if (item == null) return J.Err("not found");
		item["read"] = true;
		if (list == p.Reports) Refresh(p, "unread"); // a read conversation or system message the client counts down itself on the answer
		return J.Ok();
	}

	/// A sent invite carries who invited and when it expires; an application only the applicant. Coordinates are the
	/// castle's grid position as one number (row × the map's 32 × 512 columns + column), as the client reads them.
	JsonObject InviteRow(Player u, Alliance a, bool invite = true)
	{
		var o = new JsonObject { ["id"] = u.Id, ["name"] = u.Name, ["power"] = State.Power(u), ["troopsDestroyed"] = u.TroopsKilled, ["coordinates"] = u.Y * 32 * 512 + u.X };
		if (invite) { var (by, at) = a.Invited[u.Id]; o["alliance_member_id"] = by; o["alliance_member_name"] = State.Find(by)?.Name ?? ""; o["expireAt"] = J.Date(at.AddDays(7)); }
		return o;
	}

	JsonObject EventMembers(Player p) => J.Ok(new JsonObject
	{
		["members"] = J.Arr(MembersOf(p.AllianceId).OrderByDescending(m => m.TroopsKilled + m.MonstersKilled).Select(m => (JsonNode)new JsonObject { ["id"] = m.Id, ["name"] = m.Name, ["points"] = m.TroopsKilled + m.MonstersKilled, ["avatarId"] = m.AvatarId })),
	});

	/// A running event of the tables (started an hour ago, ends after its days) with the player's or the alliance's points.
	JsonObject EventNode(Player p, string kind)
	{
		var e = (JsonObject)Tables.Section("events")[kind].DeepClone();
		e["startAt"] = J.Date(DateTime.UtcNow.AddHours(-1));
		e["finishAt"] = J.Date(DateTime.UtcNow.AddDays(J.D(e["days"], 3)));
		e["points"] = (kind == "event" ? new[] { p } : MembersOf(p.AllianceId)).Sum(m => m.TroopsKilled + m.MonstersKilled);
		return e;
	}

	/// The kingdoms at war in the tables' KvK event (events.kingdomEvent.kingdoms).
	int[] KvkKingdoms() => (Tables.Section("events")["kingdomEvent"]?["kingdoms"] as JsonArray ?? new JsonArray()).Select(k => J.I(k)).ToArray();

	/// A player's KvK points: the troops they killed ("howToEarnPoints" {"troops":1}).
	static long KvkPoints(Player m) => m.TroopsKilled;

	/// The running KvK event of the tables: the two kingdoms, the player's points ("solo") and their alliance's in the two kingdoms ("alliance").
	JsonObject KvkEventNode(Player p)
	{
		var e = (JsonObject)Tables.Section("events")["kingdomEvent"].DeepClone();
		e["startAt"] = J.Date(DateTime.UtcNow.AddHours(-1));
		e["finishAt"] = J.Date(DateTime.UtcNow.AddDays(J.D(e["days"], 3)));
		e["solo"]!["points"] = KvkPoints(p);
		e["alliance"]!["points"] = MembersOf(p.AllianceId).Where(m => KvkKingdoms().Contains(m.K)).Sum(KvkPoints);
		return e;
	}

	/// After a fight: the player's event points, and their alliance's ("scope" "kvk" for the KvK event), as the client listens for them.
	void EventPoints(params Player[] players)
	{
		foreach (var p in players)
		{
			bool atWar = KvkKingdoms().Contains(p.K);
			Push(p, "onRefreshEvent", new JsonObject { ["points"] = EventNode(p, "event")["points"]!.DeepClone() });
			if (atWar) Push(p, "onRefreshEvent", new JsonObject { ["points"] = KvkPoints(p), ["scope"] = "kvk" });
			if (p.AllianceId == 0) continue;
			var points = EventNode(p, "allianceEvent")["points"]!;
			var kvk = atWar ? KvkEventNode(p)["alliance"]!["points"]! : null;
			foreach (var m in MembersOf(p.AllianceId))
			{
				Push(m, "onRefreshAllianceEventPoints", new JsonObject { ["points"] = points.DeepClone() });
				if (kvk != null && KvkKingdoms().Contains(m.K)) Push(m, "onRefreshAllianceEventPoints", new JsonObject { ["points"] = kvk.DeepClone(), ["scope"] = "kvk" });
			}
		}
	}

	/// Ranked rows for "playersBy…"/"alliancesBy…" boards, computed from the live state.
	JsonArray Board(string type)
	{
		Func<Player, long> metric = type.EndsWith("ResourcesGathered") ? p => p.ResourcesGathered : type.EndsWith("TroopsKilled") ? p => p.TroopsKilled : type.EndsWith("MonstersKilled") ? p => p.MonstersKilled : p => State.Power(p);
		var rows = type.StartsWith("alliances")
			? State.Alliances.Select(a => new JsonObject { ["id"] = a.Id, ["name"] = a.Name, ["allianceAcronym"] = a.Acronym, ["allianceId"] = a.Id, ["countryCode"] = a.CountryCode, ["allianceStatus"] = a.Status, ["value"] = MembersOf(a.Id).Sum(metric) })
			: State.Players.Select(p => new JsonObject
			{
				["id"] = p.Id, ["name"] = p.Name, ["avatarId"] = p.AvatarId, ["countryCode"] = p.CountryCode, ["side"] = p.Side, ["allianceId"] = p.AllianceId,
				["allianceAcronym"] = State.Alliance(p.AllianceId)?.Acronym ?? "", ["allianceStatus"] = State.Alliance(p.AllianceId)?.Status ?? "", ["value"] = metric(p),
			});
		var list = rows.OrderByDescending(r => J.L(r["value"])).Take(100).ToList();
		for (int i = 0; i < list.Count; i++) list[i]["rank"] = i + 1;
		return J.Arr(list);
	}
}
