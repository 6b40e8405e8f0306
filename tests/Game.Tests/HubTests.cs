/*
 * Exercises the main screen and the windows it opens: badges, sign-in, daily tasks and their
 * activity chests, achievements, package, daily gift, settings, language, guide, the comment
 * prompt and the reward after a quest run. Most tests edit Data directly, then reach or re-show
 * the hub through clicks so the windows read the new values. Rule tests call PlayerDataManager's
 * Request methods and check that a refusal changes nothing. Count appends one DailyTypeData entry
 * per call, so each type is counted once per test.
 */
using System;
using UnityEngine;
using Xunit;

public class HubTests : GameTest
{
	const string Hub = "InGameMainWnd/";
	/// <summary>
	/// SpriteHight under a hub button is its badge, shown while something behind that button can be
	/// claimed.
	/// </summary>
	const string SignBadge = Hub + "AnchorTopLeft/ButtonSignin/SpriteHight";
	const string QuestBadge = Hub + "AnchorBottomRight/ButtonDailyQuest/SpriteHight";
	const string PackageBadge = Hub + "AnchorBottomRight/ButtonPackage/SpriteHight";
	const string Daily = "DailyQuestWnd/DailyQuest/";
	const string DailyRow = Daily + "Scroll View/ItemGrid/ItemControl(Clone)";

	static PlayerDataManager Manager => Singleton<PlayerDataManager>.Instance;

	/// <summary>
	/// Sets a goal type's progress. For example, Count(1, 60) meets the type-1 daily task, whose
	/// target is 60.
	/// </summary>
	static void Count(int type, int count)
	{
		Data.DailyTypeData.List.Add(new DailyTypeItemData { Type = type, Count = count });
	}

	[Fact]
	public void HubBadgesFollowWhatCanBeClaimedWhenThePlayerComesBack()
	{
		StartGame();
		Assert.True(Shown(SignBadge));
		Assert.False(Shown(QuestBadge));
		Assert.False(Shown(PackageBadge));
		Data.SigninTime = DateTime.Now.Ticks;
		Data.Package.List.Add(new Item { ID = 101, Num = 1 });
		Count(1, 60);
		// Opening and closing the settings window shows the hub again, which re-reads the data
		// changed above. Signing in today hides the sign-in badge, package item 101 lights the
		// package badge, and the met type-1 task lights the daily-quest badge.
		Do("click " + Hub + "AnchorTopRight/ButtonSetup");
		Do("click SetupWnd/ButtonClose");
		Assert.False(Shown(SignBadge));
		Assert.True(Shown(QuestBadge));
		Assert.True(Shown(PackageBadge));
	}

	[Fact]
	public void HubButtonsOpenTheirWindowsAndClosingComesBackToTheHub()
	{
		StartGame();
		// Each entry is a hub button path and the window it opens, split on the space. Every
		// window hides the hub while open, and the hub is back a second after that window's close
		// button.
		string[] windows = { "AnchorTopLeft/ButtonSignin SigninWnd", "AnchorTopLeft/ButtonFirstCharge FirstChargeWnd", "AnchorTopRight/ButtonSetup SetupWnd", "AnchorBottomRight/ButtonQuest QuestWnd", "AnchorBottomRight/ButtonDailyQuest DailyQuestWnd", "AnchorBottomRight/ButtonPackage PackageWnd", "AnchorBottomRight/ButtonShop ShopWnd" };
		foreach (string pair in windows)
		{
			string[] p = pair.Split(' ');
			Do("click " + Hub + p[0]);
			Assert.True(Shown(p[1]), p[1]);
			Assert.False(Shown("InGameMainWnd"));
			Do("click " + p[1] + "/ButtonClose");
			Do("wait 1");
			Assert.False(Shown(p[1]), p[1]);
			Assert.True(Shown("InGameMainWnd"));
		}
		// The chest and garage are checked separately: both need a wait to open, the chest's close
		// button sits under an anchor, and the garage leaves through Start.
		Do("click " + Hub + "AnchorBottomLeft/ButtonChest");
		Do("wait 1");
		Assert.True(Shown("ChestWnd"));
		Do("click ChestWnd/AnchorBottomRight/ButtonClose");
		Do("wait 1");
		Do("click " + Hub + "AnchorBottomLeft/ButtonGarage");
		Do("wait 1");
		Assert.True(Shown("CarsWnd"));
		Do("click CarsWnd/Sort/AnchorBottomRight/ButtonStart");
		Do("wait 1");
		// Quest 1 is marked done before the endless button is pressed, as OpenRun does.
		Data.Quest.Add(1);
		Do("click " + Hub + "AnchorBottom/ButtonEndless");
		Do("wait 1");
		Assert.True(Shown("FightMainWnd"));
		Assert.False(Shown("InGameMainWnd"));
	}

