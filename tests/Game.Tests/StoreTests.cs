// Jobs E1-E8, K1, K2: items, store, black market, gold packs, subscriptions, coupons, VIP, gold mine, referrals.
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class StoreTests
	{
		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

		static int Owned(string id)
		{
			lock (Boot.Server.Sync)
				return Me.Item(id);
		}

		static string Notices() => string.Join("|", UINotification.Instance.GetComponentsInChildren<UILabel>(true).Select(l => l.text));

		static string[] Routes()
		{
			lock (Boot.Server.Sync)
				return Boot.Server.Requests.Select(r => r.Route).ToArray();
		}

		static void Tap(UIButton button) => Boot.Tap(button);

		static void Tap(string path) => Boot.Tap(path);

		static bool Gold(uint amount) => PlayerLoop.RunUntil(() => Game.Instance.GoldAmount == amount, 10);

		static string Show(string path) => HeroTests.Show(path);

		const string Slider = "uiBuyUserItemOverlay/More Items Slider/getItemButton";

		// My items: the resources tab's food row through the amount slider, then the lord XP row of the special tab.
		[Fact]
		public void UseItemsFromMyItems()
		{
			Boot.Start();
			Tap("Items Button");
			Tap("My Items - Tab Content/Resources Button");
			Assert.Contains("title: 1,000 FoodResource", Show("My Items - Tab Content/2. Resources"));
			Tap("My Items - Tab Content/2. Resources/Grid/Item(Clone)#1/useButton");
			Tap(Slider);
			Boot.Shows("Resources Bar", "m_FoodLabel: 30.9K");
			Tap("My Items - Tab Content/Special Button");
			Assert.Contains("200 lord XP", Show("My Items - Tab Content/1. Special/Grid/Item(Clone)#5"));
			Tap("My Items - Tab Content/1. Special/Grid/Item(Clone)#5/useButton");
			lock (Boot.Server.Sync) {
				Assert.Equal(1, Me.Item("10"));
				Assert.Equal(0, Me.Item("60"));
				Assert.Equal(200, Me.HeroXp);
			}
		}

		// The boost menu: the peace shield's row lists the owned shield to use, the attack boost's row one to buy and use.
		[Fact]
		public void UseAndBuyBoostsFromTheBoostMenu()
		{
			Boot.Start();
			Tap("boostsButton");
			Assert.Contains("boostTitle: peaceShieldTitle", Show("boostsWindow/table/prefab(Clone)#1"));
			Tap("boostsWindow/table/prefab(Clone)#1/getItemsButton");
			Assert.Contains("amount: OwnItems: 1", Show("showItems/Grid"));
			Tap("showItems/Grid/Item(Clone)#1/useButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.ActiveBoosts.Any(b => b.IsPeaceShield()), 10));
			Tap("boostsWindow/table/prefab(Clone)#2/getItemsButton");
			Assert.Contains("itemCost: 100", Show("showItems/Grid"));
			// A boost is bought and used at once, without the amount slider.
			Tap("showItems/Grid/Item(Clone)#1/purchaseButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.ActiveBoosts.Count == 2, 10));
			lock (Boot.Server.Sync) {
				Assert.NotNull(Me.Boosts["peaceShield"]);
				Assert.NotNull(Me.Boosts["troopAttack"]);
				Assert.Equal(400, Me.Gold);
			}
		}

		// The store tab: VIP points and lord XP bought with gold.
		[Fact]
		public void BuyItemsFromTheStore()
		{
			Boot.Start();
			Tap("Items Button");
			Tap("storeToggle");
			Assert.Contains("100 VIP points", Show("Store - Tab Content/1. Special/Grid/Item(Clone)#4"));
			Tap("Store - Tab Content/1. Special/Grid/Item(Clone)#4/purchaseButton");
			Assert.Contains("totalCostLabel: 100", Show("uiBuyUserItemOverlay"));
			Tap(Slider);
			Tap("Store - Tab Content/1. Special/Grid/Item(Clone)#6/purchaseButton");
			Tap(Slider);
			Assert.True(Gold(350));
			lock (Boot.Server.Sync) {
				Assert.Equal(1, Me.Item("50"));
				Assert.Equal(2, Me.Item("60"));
				Assert.Equal(350, Me.Gold);
			}
		}

		// An item dearer than the player's gold is not bought: the client offers the gold store instead.
		[Fact]
		public void WithoutEnoughGoldBuyingOffersTheStoreInstead()
		{
			GameManager gm = Boot.Start();
			Tap("Items Button");
			Tap("storeToggle");
			Assert.Contains("itemCost: 1000", Show("Store - Tab Content/1. Special/Grid/Item(Clone)#1"));
			Tap("Store - Tab Content/1. Special/Grid/Item(Clone)#1/purchaseButton");
			Assert.Contains("headerLabel: NotEnoughGold", Show("generalModalWithConfirmation"));
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(gm.uiWindows.store.gameObject.activeInHierarchy);
			Assert.DoesNotContain("city.storeItemsHandler.purchaseItem", Routes());
			Assert.Equal(2, Owned("30"));
		}

		// The castle at level 6 opens the black market: the first refresh is free, two offers bought, the next refresh costs 10
		// and offers the supplies chest, which opens from the treasures of my items into supplies, listed in the window that follows.
		[Fact]
		public void BlackMarketRefreshesThenSellsOffers()
		{
			Boot.Start();
			lock (Boot.Server.Sync)
				Me.Castle.Level = 6;
			Boot.Relaunch();
			Tap("uiBlackMarketBuilding");
			Assert.Contains("refreshCost: Free", Show("uiBlackMarket"));
			Tap("uiBlackMarket/Refresh Button");
			Boot.Shows("uiBlackMarket", "refreshCost: 10");
			Assert.Contains("itemCost: 25", Show("uiBlackMarket/Grid/Black Market Item(Clone)#1"));
			Tap("uiBlackMarket/Grid/Black Market Item(Clone)#1/purchaseButton");
			Boot.Shows("uiBlackMarket/Grid/Black Market Item(Clone)#2", "itemCost: 60");
			Tap("uiBlackMarket/Grid/Black Market Item(Clone)#2/purchaseButton");
			Tap("uiBlackMarket/Refresh Button");
			Boot.Shows("uiBlackMarket", "refreshCost: 20");
			Boot.Shows("uiBlackMarket/Grid/Black Market Item(Clone)#1", "title: suppliesChestTitle");
			Tap("uiBlackMarket/Grid/Black Market Item(Clone)#1/exclussiveContainer/exclussivePurchaseButton");
			Assert.True(PlayerLoop.RunUntil(() => Owned("82") == 1, 10));
			lock (Boot.Server.Sync) {
				Assert.Equal(500 - 25 - 60 - 10 - 150, Me.Gold);
				Assert.Equal(1, Me.Item("13"));
				Assert.Equal(1, Me.Item("50"));
			}
			Assert.True(Gold(500 - 25 - 60 - 10 - 150));
			Tap("uiBlackMarket/Back Button");
			Tap("Items Button");
			Tap("My Items - Tab Content/Treasures Button");
			Tap("My Items - Tab Content/5. Treasures/Grid/Item(Clone)#1/useButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Count == 3, 10));
			Assert.Equal(0, Owned("82"));
			Boot.Shows("suppliesItemsReceivedModal/itemsGrid", "/label: SupplyItem");
			Tap("suppliesItemsReceivedModal/Close Button");
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.Instance.uiModals.suppliesItemsReceivedModal.gameObject.activeInHierarchy, 10));
		}

		// Below castle level 6 the black market stays shut.
		[Fact]
		public void TheBlackMarketIsLockedBelowCastleLevelSix()
		{
			Boot.Start();
			Tap("uiBlackMarketBuilding");
			Assert.Contains("BlackMarketLocked", Show("generalModal"));
			Assert.False(GameManager.Instance.uiScripts.uiBlackMarket.gameObject.activeInHierarchy);
		}

		// The gold button opens the store with the server's packs; a pack's details list its rewards. Billing answers not
		// paid to the details' buy button as to the row's, and nothing is credited. The promo pack (its bundle loads once the
		// device's onboarding is done) shows over the city after the next login, and as a row of the store: its more button
		// opens its details, and billing answers its buy buttons as the others'.
		[Fact]
		public void BuyingAGoldPackIsRefusedByBilling()
		{
			QuestTests.StartAsANewPlayer();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.InAppPurchaseStoreItems.Count == 3, 10));
			Tap("mainGoldButton");
			Assert.True(PlayerLoop.RunUntil(() => Show("store/products/grid").Contains("titleLabel: 1,200 Gold"), 10));
			Assert.Contains("city.trackingHandler.store", Routes());
			Tap("store/products/grid/storePackNormalPrefab(Clone)#2/moreButtonScript");
			Boot.Shows("store/productDetails/grid", "rowPrefab(Clone)/Name: 200 Gold Bonus");
			Assert.Contains("rowPrefab(Clone)/Name: 1,200 Gold", Show("store/productDetails/grid"));
			Tap("store/productDetails/buyButton");
			Tap("store/Back Button");
			Tap("store/products/grid/storePackNormalPrefab(Clone)#2/buyButton");
			string notPaid = I2.Loc.ScriptLocalization.PurchaseNotCompletedAppStoreFault;
			Assert.True(PlayerLoop.RunUntil(() => Notices().Split('|').Count(n => n == notPaid) == 2, 10), Notices());
			Boot.Relaunch();
			const string Promo = "uiPromoDisplay/Promo pack: promo_pack_1";
			Boot.Shows(Promo, "itemName: Peace shield (8h)");
			Tap(Promo + "/buyPackButton");
			Tap(Promo + "/showMoreButton");
			Boot.Shows("store/productDetails/grid", "rowPrefab(Clone)/Name: AdvancedTeleport");
			Tap("store/Back Button");
			Tap("mainGoldButton");
			Tap("store/products/grid/Promo pack: promo_pack_1/buyPackButton");
			Assert.True(PlayerLoop.RunUntil(() => Notices().Split('|').Count(n => n == notPaid) == 2, 10), Notices());
			Assert.False(IAPStoreManager.Instance.IsTransactionInProgress);
			Assert.Equal(100u, Game.Instance.GoldAmount);
			Assert.DoesNotContain("city.paymentsHandler.validateTransaction", Routes());
			lock (Boot.Server.Sync)
				Assert.Equal(100, Me.Gold);
		}

		// The store's treasures tab lists the chests, each row with the chest's contents, one below the other by their heights.
		[Fact]
		public void TheTreasuresTabListsTheChestsWithTheirContents()
		{
			GameManager gm = Boot.Start();
			Tap("Items Button");
			Tap("storeToggle");
			Tap("Store - Tab Content/Treasures Button");
			Boot.Shows("Store - Tab Content/5. Treasures", "resourcePackRowPrefab(Clone)/Label: 1,000 WoodResource");
			UIWidget[] rows = Boot.Parts<UIItem>(gm.uiScripts.uiItems.storeItems.treasureItems.transform).Select(r => r.GetComponent<UIWidget>()).ToArray();
			Assert.Equal(2, rows.Length);
			Assert.True(PlayerLoop.RunUntil(() => rows[1].transform.localPosition.y == rows[0].transform.localPosition.y - (rows[0].height + rows[1].height) / 2f, 10));
		}

		// A typed code is sent and refused; with the field empty the verify button is off and nothing is sent.
		[Fact]
		public void ACouponTheServerRefusesShowsTheError()
		{
			Boot.Start();
			Tap("More Button");
			Tap("couponsButton");
			Assert.False(GameManager.Instance.uiScripts.uiMoreMenu.moreMenuListing.GetComponentInChildren<UICoupon>().verifyButton.isEnabled);
			Boot.Type("Coupons/couponInput", "free-gold");
			Tap("Coupons/verifyButton");
			Boot.Shows("Coupons", "verifyCouponCodeStatusLabel: " + I2.Loc.ScriptLocalization.CouponError);
			Boot.Refused("Coupons/verifyButton");
			lock (Boot.Server.Sync) {
				Assert.Equal("FREE-GOLD", (string)Boot.Server.Requests.Single(r => r.Route == "city.couponsHandler.validate").Body["code"]);
				Assert.Equal(500, Me.Gold);
			}
		}

		// The VIP view: activate with a day of VIP time, then add points, each bought and used from the VIP items.
		[Fact]
		public void ActivateVipAndAddPointsFromTheVipView()
		{
			Boot.Start();
			Tap("uiVipIndicator");
			Assert.Contains("activateVIPStatusLabel: VipInactivePopupTitle", Show("activateVIPModal"));
			Tap("activateVIPModal/levelsGrid/levelButtonPrefab(Clone)#3");
			// Level 3 speeds up the last 8 minutes of a timer for free; it is 300 + 700 points away.
			Assert.Contains("amountLabel: [CDEB8B]1,000", Boot.Shows("activateVIPModal/benefitsGrid", "nameLabel: FreeSpeedUp\n/benefitListingPrefab(Clone)/amountLabel: 8m"));
			Tap("activateVIPModal/Activate Button");
			Tap("showItems/Grid/Item(Clone)#1/purchaseButton");
			Tap(Slider);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.VipState.IsActive, 10));
			Tap("showItems/Back Button");
			Tap("uiVipIndicator");
			Tap("activateVIPModal/Points Button");
			Assert.Contains("title: 100 VIP points", Show("showItems/Grid"));
			// The points list shows the VIP progress, not the time list's description; the time list then not that progress.
			Assert.DoesNotContain("totalItems", Boot.Shows("showItems", "rightLabel: 0 / 300"));
			Tap("showItems/Grid/Item(Clone)#1/purchaseButton");
			Boot.Type("uiBuyUserItemOverlay/More Items Slider/valueInput", "3");
			Tap(Slider);
			// 300 points reach level 2, and level 3 is its 700 points away.
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.VipState.Level == 2, 10));
			Tap("showItems/Back Button");
			Tap("uiVipIndicator");
			Assert.Contains("vipPoints: 0 / 700", Boot.Shows("activateVIPModal", "nextLoginStatusLabel: Next login: +400 VIP points"));
			Assert.Contains("vipLevel: VIP 2", Show("activateVIPModal"));
			Assert.Contains("activateVIPButtonLabel: VIPActiveButton", Show("activateVIPModal"));
			Tap("activateVIPModal/levelsGrid/levelButtonPrefab(Clone)#3");
			Boot.Shows("activateVIPModal/benefitsGrid", "amountLabel: [CDEB8B]700");
			Tap("activateVIPModal/Activate Button");
			Assert.DoesNotContain("rightLabel", Boot.Shows("showItems", "totalItems: vipTimeDialogDescription"));
			lock (Boot.Server.Sync)
				Assert.Equal(500 - 150 - 300, Me.Gold);
			// The next day's first login earns the points the view promised.
			lock (Boot.Server.Sync)
				Me.LastLogin = System.DateTime.UtcNow.AddDays(-1);
			Boot.Relaunch();
			Tap("uiVipIndicator");
			Assert.Contains("vipPoints: 400 / 700", Show("activateVIPModal"));
		}

		[Fact]
		public void EnterAFriendsReferralCodeThenSeeWhoEnteredMine()
		{
			Boot.Start();
			using Device bob = new Device();
			using Device carol = new Device();
			long bobGold = bob.Player.Gold, gold = Me.Gold;
			SocialTests.Tap("More Button");
			SocialTests.Tap("uiMoreMenu/contentGrid/Refer A Friend Button");
			Assert.Contains("/referralCode: " + Game.Instance.ReferralCode, SocialTests.Show("Refer A Friend"));
			SocialTests.Type("Refer A Friend/friendReferralCode", bob.Player.ReferralCode.ToLower());
			SocialTests.Tap("Refer A Friend/verifyCode");
			Assert.Contains("/friendReferralCodeStatusLabel: " + I2.Loc.ScriptLocalization.ReferralIDVerified, SocialTests.Show("Refer A Friend"));
			Assert.False(Object.FindObjectOfType<UIReferAFriend>().verifyCode.isEnabled);
			lock (Boot.Server.Sync) {
				Assert.Equal(bob.Player.ReferralCode, Me.Referrer);
				Assert.Equal(bobGold + 100, bob.Player.Gold);
				Assert.Equal(gold + 100, Me.Gold);
			}

			carol.Request("city.facebookHandler.setReferrer", new JsonObject { ["referralCode"] = Game.Instance.ReferralCode });
			// A castle level with a reward (level 2) gives it to both.
			lock (Boot.Server.Sync)
				(carol.Player.Buildings[0].Level, gold) = (1, Me.Gold);
			carol.Request("city.cityHandler.instantBuild", new JsonObject { ["tile_id"] = 0, ["type_id"] = 1 });
			lock (Boot.Server.Sync) {
				Assert.Equal(gold + 50, Me.Gold);
				Assert.Equal(2, (int)Me.Reports.First()["details"]["castleLevel"]);
			}
			SocialTests.Tap("Refer A Friend/Referrals Button");
			Assert.Contains("/grid/" + carol.Id + "/playerName: " + carol.Player.Name, SocialTests.Show("Referrals"));
			SocialTests.Tap("Referrals/grid/*/mailButton");
			Assert.Contains("/playerNameInput/Label: " + carol.Player.Name, SocialTests.Show("Compose"));
			// Both sides of a code have the report of it (carol's two are listed first).
			SocialTests.Tap("Mail Button");
			SocialTests.Tap("uiMail/reportsTab");
			SocialTests.Tap("Reports/grid/*#3");
			Boot.Shows("Report Details", "infoLabel: You joined " + bob.Player.Name + ": 100 gold");
			lock (Boot.Server.Sync)
				Assert.Equal("acceptedInvite", (string)bob.Player.Reports.Single()["type"]);
		}

		[Fact]
		public void AnEmptyABadOrTheOwnReferralCodeIsRefused()
		{
			Boot.Start();
			SocialTests.Tap("More Button");
			SocialTests.Tap("uiMoreMenu/contentGrid/Refer A Friend Button");
			UIReferAFriend window = Object.FindObjectOfType<UIReferAFriend>();
			Assert.False(window.verifyCode.isEnabled);
			foreach ((string code, string answer) in new[] { ("nope", I2.Loc.ScriptLocalization.ReferralIDError), (Game.Instance.ReferralCode, I2.Loc.ScriptLocalization.HimselfReferralError) }) {
				SocialTests.Type("Refer A Friend/friendReferralCode", code);
				SocialTests.Tap("Refer A Friend/verifyCode");
				Assert.Contains("/friendReferralCodeStatusLabel: " + answer, SocialTests.Show("Refer A Friend"));
			}
			Assert.True(window.verifyCode.isEnabled);
			lock (Boot.Server.Sync)
				Assert.Null(Me.Referrer);
		}

		[Fact]
		public void WithNoSubscriptionTheMonthlyChestStaysHidden()
		{
			GameManager gm = Boot.Start();
			UISubscriptionIndicator indicator = gm.uiScripts.uiSubscriptionIndicator;
			indicator.SetActiveSubscription();
			Boot.Answered();
			Assert.Empty(Game.Instance.PlayerSubscriptions);
			Assert.Null(indicator.CurrentActiveSubscription);
			Assert.False(indicator.gameObject.activeSelf);
			Assert.DoesNotContain("city.cityHandler.collectDailySubscription", Routes());
		}

		[Fact]
		public void TheGoldMineAsksForFacebookWhenNobodyIsSignedIn()
		{
			GameManager gm = Boot.Start();
			SocialTests.Tap("More Button");
			SocialTests.Tap("uiMoreMenu/contentGrid/Gold Mine Button");
			UIGoldMineWindow mine = gm.uiScripts.uiGoldMineWindow;
			Assert.Equal(mine.GetComponent<UIPanel>(), UIWindow.current);
			Assert.True(PlayerLoop.RunUntil(() => gm.uiModals.facebookModal.gameObject.activeInHierarchy, 10));
			Assert.True(mine.status.connectButton.gameObject.activeSelf);
			Assert.False(mine.status.inviteButton.gameObject.activeSelf);
			Assert.False(mine.giftAllButton.isEnabled);
			Assert.Contains("/description: " + I2.Loc.ScriptLocalization.GoldMineConnectFB.Split('{')[0], SocialTests.Show("Gold Mine"));
			SocialTests.Tap("Facebook Modal/Close Button");
			Assert.False(gm.uiModals.facebookModal.gameObject.activeInHierarchy);
			SocialTests.Tap("Gold Mine/connectButton");
			Assert.True(PlayerLoop.RunUntil(() => gm.uiModals.facebookModal.gameObject.activeInHierarchy, 10));
			SocialTests.Tap("Facebook Modal/container/Intro/termsTogle");
			SocialTests.Tap("Facebook Modal/container/Intro/Connect Button");
			Assert.Contains(I2.Loc.ScriptLocalization.FailedConnectedFacebook, Notices());
			Assert.DoesNotContain(Routes(), r => r.StartsWith("city.facebookHandler."));
		}

		// A friend's gift that waits at login shows who sent it and runs out a day after it was sent.
		[Fact]
		public void AGiftWaitingAtLoginShowsItsSenderAndItsDay()
		{
			Boot.Start();
			using Device friend = new Device();
			lock (Boot.Server.Sync) {
				Me.FbId = "fb-me";
				friend.Player.FbId = "fb-friend";
			}
			friend.Request("city.facebookHandler.sendGold", new JsonObject { ["fbUsers"] = new JsonArray("fb-me") });
			GameManager gm = Boot.Relaunch();
			Assert.True(PlayerLoop.RunUntil(() => gm.fbGoldReceived.Count == 1, 10));
			Assert.Equal("fb-friend", gm.fbGoldReceived[0].SenderId);
			Assert.InRange(gm.fbGoldReceived[0].ExpireTime, System.DateTime.UtcNow.AddHours(23), System.DateTime.UtcNow.AddHours(24));
		}

		[Fact]
		public void ToppingUpLordXpUsesTheOwnedItemAndBuysTheRest()
		{
			GameManager gm = Boot.Start();
			UIResourcesItemsAmountSpecific topUp = gm.uiScripts.uiResourcesItemsAmountSpecific;
			topUp.ShowItemsAmountLordXp();
			// The window proposes the items for the XP the next level needs (a row each) a moment after it opens.
			Assert.True(PlayerLoop.RunUntil(() => Boot.Parts<UIItem>(topUp.grid).Length > 0, 10));
			Boot.Type("uiResourcesItemsAmountSpecific/More Items Slider/valueInput", "700");
			// The items for that much XP are worked out a moment after the typing: the owned one, and four bought.
			Assert.True(PlayerLoop.RunUntil(() => topUp.moreItemsSlider.totalCost == 4 * 50, 10));
			Tap(topUp.moreItemsSlider.getItemButton);
			Assert.Equal(0, Owned("60"));
			Assert.True(Gold(500u - 4 * 50));
			lock (Boot.Server.Sync) {
				Assert.True(Me.HeroLevel > 1);
				Assert.Equal(Me.HeroLevel, Game.Instance.HeroHandler.Hero.Level);
			}
		}
	}
}
