// Jobs B6–B8: train and heal troops, and research.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class TroopsTests
	{
		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

		static long Count(SimpleJson.JSONNode troops, int tier, int type) =>
			troops?[tier.ToString()] != null && troops[tier.ToString()].TryGetValue(type.ToString(), out object n) ? ConvertJson.ToUInt32(n) : 0;

		[Fact]
		public void TrainTroopsFromTheBarracks()
		{
			GameManager gm = Boot.Start();
			long before = Count(Game.Instance.UserTroops, 1, 1);
			gm.uiScripts.uiBarracks.SetBarracks();
			GameObject button = UIBarracksWindow.troopMenuEntries.First(e => e.Value.Tier == 1 && e.Value.Type == 1).Key;
			UITrainTroopsMenu menu = gm.uiScripts.uiTrainTroopsMenu;
			UICamera.Notify(button, "OnClick", null);
			Assert.True(menu.gameObject.activeSelf);
			menu.StartTrain();
			Assert.True(PlayerLoop.RunUntil(() => GameManager.isTrainingTroopsInProgress, 5));
			long ordered;
			lock (Boot.Server.Sync)
				ordered = GameServer.Server.TimerNode(Me.TrainJob)["amount"].GetValue<long>();
			Assert.True(ordered > 0);
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.isTrainingTroopsInProgress, 10));
			PlayerLoop.Run(0.3f);
			Assert.Equal(before + ordered, Count(Game.Instance.UserTroops, 1, 1));
			lock (Boot.Server.Sync)
				Assert.Equal(before + ordered, Me.Count(1, 1));
		}

		[Fact]
		public void HealInjuredTroopsInTheHospital()
		{
			GameManager gm = Boot.Start();
			UIHospital hospital = gm.uiScripts.uiHospital;
			hospital.gameObject.SetActive(true);
			Assert.Equal(2, UIHospital.troopMenuEntries.Count);
			hospital.QueueAll();
			hospital.Heal();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HealTimer != null, 5));
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.isHealingTroopsInProgress && Game.Instance.UserInjuredTroops.Count == 0, 10));
			PlayerLoop.Run(0.3f);
			Assert.Equal(0, Game.Instance.UserInjuredTroops.Count);
			lock (Boot.Server.Sync)
			{
				Assert.DoesNotContain(Me.Injured, t => t.Value > 0);
				Assert.Equal(540, Me.Count(1, 1));
			}
		}

		static UIBuildingRequirements Requirements => GameManager.Instance.uiWindows.buildingRequirements.GetComponent<UIBuildingRequirements>();

		internal static void Tap(Component button)
		{
			UICamera.Notify(button.gameObject, "OnClick", null);
			PlayerLoop.Run(0.2f);
		}

		// The research tree's item opens its requirements window; the header's buttons start it (timed or for gold).
		internal static void Research(ResearchTypes.Type type, bool instant)
		{
			Requirements.ShowResearchRequirements(type);
			UIWindow.Show(GameManager.Instance.uiWindows.buildingRequirements, true);
			PlayerLoop.Run(0.2f);
			Tap(instant ? Requirements.header.instantBuildButton : Requirements.header.buildButton);
		}

		[Fact]
		public void ResearchTimedAndForGold()
		{
			Boot.Start();
			long gold = Game.Instance.GoldAmount;
			Research(ResearchTypes.Type.Economy_Construction, false);
			Assert.Contains(Boot.Server.Requests, r => r.Route == "city.researchHandler.start");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Researches[(int)ResearchTypes.Type.Economy_Construction].CurrentLevel == 1 && !GameManager.isResearchInProgress, 10));
			Research(ResearchTypes.Type.Economy_FoodProduction, true);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Researches[(int)ResearchTypes.Type.Economy_FoodProduction].CurrentLevel == 1, 5));
			Assert.True(Game.Instance.GoldAmount < gold);
			lock (Boot.Server.Sync)
			{
				Assert.Equal(1, Me.Research(1));
				Assert.Equal(1, Me.Research(2));
				Assert.Equal(Me.Gold, Game.Instance.GoldAmount);
			}
		}
	}
}