	[Fact]
	public void SigninClaimsTodaysRewardOnce()
	{
		StartGame();
		// last signed in on this day of the month, a year ago
		Data.SigninTime = DateTime.Now.AddYears(-1).Ticks;
		Do("click " + Hub + "AnchorTopLeft/ButtonSignin");
		// Claiming today's row adds 500 gold to the 1000, counts one sign-in and marks the row
		// done. It also turns off the row's collider, so the row can't be claimed again.
		Do("click SigninWnd/Scroll View/ItemGrid/ItemControl(Clone)");
		Assert.Equal(1, Data.SigninCount);
		Assert.Equal(1500, Data.Gold);
		Assert.True(Shown("SigninWnd/Scroll View/ItemGrid/ItemControl(Clone)/SpriteDone"));
		Assert.Contains("1", Text("SigninWnd/LabelDesc"));
		Assert.Equal("500", Text("RewardWnd/ItemGrid/ItemControl(Clone)/LabelNum"));
		Assert.False(UI("SigninWnd/Scroll View/ItemGrid/ItemControl(Clone)").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void DailyTasksClaimedFillActivityThatOpensTheFirstChest()
	{
		StartGame();
		// Types 1 and 4 at 60 and 20 meet two daily tasks. At activity 0 the first chest's
		// collider is off.
		Count(1, 60);
		Count(4, 20);
		Do("click " + Hub + "AnchorBottomRight/ButtonDailyQuest");
		Assert.False(UI(Daily + "1").GetComponent<Collider>().enabled);
		// Each claim gives 200 gold and 20 activity: 1000 + 2 × 200 = 1400 gold and 2 × 20 = 40
		// activity. That is enough to light the first chest, where 29 is not.
		Do("click " + DailyRow + "/ButtonReceiveDailyQuest");
		Do("click " + DailyRow + "/ButtonReceiveDailyQuest");
		Assert.Equal(1400, Data.Gold);
		Assert.Equal(40, Data.DailyQuestData.Activity);
		Assert.Contains("40/100", Text(Daily + "SliderActivity/LabelActivity"));
		Assert.True(Shown("RewardWnd"));
		Assert.True(Shown(Daily + "1/Hight"));
		// The first chest pays 500 gold (1400 → 1900), is recorded in ChestList and hides. The
		// second chest stays locked.
		Do("click " + Daily + "1");
		Assert.Equal(1900, Data.Gold);
		Assert.Equal(1, Data.DailyQuestData.ChestList[0].ID);
		Assert.False(Shown(Daily + "1"));
		Assert.False(UI(Daily + "2").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void AchievementReachedIsClaimedForGems()
	{
		StartGame();
		// A type-11 count of 300 meets achievement 1, which pays 10 gems and is then marked
		// Receive 1.
		Count(11, 300);
		Do("click " + Hub + "AnchorBottomRight/ButtonDailyQuest");
		Do("click DailyQuestWnd/ToggleAchievement");
		string row = "DailyQuestWnd/Achievement/Scroll View/ItemGrid/ItemControl(Clone)";
		Do("click " + row + "/ButtonReceiveAchievement");
		Assert.Equal(10, Data.Gem);
		Assert.Equal(1, Data.AchievementData.List.Find(x => x.ID == 1).Receive);
		Assert.False(Shown(row + "/ButtonReceiveAchievement"));
		Assert.True(Shown(row + "/LabelDone"));
		Assert.Equal("10", Text(Hub + "ResourcesWnd/ButtonRecharge/LabelGem"));
	}

	[Fact]
	public void PackageGoldBagOpensIntoTheRewardWindow()
	{
		StartGame();
		// Package item 101 opens into 500 gold and is used up.
		Data.Package.List.Add(new Item { ID = 101, Num = 1 });
		Do("click " + Hub + "AnchorBottomRight/ButtonPackage");
		Do("click PackageWnd/Scroll View/ItemGrid/ItemControl(Clone)/ButtonUse");
		Assert.Equal(1500, Data.Gold);
		Assert.Empty(Data.Package.List);
		Assert.Equal("500", Text("RewardWnd/ItemGrid/ItemControl(Clone)/LabelNum"));
		Assert.False(Shown("PackageWnd/Scroll View/ItemGrid/ItemControl(Clone)"));
	}

	[Fact]
	public void DailyGiftUnlocksAfterTheVideoAndIsClaimed()
	{
		StartGame();
		Do("click " + Hub + "AnchorTopLeft/ButtonFirstCharge");
		// The video button logs an fcm request. TBLogoutCallBack then counts one MovieCount and
		// swaps the video button for Receive. Receive pays 100 gems and two of item 6, and sets
		// FirstCharge to 2.
		Do("click FirstChargeWnd/ButtonMovie");
		Assert.Contains(Logs, l => l.Contains("fcm(FirstChargeWnd(Clone))"));
		Assert.False(Shown("FirstChargeWnd/ButtonReceive"));
		Sdk.TBLogoutCallBack();
		Assert.Equal(1, Data.MovieCount);
		Assert.False(Shown("FirstChargeWnd/ButtonMovie"));
		Do("click FirstChargeWnd/ButtonReceive");
		Assert.Equal(2, Data.FirstCharge);
		Assert.Equal(100, Data.Gem);
		Assert.Equal(2, Data.Package.FindItem(6).Num);
		Assert.True(Shown("RewardWnd"));
		Assert.False(Shown("FirstChargeWnd/ButtonReceive"));
	}

	[Fact]
	public void SetupTogglesMuteAndShadows()
	{
		StartGame();
		Light light = GameObject.Find("Directional light").GetComponent<Light>();
		Assert.Equal(LightShadows.Hard, light.shadows);
		Do("click " + Hub + "AnchorTopRight/ButtonSetup");
		// ToggleMute sets the mixer's Pitch to 0 and saves Mute 1, and ToggleSave turns the
		// light's shadows off. Clicking both again restores Pitch 1 and hard shadows and saves
		// Save 0.
		Do("click SetupWnd/ToggleMute");
		Do("click SetupWnd/ToggleSave");
		float pitch;
		MainScript.Instance.AudioMixers.GetFloat("Pitch", out pitch);
		Assert.Equal(0f, pitch);
		Assert.Equal(LightShadows.None, light.shadows);
		Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
		Do("click SetupWnd/ToggleMute");
		Do("click SetupWnd/ToggleSave");
		MainScript.Instance.AudioMixers.GetFloat("Pitch", out pitch);
		Assert.Equal(1f, pitch);
		Assert.Equal(LightShadows.Hard, light.shadows);
		Assert.Equal(0, PlayerPrefs.GetInt("Save"));
	}

	[Fact]
	public void LanguageChoiceSwitchesLocalizationAndIsSaved()
	{
		StartGame();
		Do("click " + Hub + "AnchorTopRight/ButtonSetup");
		// The language window replaces the settings window. Each toggle switches Localization at
		// once and saves the choice in PlayerPrefs. Labels already on screen change when their
		// window is shown again, as the settings and hub labels show after closing.
		Do("click SetupWnd/ButtonLanguage");
		Assert.False(Shown("SetupWnd"));
		Do("click LanguageWnd/Scroll View/ItemGrid/ToggleJapanese");
		Assert.Equal("お知らせ", Localization.Get("提示"));
		Do("click LanguageWnd/Scroll View/ItemGrid/ToggleEnglish");
		Assert.Equal("Notice", Localization.Get("提示"));
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.True(UI("LanguageWnd/Scroll View/ItemGrid/ToggleEnglish").GetComponent<UIToggle>().value);
		Assert.Equal("English", Text("LanguageWnd/Scroll View/ItemGrid/ToggleEnglish/Label"));
		Do("click LanguageWnd/ButtonClose");
		Assert.True(Shown("SetupWnd"));
		Assert.Equal("Language", Text("SetupWnd/ButtonLanguage/Label"));
		Do("click SetupWnd/ButtonClose");
		Do("wait 1");
		Assert.Equal("Settings", Text(Hub + "AnchorTopRight/ButtonSetup/Label"));
		Do("click " + Hub + "AnchorTopRight/ButtonSetup");
		Do("click SetupWnd/ButtonLanguage");
		Do("click LanguageWnd/Scroll View/ItemGrid/ToggleChineseSimplified");
		Assert.Equal("英语", Text("LanguageWnd/Scroll View/ItemGrid/ToggleEnglish/Label"));
		Do("click LanguageWnd/ButtonClose");
		Assert.Equal("语言", Text("SetupWnd/ButtonLanguage/Label"));
		Do("click SetupWnd/ButtonClose");
		Assert.Equal("设置", Text(Hub + "AnchorTopRight/ButtonSetup/Label"));
	}

	[Fact]
	public void GuidePointsAtTheQuestButtonAndItsCloneMovesOnToTheQuestWindow()
	{
		// On a fresh save the guide points at a copy of the quest button inside GuideWnd. Clicking
		// the copy opens the quest window and saves GuideStep 2, and the guide moves on to a copy
		// of the Start button.
		StartGame();
		Assert.Equal("点击这里进入任务", Text("GuideWnd/Arrow/Arrow1/Label"));
		Do("click GuideWnd/ButtonQuest(Clone)");
		Do("wait 1");
		Assert.True(Shown("QuestWnd"));
		Assert.Equal(2, PlayerPrefs.GetInt("GuideStep"));
		Assert.True(Shown("GuideWnd/ButtonStart(Clone)"));
		Assert.Equal("点击开始任务", Text("GuideWnd/Arrow/Arrow1/Label"));
	}

	[Fact]
	public void CommentPromptAnswersAreKept()
	{
		StartGame();
		foreach (string answer in new[] { "ButtonLater", "ButtonComment", "ButtonNo" })
		{
			// RunCount equal to CommentRun makes the comment prompt due, and it appears when the
			// chest window closes. Later leaves Comment at 0 and moves CommentRun on by 3 (5 → 8);
			// Comment and No set Comment to 1 and leave CommentRun at 5. Both fields are reset for
			// each answer.
			Data.Comment = 0;
			Data.RunCount = Data.CommentRun = 5;
			Do("click " + Hub + "AnchorBottomLeft/ButtonChest");
			Do("wait 1");
			Do("click ChestWnd/AnchorBottomRight/ButtonClose");
			Do("wait 1");
			Do("click CommentWnd/" + answer);
			Do("wait 1");
			Assert.False(Shown("CommentWnd"));
			Assert.Equal(answer == "ButtonLater" ? 0 : 1, Data.Comment);
			Assert.Equal(answer == "ButtonLater" ? 8 : 5, Data.CommentRun);
		}
	}

	[Fact]
	public void FiveHourRewardAfterARunOpensTheFightReward()
	{
		StartGame();
		// Surviving quest 1 ends the run, and declining the double-gold offer reaches the result
		// window. Its reward button pays 100 to 199 gold and shows the amount in FightRewardWnd;
		// once that window closes, the button is hidden.
		Do("click " + Hub + "AnchorBottomRight/ButtonQuest");
		Do("click QuestWnd/ButtonStart");
		Do("wait 1");
		Do("click FightMainWnd/AnchorBottomRightBotton/ButtonFire");
		Do("wait 14");
		Do("click QuestDoubleWnd/ButtonCancel");
		int gold = Data.Gold;
		Do("click FightLoseWnd/AlphaPanel/AnchorCenter/ButtonReward");
		int reward = int.Parse(Text("FightRewardWnd/LabelGold"));
		Assert.InRange(reward, 100, 199);
		Assert.Equal(gold + reward, Data.Gold);
		Assert.False(Shown("FightLoseWnd"));
		Do("wait 4");
		Do("click FightRewardWnd/ButtonClose");
		Assert.True(Shown("FightLoseWnd"));
		Assert.False(Shown("FightLoseWnd/AlphaPanel/AnchorCenter/ButtonReward"));
	}

	[Fact]
	public void SigninIsRefusedOnceDoneToday()
	{
		StartGame();
		Data.SigninTime = DateTime.Now.Ticks;
		// A second sign-in on the same day is refused and pays nothing.
		Assert.False(Manager.RequestSignin(1));
		Assert.Equal(0, Data.SigninCount);
		Assert.Equal(1000, Data.Gold);
	}

	[Fact]
	public void DailyTaskIsRefusedBeforeItsTargetAndOnceClaimed()
	{
		StartGame();
		// 59 is one short of the type-1 target of 60. At 60 one claim pays 200 gold and 20
		// activity, and a second claim is refused.
		Count(1, 59);
		Assert.False(Manager.RequestReceiveDailyQuest(1));
		Data.DailyTypeData.List[0].Count = 60;
		Assert.True(Manager.RequestReceiveDailyQuest(1));
		Assert.False(Manager.RequestReceiveDailyQuest(1));
		Assert.Equal(1200, Data.Gold);
		Assert.Equal(20, Data.DailyQuestData.Activity);
	}

	[Fact]
	public void ActivityChestIsRefusedBelowItsActivity()
	{
		StartGame();
		// Activity 29 is below what the first chest needs, so nothing is paid or recorded.
		Data.DailyQuestData.Activity = 29;
		Assert.False(Manager.RequestReceiveDailyQuestChest(1));
		Assert.Empty(Data.DailyQuestData.ChestList);
		Assert.Equal(1000, Data.Gold);
	}

	[Fact]
	public void NewDayClearsDailyDataButKeepsAchievements()
	{
		StartGame();
		Count(1, 60);
		Count(11, 323);
		Data.DailyQuestData.Activity = 40;
		Data.AchievementData.List.Add(new DailyQuestItemData { ID = 1, Receive = 1 });
		// With DailyTime set to yesterday, opening the daily window starts a new day. Daily counts
		// and activity are cleared, while the type-11 count and the claimed achievement stay, and
		// DailyTime becomes today's date.
		Data.DailyTime = DateTime.Now.Date.AddDays(-1).Ticks;
		Do("click " + Hub + "AnchorBottomRight/ButtonDailyQuest");
		Assert.Contains("0/100", Text(Daily + "SliderActivity/LabelActivity"));
		Assert.Null(Data.DailyTypeData.List.Find(x => x.Type == 1));
		Assert.Equal(323, Data.DailyTypeData.List.Find(x => x.Type == 11).Count);
		Assert.Equal(0, Data.DailyQuestData.Activity);
		Assert.Single(Data.AchievementData.List);
		Assert.Equal(DateTime.Now.Date.Ticks, Data.DailyTime);
	}
}
