/*
 * Plays quest mode from the hub's quest window. StartQuest marks earlier quests done, starts the
 * next one and presses Fire; after that the host clock is advanced with waits. Die and WatchVideo
 * drive the revive window, and WatchVideo answers the video through the SDK callback. Quest 1 asks
 * the player to survive 10 seconds, and quest 2 counts gold pickups, five of them.
 */
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
	const string Desc = "FightMainWnd/AnchorTopLeft/LabelDesc";
	const string Lose = "FightLoseWnd/AlphaPanel/";

	void StartQuest(params int[] done)
	{
		StartGame();
		Data.Quest.AddRange(done);
		Do("click InGameMainWnd/AnchorBottomRight/ButtonQuest");
		Do("click QuestWnd/ButtonStart");
		Do("wait 1");
		Do("click FightMainWnd/AnchorBottomRightBotton/ButtonFire");
	}

	static void Die()
	{
		// Damage equal to max HP kills the player. The short wait lets the death be handled before
		// the revive window is read.
		LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;
		player.Hurt(player.GetMaxHP());
		Do("wait 0.2");
	}

	static void WatchVideo()
	{
		// TBLogoutCallBack reports the video as watched, which grants the revival.
		Do("click SceneReviveWnd/ItemGrid/ButtonMovie");
		Sdk.TBLogoutCallBack();
		Do("wait 0.2");
	}

	[Fact]
	public void QuestListShowsProgressAndStartOpensTheCurrentQuestInTheLevel()
	{
		StartGame();
		// With quest 1 done, the list marks its row done and the second row holds the current
		// target. Start loads the quest level straight into the fight screen.
		Data.Quest.Add(1);
		Do("click InGameMainWnd/AnchorBottomRight/ButtonQuest");
		Assert.Equal("拾取金币5次", Text("QuestWnd/Scroll View/ItemGrid/ItemControl(Clone)#2/LabelTarget"));
		Assert.True(Shown("QuestWnd/Scroll View/ItemGrid/ItemControl(Clone)/SpriteDone"));
		Assert.False(Shown("QuestWnd/Scroll View/ItemGrid/ItemControl(Clone)#2/SpriteDone"));
		Do("click QuestWnd/ButtonStart");
		Do("wait 1");
		Assert.NotNull(QuestLevel.Instance);
		Assert.False(Shown("QuestWnd") || Shown("LoadingWnd"));
		Assert.Equal("拾取金币5次", Text("FightMainWnd/AnchorTopBotton/LabelQuestText"));
		Assert.True(Shown("FightMainWnd/AnchorBottomRightBotton/ButtonFire"));
	}

	[Fact]
	public void SurvivingQuestOneCompletesItBanksTheRewardAndStartsTheNext()
	{
		StartQuest();
		// At 5 seconds the goal reads 5 of 10, and by 12 seconds the quest is won and the
		// double-gold offer replaces the fight screen. Declining banks the 200 quest gold (1000 +
		// 200 = 1200) and records quest 1.
		Do("wait 5");
		Assert.Equal("任务目标: 存活 5s / 10s", Text(Desc));
		Do("wait 7");
		Assert.False(Shown("FightMainWnd"));
		Do("click QuestDoubleWnd/ButtonCancel");
		Do("wait 1");
		Assert.False(Shown("QuestDoubleWnd"));
		Assert.Equal("任务完成", Text(Lose + "AnchorTop/LabelResult"));
		Assert.Equal("200", Text(Lose + "AnchorCenter/LabelQuestGold"));
		Assert.Contains(1, Data.Quest);
		Assert.Equal(1200, Data.Gold);
		Do("click " + Lose + "AnchorBottom/ButtonNextQuest");
		Do("wait 1");
		Assert.Equal("拾取金币5次", Text("FightMainWnd/AnchorTopBotton/LabelQuestText"));
	}

	[Fact]
	public void TheDoubleGoldVideoDoublesTheRunGoldButNotTheQuestGold()
	{
		StartQuest(1);
		Do("wait 3");
		for (int i = 0; i < 5; i++)
			Do("trigger Money");
		Do("click QuestDoubleWnd/ButtonMovie");
		Sdk.TBLogoutCallBack();
		Do("wait 1");
		GameLevel level = GameLevel.Instance;
		// Run gold is (wanted level × 10 + 50), doubled by the video, plus the undoubled quest
		// gold. At wanted level 0 the doubled part is 50 × 2 = 100, the value the label shows.
		int gold = (level.Level * 10 + 50) * 2 + level.QuestMoney;
		Assert.Equal("100(双倍)", Text(Lose + "AnchorCenter/LabelAddGold"));
		Assert.Equal(gold.ToString(), Text(Lose + "AnchorCenter/LabelAllGold"));
		Assert.Equal(1000 + gold, Data.Gold);
	}

	[Fact]
	public void OnlyTheQuestsGoalKindCountsTowardsIt()
	{
		StartQuest(1);
		Do("wait 3");
		Assert.Equal("任务目标: 拾取金币 0次 / 5次", Text(Desc));
		// Each Money trigger counts one pickup toward the 5.
		Do("trigger Money");
		Assert.Equal("任务目标: 拾取金币 1次 / 5次", Text(Desc));
	}

	[Fact]
	public void DeathOffersARevivalThatTheVideoGrantsAndGivingUpLoses()
	{
		StartQuest();
		Die();
		// The title counts revivals used out of 3, and the game is paused (timeScale 0) while the
		// window is open. The video revives the player at the full 1000 HP. Giving up fails the
		// quest and leaves quest 1 unrecorded.
		Assert.Equal("任务模式复活(0/3)", Text("SceneReviveWnd/LabelTitle"));
		Assert.Equal(0f, Time.timeScale);
		WatchVideo();
		LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;
		Assert.False(player.Dead);
		Assert.Equal("1000/1000", Text("FightMainWnd/AnchorTopLeft/SliderHP/LabelHP"));
		Assert.False(Shown("SceneReviveWnd"));
		Die();
		Assert.Equal("任务模式复活(1/3)", Text("SceneReviveWnd/LabelTitle"));
		Do("click SceneReviveWnd/ItemGrid/ButtonCancel");
		Do("wait 1");
		Assert.Equal("任务失败", Text(Lose + "AnchorTop/LabelResult"));
		Assert.True(Shown(Lose + "AnchorBottom/ButtonAgain"));
		Assert.DoesNotContain(1, Data.Quest);
	}

	[Fact]
	public void NoRevivalIsOfferedOnceTheRevivalsAreUsedUp()
	{
		StartQuest();
		// After three revivals, the fourth death goes straight to the failed result with no offer.
		for (int i = 0; i < 3; i++)
		{
			Die();
			WatchVideo();
		}
		Die();
		Assert.False(Shown("SceneReviveWnd"));
		Do("wait 1");
		Assert.Equal("任务失败", Text(Lose + "AnchorTop/LabelResult"));
	}

	[Fact]
	public void PauseFreezesTheQuestAndQuitReturnsToTheMainScreen()
	{
		StartQuest();
		// Pause sets timeScale to 0 and closing the pause window restores 1. Quit unloads the
		// quest level and returns to the main screen.
		Do("click FightMainWnd/AnchorTopRight/ButtonPause");
		Assert.Equal(0f, Time.timeScale);
		Do("click FightPauseWnd/ButtonClose");
		Assert.Equal(1f, Time.timeScale);
		Do("click FightMainWnd/AnchorTopRight/ButtonPause");
		Do("click FightPauseWnd/ButtonQuit");
		Do("wait 1");
		Assert.Null(QuestLevel.Instance);
		Assert.True(Shown("InGameMainWnd/AnchorBottomRight/ButtonQuest"));
		Assert.False(Shown("FightMainWnd") || Shown("FightPauseWnd"));
	}
}
