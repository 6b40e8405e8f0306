/*
 * Drives endless runs end to end through Do steps and checks the outcome in window labels, Data
 * and game singletons. Each test starts the game and then a run with OpenRun, where the run is not
 * yet fired, or StartRun. The tests that pass 5 are the ones that expect police. CrashUntilOver is
 * shared by the tests that need the results window.
 */
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	/// <summary>
	/// Widget paths join window and child names with '/', so Fight-based paths point inside the run
	/// window and Lose-based ones inside the results panel.
	/// </summary>
	const string Fight = "FightMainWnd/";
	const string Fraction = Fight + "AnchorTopRight/LabelFraction";
	const string Gold = Fight + "AnchorTopLeft/ButtonGold/LabelGold";
	const string HP = Fight + "AnchorTopLeft/SliderHP/LabelHP";
	const string Lose = "FightLoseWnd/AlphaPanel/";

	static LocalPlayer Player => Singleton<UnitManager>.Instance.LocalPlayer;

	static readonly string[] Traffic = { "Traffic01", "Traffic02", "Traffic03" };

	/// <summary>
	/// Keeps ramming traffic until FightLoseWnd is shown, giving up after 60 rounds with a 0.4
	/// second wait each, then waits one more second so the results are filled in.
	/// </summary>
	void CrashUntilOver()
	{
		for (int i = 0; i < 60 && !Shown("FightLoseWnd"); i++)
		{
			// Ram whichever kind of traffic car is nearest.
			foreach (string car in Traffic)
				if (Program.Run("collide " + car) == null)
					break;
			Do("wait 0.4");
		}
		Do("wait 1");
	}

	[Fact]
	public void EndlessRunIsLockedUntilQuestOneIsDone()
	{
		StartGame();
		Do("click InGameMainWnd/AnchorBottom/ButtonEndless");
		Assert.Equal("通关 [FF0000]任务1[-] 解锁挑战模式", Text("MessageWnd/LabelContent"));
		Assert.False(Shown("FightMainWnd"));
		Assert.True(Shown("InGameMainWnd/AnchorBottom/ButtonEndless"));
	}

	[Fact]
	public void FiringStartsARunWhoseScoreAndWantedLevelRiseWithPoliceGivingChase()
	{
		StartGame();
		OpenRun(5);
		Assert.Equal("挑战最高分!加入排行榜!", Text(Fight + "AnchorTopBotton/LabelQuestText"));
		Assert.False(Shown(Fraction));
		Do("click " + Fight + "AnchorBottomRightBotton/ButtonFire");
		Do("wait 3");
		// The score is read after three seconds of driving and must grow by exactly 3 over the
		// next three seconds, so one point per second.
		int score = int.Parse(Text(Fraction));
		Do("wait 3");
		Assert.Equal((score + 3).ToString(), Text(Fraction));
		Assert.False(Shown(Fight + "AnchorTopBotton/LabelQuestText"));
		Assert.True(Shown(Fight + "AnchorTop/LabelWanted"));
		Assert.True(Shown(Fight + "AnchorTop/GridLevel/0"));
		Assert.False(Shown(Fight + "AnchorTop/GridLevel/1"));
		Assert.NotEmpty(Singleton<UnitManager>.Instance.PoliceCar);
		// the level's police cap is read, not spent
		Assert.Equal(2, Singleton<LevelBaseManager>.Instance.GetItem(1).PoliceCar);
	}

	[Fact]
	public void GoldAndTreesScoreButNoWantedLevelBeforeQuestFive()
	{
		StartGame();
		StartRun();
		Do("wait 5");
		Do("trigger Money");
		// Starting gold is 1000, as the startup test shows, so one Money pickup is worth 10.
		Assert.Equal("1010", Text(Gold));
		int score = int.Parse(Text(Fraction));
		Do("trigger Tree1");
		// A tree adds 5 points and is counted once in SceneTree.
		Assert.Equal((score + 5).ToString(), Text(Fraction));
		Assert.Equal(1, GameLevel.Instance.SceneTree);
		Assert.False(Shown(Fight + "AnchorTop/LabelWanted"));
		Assert.Empty(Singleton<UnitManager>.Instance.PoliceCar);
	}

	[Fact]
	public void APassengerPickedUpIsPaidForWhenDroppedThreeTilesAway()
	{
		StartGame();
		StartRun();
		Do("trigger Quan_ShangChe");
		Assert.True(GameLevel.Instance.People);
		// Head for the drop-off in the direction the level picked: straight, back, left or right.
		float turn = new[] { 0f, 1.8f, 0.8f, 0.8f }[GameLevel.Instance.Direction];
		// Direction 3 steers with D and the others with A. Direction 0 has no turn, so no key is
		// pressed; direction 1, for example, holds A for 1.8 seconds.
		string key = GameLevel.Instance.Direction == 3 ? "D" : "A";
		if (turn > 0)
		{
			Do("key " + key + " down");
			Do("wait " + turn);
			Do("key " + key + " up");
		}
		Do("wait 14");
		Do("trigger Quan_XiaChe");
		Assert.False(GameLevel.Instance.People);
		Assert.Equal("干的漂亮!老大很欣赏你!", Text(Fight + "AnchorTop/LabelText"));
		// The fare is 100 gold on top of the starting 1000.
		Assert.Equal("1100", Text(Gold));
	}

	[Fact]
	public void DyingByDamageShowsTheResultsAndBanksGoldAndBestScore()
	{
		StartGame();
		StartRun(5);
		Do("wait 5");
		Do("trigger Money");
		CrashUntilOver();
		Assert.True(Player.Dead);
		Assert.False(Shown("FightMainWnd"));
		Assert.Equal("爆炸!你应该还能获得更高的分数", Text("FightLoseWnd/AnchorTop/LabelDead"));
		Assert.Equal(Data.Top.ToString(), Text(Lose + "AnchorTop/LabelFraction"));
		Assert.True(Shown(Lose + "AnchorTop/LabelTop/LabelTopHight"));
		int stars = GameLevel.Instance.Level;
		Assert.True(stars > 0);
		Assert.Equal(stars.ToString(), Text(Lose + "AnchorCenter/LabelStarGold/LabelStar"));
		// Run gold is 10 per star plus 10, and it is added to the starting 1000; with Level 2 that
		// is 30 shown and 1030 banked.
		Assert.Equal((stars * 10 + 10).ToString(), Text(Lose + "AnchorCenter/LabelAllGold"));
		Assert.Equal(1000 + stars * 10 + 10, Data.Gold);
	}

	[Fact]
	public void ALowerScoreKeepsTheBestScore()
	{
		StartGame();
		StartRun();
		// The best score is raised after the run has started, so the crash score is compared
		// against 999 and must leave it in place, with no new-best marker.
		Data.Top = 999;
		CrashUntilOver();
		Assert.Equal("999", Text(Lose + "AnchorTop/LabelTop"));
		Assert.False(Shown(Lose + "AnchorTop/LabelTop/LabelTopHight"));
		Assert.Equal(999, Data.Top);
	}

	[Fact]
	public void TheResultsVideoGrantsTheSettingsGems()
	{
		StartGame();
		StartRun();
		CrashUntilOver();
		Sdk.TBLogoutCallBack();
		Do("wait 1");
		// The reward is AdvGem of the first settings row; after Sdk.TBLogoutCallBack it must be in
		// Data.Gem and in both message labels.
		int gem = Singleton<Client.Table.SettingManager>.Instance.GetAllItem()[0].AdvGem;
		Assert.Equal(gem, Data.Gem);
		Assert.Equal("恭喜你成功领取了 [8DEEEE]" + gem + "钻石[-]", Text("MessageWnd/LabelContent"));
		Assert.Equal(Text("MessageWnd/LabelContent"), Text(Lose + "AnchorCenter/LabelGetMovieGold"));
	}

	[Fact]
	public void KeysAndSteeringButtonsSteerOnlyOnceTheRunIsFired()
	{
		StartGame();
		OpenRun();
		Do("press " + Fight + "AnchorBottomLeft/ButtonLeft down");
		// The left button held before firing leaves steering at 0, and the same press gives -1
		// once the run is fired.
		Assert.Equal(0f, Player.CarController.steerInput);
		Do("click " + Fight + "AnchorBottomRightBotton/ButtonFire");
		Assert.Equal(-1f, Player.CarController.steerInput);
		Do("press " + Fight + "AnchorBottomLeft/ButtonLeft up");
		Do("key D down");
		Assert.Equal(1f, Player.CarController.steerInput);
		Do("key A down");
		Do("wait 0.5");
		// With A and D both held, steering must cancel to 0 and the brake must be fully on.
		Assert.Equal(0f, Player.CarController.steerInput);
		Assert.Equal(1f, Player.CarController.brakeInput);
	}

	[Fact]
	public void UsingAnItemSpendsOneAndIsRefusedWhileItCoolsDown()
	{
		StartGame();
		// Item 3 with a stock of 2 fills slot 0. The first use spends one and sets God, an
		// immediate second use is refused, and after 10 seconds the last one is spent.
		Data.Package.List.Add(new Item { ID = 3, Num = 2 });
		StartRun();
		Do("click " + Fight + "AnchorBottom/ButtonItem0");
		Assert.Equal("1", Text(Fight + "AnchorBottom/ButtonItem0/LabelNum"));
		Assert.True(Player.God);
		Do("click " + Fight + "AnchorBottom/ButtonItem0");
		Assert.Equal("1", Text(Fight + "AnchorBottom/ButtonItem0/LabelNum"));
		Do("wait 10");
		Do("click " + Fight + "AnchorBottom/ButtonItem0");
		Assert.Equal("0", Text(Fight + "AnchorBottom/ButtonItem0/LabelNum"));
	}

	[Fact]
	public void AnItemOutOfStockOffersItForAVideo()
	{
		StartGame();
		StartRun();
		Do("click " + Fight + "AnchorBottom/ButtonItem1");
		// The empty slot opens the buy window in place of the run. After the callback the run is
		// back and the slot's cooldown label has text, yet the package holds no item 4.
		Assert.False(Shown("FightMainWnd"));
		Assert.Equal("数量不足", Text("SceneBuyItemWnd/LabelTitle"));
		Sdk.TBLogoutCallBack();
		Do("wait 1");
		Assert.False(Shown("SceneBuyItemWnd"));
		Assert.True(Shown("FightMainWnd"));
		Assert.Null(Data.Package.FindItem(4));
		Assert.NotEmpty(Text(Fight + "AnchorBottom/ButtonItem1/SliderCD/LabelCD"));
	}

	[Fact]
	public void TheCarSkillRepairsAndThenCoolsDown()
	{
		StartGame();
		StartRun(5);
		Do("wait 5");
		Do("collide PoliceCar");
		// A police hit costs 50 of 1000 HP and the skill refills it. A second use one second later
		// is still cooling down, so HP stays at 950.
		Assert.Equal("950/1000", Text(HP));
		Do("click " + Fight + "AnchorTopRight/ButtonItemCar");
		Assert.Equal("1000/1000", Text(HP));
		Assert.False(Shown(Fight + "AnchorTopRight/ButtonItemCar/FX_UI"));
		Do("wait 1");
		Do("collide PoliceCar");
		Do("click " + Fight + "AnchorTopRight/ButtonItemCar");
		Assert.Equal("950/1000", Text(HP));
	}
}
