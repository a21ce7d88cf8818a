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

		// An item row as the items window lays it out.
		static UIItem Row(string id)
		{
			UIItem row = new GameObject("Item " + id).AddComponent<UIItem>();
			row.Item = System.Enum.GetValues<ItemsHandler.ItemCategory>().SelectMany(c => Game.Instance.Items.GetMyAndStoreItems(c)).First(i => i.Id == id);
			return row;
		}

		static string Notices() => string.Join("|", UINotification.Instance.GetComponentsInChildren<UILabel>(true).Select(l => l.text));

		static string[] Routes()
		{
			lock (Boot.Server.Sync)
				return Boot.Server.Requests.Select(r => r.Route).ToArray();
		}

		// Does what the player does, then lets the request it sends (if any) be answered.
		static void Answered(System.Action act)
		{
			int before = Routes().Length;
			act();
			PlayerLoop.RunUntil(() => Routes().Length > before, 2);
			PlayerLoop.Run(0.5f);
		}

		static void Tap(UIButton button) => Answered(() => UICamera.Notify(button.gameObject, "OnClick", null));

		[Fact]
		public void UsingResourceItemsFromTheSliderAddsTheResources()
		{
			GameManager gm = Boot.Start();
			long food = (long)Game.Instance.getResource(ResourcesTypes.FOOD).Amount;
			Row("10").UseItem();
			UIMoreItemsSlider slider = gm.uiScripts.uiBuyUserItemOverlay.moreItemsSlider;
			PlayerLoop.RunFrame();
			Assert.True(slider.gameObject.activeInHierarchy);
			slider.slider.value = 1;
			Tap(slider.getItemButton);
			Assert.Equal(0, Owned("10"));
			Assert.Equal(0, Game.Instance.Items.GetItemsNoOwned("10"));
			Assert.Equal(food + 2000, (long)Game.Instance.getResource(ResourcesTypes.FOOD).Amount);
		}

		[Fact]
		public void UsingAPeaceShieldRaisesTheShield()
		{
			Boot.Start();
			Answered(Row("20").UseItem);
			Assert.Contains(Game.Instance.ActiveBoosts, b => b.IsPeaceShield());
			lock (Boot.Server.Sync) {
				Assert.NotNull(Me.Boosts["peaceShield"]);
				Assert.Equal(0, Me.Item("20"));
			}
		}

		[Fact]
		public void BuyingAnItemSpendsGold()
		{
			GameManager gm = Boot.Start();
			long gold = Game.Instance.GoldAmount;
			Row("60").BuyItem();
			Tap(gm.uiScripts.uiBuyUserItemOverlay.moreItemsSlider.getItemButton);
			Assert.Equal(2, Owned("60"));
			Assert.Equal(2, Game.Instance.Items.GetItemsNoOwned("60"));
			Assert.Equal(gold - 50, Game.Instance.GoldAmount);
		}

		[Fact]
		public void BlackMarketRefreshesForFreeThenSellsAnOffer()
		{
			GameManager gm = Boot.Start();
			UIBlackMarket market = gm.uiScripts.uiBlackMarket;
			market.gameObject.SetActive(true);
			Answered(market.RefreshItems);
			Assert.Equal(1u, Game.Instance.BlackMarketRefreshesCount);
			Assert.Equal("10", market.refreshCost.text);
			UIItemBlackMarket row = market.GetComponentsInChildren<UIItemBlackMarket>().First();
			long gold = Game.Instance.GoldAmount;
			string id = row.Item.Id;
			int owned = Owned(id);
			Tap(row.purchaseButton);
			Assert.Equal(owned + 1, Owned(id));
			Assert.Equal(gold - row.Item.GoldCost, Game.Instance.GoldAmount);
			Assert.Equal(3, Game.Instance.BlackMarketItem.Count);
		}

		[Fact]
		public void ACouponTheServerRefusesShowsTheErrorBadge()
		{
			Boot.Start();
			long gold = Game.Instance.GoldAmount;
			UICoupon coupon = new GameObject("Coupon").AddComponent<UICoupon>();
			PlayerLoop.RunFrame();
			coupon.couponInput.value = "free-gold";
			Assert.Equal("FREE-GOLD", coupon.couponInput.value);
			Tap(coupon.verifyButton);
			Assert.Equal(I2.Loc.ScriptLocalization.CouponError, coupon.verifyCouponCodeStatusLabel.text);
			Assert.Equal("", coupon.couponInput.value);
			Assert.Equal(gold, Game.Instance.GoldAmount);
			lock (Boot.Server.Sync)
				Assert.Equal(gold, Me.Gold);
		}

		[Fact]
		public void EnterAFriendsReferralCodeThenSeeWhoEnteredMine()
		{
			Boot.Start();
			using Device bob = new Device();
			using Device carol = new Device();
			long bobGold = bob.Player.Gold;
			SocialTests.Tap("Select Player Side/Close Button");
			SocialTests.Tap("More Button");
			SocialTests.Tap("More Menu/contentGrid/Refer A Friend Button");
			Assert.Contains("/referralCode: " + Game.Instance.ReferralCode, SocialTests.Show("Refer A Friend"));
			SocialTests.Type("Refer A Friend/friendReferralCode", bob.Player.ReferralCode.ToLower());
			SocialTests.Tap("Refer A Friend/verifyCode");
			Assert.Contains("/friendReferralCodeStatusLabel: " + I2.Loc.ScriptLocalization.ReferralIDVerified, SocialTests.Show("Refer A Friend"));
			Assert.False(Object.FindObjectOfType<UIReferAFriend>().verifyCode.isEnabled);
			lock (Boot.Server.Sync) {
				Assert.Equal(bob.Player.ReferralCode, Me.Referrer);
				Assert.Equal(bobGold + 100, bob.Player.Gold);
			}

			carol.Request("city.facebookHandler.setReferrer", new JsonObject { ["referralCode"] = Game.Instance.ReferralCode });
			SocialTests.Tap("Refer A Friend/Referrals Button");
			Assert.Contains("/grid/" + carol.Id + "/playerName: " + carol.Player.Name, SocialTests.Show("Referrals"));
			SocialTests.Tap("Referrals/grid/*/mailButton");
			Assert.Contains("/playerNameInput/Label: " + carol.Player.Name, SocialTests.Show("Compose"));
		}

		[Fact]
		public void AnEmptyABadOrTheOwnReferralCodeIsRefused()
		{
			Boot.Start();
			SocialTests.Tap("Select Player Side/Close Button");
			SocialTests.Tap("More Button");
			SocialTests.Tap("More Menu/contentGrid/Refer A Friend Button");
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
		public void BuyingGoldIsRefusedByBillingAndCreditsNothing()
		{
			GameManager gm = Boot.Start();
			long gold = Game.Instance.GoldAmount;
			Answered(() => UICamera.Notify(new GameObject("Gold Button").AddComponent<UIGoldButton>().gameObject, "OnClick", null));
			Assert.True(gm.uiWindows.store.gameObject.activeInHierarchy);
			Assert.Contains("city.trackingHandler.store", Routes());
			gm.BuyProductWithId("gold_pack_1");
			PlayerLoop.Run(0.5f);
			Assert.Contains(I2.Loc.ScriptLocalization.PurchaseNotCompletedAppStoreFault, Notices());
			Assert.False(IAPStoreManager.Instance.IsTransactionInProgress);
			Assert.Equal(gold, Game.Instance.GoldAmount);
			Assert.DoesNotContain("city.paymentsHandler.validateTransaction", Routes());
			lock (Boot.Server.Sync)
				Assert.Equal(gold, Me.Gold);
		}

		[Fact]
		public void WithNoSubscriptionTheMonthlyChestStaysHidden()
		{
			GameManager gm = Boot.Start();
			UISubscriptionIndicator indicator = gm.uiScripts.uiSubscriptionIndicator;
			indicator.SetActiveSubscription();
			PlayerLoop.Run(0.2f);
			Assert.Empty(Game.Instance.PlayerSubscriptions);
			Assert.Null(indicator.CurrentActiveSubscription);
			Assert.False(indicator.gameObject.activeSelf);
			Assert.DoesNotContain("city.cityHandler.collectDailySubscription", Routes());
		}

		[Fact]
		public void VipTimeBoughtAndUsedFromTheVipViewActivatesVip()
		{
			GameManager gm = Boot.Start();
			Assert.False(Game.Instance.VipState.IsActive);
			new GameObject("VIP View").AddComponent<UIVIPView>().OpenGetTimeWindow();
			PlayerLoop.Run(0.2f);
			UIItem row = gm.uiScripts.uiShowItems.GetComponentsInChildren<UIItem>().Single(r => r.Item.Id == "51");
			row.BuyAndUseItem();
			Tap(gm.uiScripts.uiBuyUserItemOverlay.moreItemsSlider.getItemButton);
			Assert.True(Game.Instance.VipState.IsActive);
			lock (Boot.Server.Sync)
				Assert.Equal(500 - 150, Me.Gold);
			Assert.Equal(350u, Game.Instance.GoldAmount);
		}

		[Fact]
		public void TheGoldMineAsksForFacebookWhenNobodyIsSignedIn()
		{
			GameManager gm = Boot.Start();
			SocialTests.Tap("Select Player Side/Close Button");
			SocialTests.Tap("More Button");
			SocialTests.Tap("More Menu/contentGrid/Gold Mine Button");
			UIGoldMineWindow mine = gm.uiScripts.uiGoldMineWindow;
			Assert.Equal(mine.GetComponent<UIPanel>(), UIWindow.current);
			Assert.True(gm.uiModals.facebookModal.gameObject.activeInHierarchy);
			Assert.True(mine.status.connectButton.gameObject.activeSelf);
			Assert.False(mine.status.inviteButton.gameObject.activeSelf);
			Assert.False(mine.giftAllButton.isEnabled);
			Assert.Contains("/description: " + I2.Loc.ScriptLocalization.GoldMineConnectFB.Split('{')[0], SocialTests.Show("Gold Mine"));
			SocialTests.Tap("Facebook Modal/Close Button");
			Assert.False(gm.uiModals.facebookModal.gameObject.activeInHierarchy);
			SocialTests.Tap("Gold Mine/connectButton");
			PlayerLoop.Run(0.3f);
			Assert.True(gm.uiModals.facebookModal.gameObject.activeInHierarchy);
			SocialTests.Tap("Facebook Modal/container/Intro/termsTogle");
			SocialTests.Tap("Facebook Modal/container/Intro/Connect Button");
			Assert.Contains(I2.Loc.ScriptLocalization.FailedConnectedFacebook, Notices());
			Assert.DoesNotContain(Routes(), r => r.StartsWith("city.facebookHandler."));
		}

		[Fact]
		public void ToppingUpLordXpUsesTheOwnedItemAndBuysTheRest()
		{
			GameManager gm = Boot.Start();
			UIResourcesItemsAmountSpecific topUp = gm.uiScripts.uiResourcesItemsAmountSpecific;
			topUp.ShowItemsAmountLordXp();
			PlayerLoop.Run(1.5f);
			Assert.True(topUp.gameObject.activeInHierarchy);
			UIInput quantity = topUp.moreItemsSlider.valueInput;
			quantity.value = "700";
			quantity.Submit();
			PlayerLoop.Run(1.5f);
			Tap(topUp.moreItemsSlider.getItemButton);
			Assert.Equal(0, Owned("60"));
			Assert.Equal(500u - 4 * 50, Game.Instance.GoldAmount);
			lock (Boot.Server.Sync) {
				Assert.True(Me.HeroLevel > 1);
				Assert.Equal(Me.HeroLevel, Game.Instance.HeroHandler.Hero.Level);
			}
		}

		[Fact]
		public void WithoutEnoughGoldBuyingOffersTheStoreInstead()
		{
			GameManager gm = Boot.Start();
			Row("30").BuyItem();
			PlayerLoop.RunFrame();
			UIGeneralModalWithConfirmation modal = gm.uiModals.generalModalWithConfirmation;
			Assert.True(modal.gameObject.activeInHierarchy);
			Assert.Equal(I2.Loc.ScriptLocalization.NotEnoughGold, modal.headerLabel.text);
			Assert.False(gm.uiScripts.uiBuyUserItemOverlay.gameObject.activeSelf);
			Tap(modal.okButton);
			Assert.True(gm.uiWindows.store.gameObject.activeInHierarchy);
			Assert.DoesNotContain("city.storeItemsHandler.purchaseItem", Routes());
			Assert.Equal(0, Owned("30"));
		}
	}
}
