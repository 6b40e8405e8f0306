/*
 * Drives the garage, chest and shop windows through host commands and checks the player data each
 * leaves behind. Every test starts from the fresh save that GameTest's constructor sets up: 1000
 * gold, no gems and only car 1. Some tests click through the UI. Others call PlayerDataManager's
 * Request methods directly to pin down a rule without the windows. Tests that depend on a chest
 * roll call SeedRoll right before the click, so the game's own next calls to UnityEngine.Random
 * replay a chosen sequence.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	static PlayerDataManager Manager => Singleton<PlayerDataManager>.Instance;

	/// <summary>
	/// Counts every car copy held: each owned car counts itself plus its Num spare copies, so one
	/// car with Num 2 gives 3. Each chest draw raises this by one.
	/// </summary>
	static int Copies => Data.Cars.List.Sum(c => c.Num + 1);

	/// <summary>
	/// Both openers run the host clock a second after the click, so the window has opened before
	/// anything in it is read.
	/// </summary>
	void OpenGarage()
	{
		Do("click InGameMainWnd/AnchorBottomLeft/ButtonGarage");
		Do("wait 1");
	}

	void OpenChest()
	{
		Do("click InGameMainWnd/AnchorBottomLeft/ButtonChest");
		Do("wait 1");
	}

	/// <summary>
	/// The tab argument is the toggle's name under ShopWnd, such as ToggleItem, ToggleGold or
	/// ToggleGem.
	/// </summary>
	void OpenShopTab(string tab)
	{
		Do("click InGameMainWnd/AnchorBottomRight/ButtonShop");
		Do("click ShopWnd/" + tab);
	}

	// Seeds the engine's random numbers so that the roll after `skip` earlier calls falls in [low, high).
	static void SeedRoll(int skip, int low, int high)
	{
		// Tries seeds 0, 1, 2 and so on, replaying skip throwaway rolls for each and testing the
		// next one. The range [low, high) must be a non-empty part of 0..99, or the loop never
		// ends.
		for (int seed = 0; ; seed++)
		{
			UnityEngine.Random.InitState(seed);
			for (int i = 0; i < skip; i++)
				UnityEngine.Random.Range(0, 100);
			int roll = UnityEngine.Random.Range(0, 100);
			if (roll >= low && roll < high)
			{
				// Re-seeding rewinds the sequence, so the game's own calls after this return draw
				// the same skip rolls and then the wanted one. Any other Random call in between
				// would shift it.
				UnityEngine.Random.InitState(seed);
				return;
			}
		}
	}

	[Fact]
	public void GarageBrowsesTheCarsAndStartsWithTheChosenOne()
	{
		StartGame();
		Data.Cars.List.Add(new Item { ID = 3, Level = 1, SkillLv = 1 });
		OpenGarage();
		// One car at the start plus car 3 added above gives 2 owned of 5.
		Assert.Equal("2/5", Text("CarsWnd/Sort/AnchorBottomLeft/LabelCount"));
		// Centring grid item 4 selects a car the player doesn't own, so the garage offers
		// ButtonCars and hides Start.
		Do("center CarsWnd/SoftClip/ItemGrid/4");
		Assert.Contains("赛车", Text("CarsWnd/Sort/AnchorTop/LabelName"));
		Assert.True(Shown("CarsWnd/Sort/AnchorBottomButton/ButtonCars"));
		Assert.False(Shown("CarsWnd/Sort/AnchorBottomRight/ButtonStart"));
		Do("center CarsWnd/SoftClip/ItemGrid/3");
		// Start stores the centred car as Data.Role (here 3, the car added above) and goes back to
		// the main screen.
		Do("click CarsWnd/Sort/AnchorBottomRight/ButtonStart");
		Do("wait 1");
		Assert.Equal(3, Data.Role);
		Assert.True(Shown("InGameMainWnd/AnchorBottom/ButtonEndless"));
	}

	[Fact]
	public void CarLevelUpSpendsGoldAndShortGoldOffersTheShop()
	{
		StartGame();
		OpenGarage();
		// ButtonUp opens the level panel. One level-up takes car 1 from level 1 to 2 and gold from
		// 1000 to 900.
		Do("click CarsWnd/Sort/AnchorBottom/ButtonUp");
		Do("click CarsWnd/Sort/AnchorRight/ButtonLvUp");
		Assert.Equal("Lv.2", Text("CarsWnd/Sort/AnchorRight/LabelHPLvMin"));
		Assert.Equal("900", Text("CarsWnd/ResourcesWnd/ButtonGold/LabelGold"));
		// 199 gold is short of the next level, so the click is refused with the short-of-gold
		// prompt and neither level nor gold changes. Confirming closes the garage and opens the
		// shop on its gold rows.
		Data.Gold = 199;
		Do("click CarsWnd/Sort/AnchorRight/ButtonLvUp");
		Assert.Equal("金币不足!是否前往充值?", Text("MessageWnd/LabelContent"));
		Do("click MessageWnd/ItemGrid/ButtonConfirm");
		Assert.False(Shown("CarsWnd"));
		Assert.Equal("1000 金币", Text("ShopWnd/Scroll View/ItemGrid/ItemControlGold(Clone)/LabelName"));
		Assert.Equal(2, Data.Cars.FindItem(1).Level);
		Assert.Equal(199, Data.Gold);
	}

	[Fact]
	public void CarSkillUpUsesCopiesAndShortCopiesOfferTheChest()
	{
		StartGame();
		// Num 1 gives car 1 one spare copy, which is what the first skill-up needs. The count
		// reads 1/1 before it is spent and 0/1 after.
		Data.Cars.FindItem(1).Num = 1;
		OpenGarage();
		Do("click CarsWnd/Sort/AnchorBottom/ButtonUp");
		Assert.Equal("1/1", Text("CarsWnd/Sort/AnchorLeft/LabelCount"));
		Do("click CarsWnd/Sort/AnchorLeft/ButtonSkillUp");
		Assert.Equal("Lv.2", Text("CarsWnd/Sort/AnchorLeft/LabelSkillLvMin"));
		Assert.Equal("0/1", Text("CarsWnd/Sort/AnchorLeft/LabelCount"));
		// With no spare left the second skill-up is refused. Confirming the prompt sends the
		// player to the chest window.
		Do("click CarsWnd/Sort/AnchorLeft/ButtonSkillUp");
		Assert.Equal("升级所需车辆不足!是否前往抽车?", Text("MessageWnd/LabelContent"));
		Assert.Equal(2, Data.Cars.FindItem(1).SkillLv);
		Do("click MessageWnd/ItemGrid/ButtonConfirm");
		Do("wait 1");
		Assert.True(Shown("ChestWnd/AnchorBottom/ButtonOne"));
	}

	[Fact]
	public void ChestSingleDrawPaysGoldAndShowsTheCar()
	{
		StartGame();
		OpenChest();
		Do("click ChestWnd/AnchorBottom/ButtonOne");
		// A single draw costs 500 of the 1000 gold and adds one copy. The draw's controls hide
		// while it plays, and after 3 seconds ChestGetWnd shows the car's name.
		Assert.Equal(500, Data.Gold);
		Assert.Equal(2, Copies);
		Assert.False(Shown("ChestWnd/AnchorBottom"));
		Do("wait 3");
		Assert.False(Shown("ChestWnd"));
		Assert.False(string.IsNullOrEmpty(Text("ChestGetWnd/LabelName")));
		Do("click ChestGetWnd/ButtonClose");
		Do("wait 1");
		// Closing the result returns to the chest window, whose gold label now shows the lowered
		// 500.
		Assert.True(Shown("ChestWnd/AnchorBottom/ButtonOne"));
		Assert.Equal("500", Text("ChestWnd/ResourcesWnd/ButtonGold/LabelGold"));
	}

	[Fact]
	public void ChestTenDrawPaysGemsAndRevealsTenCars()
	{
		StartGame();
		Data.Gem = 100;
		OpenChest();
		Do("click ChestWnd/AnchorBottom/ButtonTen");
		// Ten draws cost 100 gems and add ten copies (1 + 10 = 11). The reveal is staged: at 6.5
		// seconds the first name shows but not the tenth, and by 11.5 all ten names and views are
		// shown.
		Assert.Equal(0, Data.Gem);
		Assert.Equal(11, Copies);
		Do("wait 6.5");
		Assert.True(Shown("ChestGetWnd/ItemGridName/0"));
		Assert.False(Shown("ChestGetWnd/ItemGridName/9"));
		Do("wait 5");
		Assert.True(Shown("ChestGetWnd/ItemGridName/9"));
		Assert.True(Shown("ChestGetWnd/ItemGridView/9"));
	}

	[Fact]
	public void ChestShortOfGoldOrGemsOffersTheShop()
	{
		StartGame();
		// 499 gold and 99 gems are each one short, of a single draw (500 gold) and of a ten draw
		// (100 gems). Both refusals leave copies, gold and gems untouched, and confirming the gem
		// prompt opens the shop on its gem rows.
		Data.Gold = 499;
		Data.Gem = 99;
		OpenChest();
		Do("click ChestWnd/AnchorBottom/ButtonOne");
		Assert.Equal("金币不足!是否前往充值?", Text("MessageWnd/LabelContent"));
		Do("click MessageWnd/ItemGrid/ButtonCancel");
		Do("wait 1");
		Do("click ChestWnd/AnchorBottom/ButtonTen");
		Assert.Equal("钻石不足!是否前往充值?", Text("MessageWnd/LabelContent"));
		Do("click MessageWnd/ItemGrid/ButtonConfirm");
		Assert.False(Shown("ChestWnd"));
		Assert.Equal("60 钻石", Text("ShopWnd/Scroll View/ItemGrid/ItemControlGem(Clone)/LabelName"));
		Assert.Equal(1, Copies);
		Assert.Equal(499, Data.Gold);
		Assert.Equal(99, Data.Gem);
	}

	[Fact]
	public void ShopItemPurchaseStopsAtItsLimit()
	{
		StartGame();
		Data.Gem = 100;
		OpenShopTab("ToggleItem");
		// #3 picks the third ItemControlShop clone in the grid, which has a buy limit of 3.
		string row = "ShopWnd/Scroll View/ItemGridShop/ItemControlShop(Clone)#3/";
		Assert.Equal("限购: 0/3", Text(row + "LabelBuyCount"));
		for (int i = 0; i < 3; i++)
			Do("click " + row + "ButtonBuy");
		Assert.Equal("限购: 3/3", Text(row + "LabelBuyCount"));
		Assert.False(Shown(row + "ButtonBuy"));
		Assert.True(Shown(row + "LabelDone"));
		// Three buys give three of package item 5 at 15 gems each: 100 − 3 × 15 = 55. At the limit
		// the buy button hides and LabelDone shows instead.
		Assert.Equal(3, Data.Package.FindItem(5).Num);
		Assert.Equal(55, Data.Gem);
	}

	[Fact]
	public void ShopExchangesGemsForGold()
	{
		StartGame();
		Data.Gem = 50;
		OpenShopTab("ToggleGold");
		// The second gold row takes all 50 gems for 6000 gold, so the labels read 1000 + 6000 =
		// 7000 gold and 0 gems.
		Do("click ShopWnd/Scroll View/ItemGrid/ItemControlGold(Clone)#2/ButtonBuy");
		Assert.Equal("兑换成功", Text("MessageWnd/LabelContent"));
		Assert.Equal("7000", Text("ShopWnd/ResourcesWnd/ButtonGold/LabelGold"));
		Assert.Equal("0", Text("ShopWnd/ResourcesWnd/ButtonRecharge/LabelGem"));
	}

	[Fact]
	public void ShopGemRowAsksTheActivityAndTimesOutWithoutAnswer()
	{
		StartGame();
		OpenShopTab("ToggleGem");
		Do("click ShopWnd/Scroll View/ItemGrid/ItemControlGem(Clone)/ButtonBuy");
		// Buying a gem row grants nothing at once. It logs a bzs call to the Android side naming
		// the row and window, and shows a loading window. Without a callback that window is still
		// up at 29 seconds and gone by 31, replaced by the timeout prompt, and no gems are given.
		Assert.Contains("[android] bzs(1, ShopWnd(Clone))", Logs);
		Assert.Equal("请稍候...", Text("EmptyForLoadingWnd/LabelTip"));
		Do("wait 29");
		Assert.True(Shown("EmptyForLoadingWnd"));
		Do("wait 2");
		Assert.False(Shown("EmptyForLoadingWnd"));
		Assert.Equal("请求超时!请稍候重试?", Text("MessageWnd/LabelContent"));
		Assert.Equal(0, Data.Gem);
	}

	[Fact]
	public void PurchaseCallbackGrantsTheGemsWithAFirstTimeBonusOnce()
	{
		StartGame();
		OpenShopTab("ToggleGem");
		Do("click ShopWnd/Scroll View/ItemGrid/ItemControlGem(Clone)/ButtonBuy");
		// TBLoginStrCallBack with "1" answers the pending purchase. The first buy of the 60-gem
		// row grants 60 plus a first-time bonus of 60, giving 120. The second buy grants only 60,
		// for 180 in all.
		Sdk.TBLoginStrCallBack("1");
		Do("wait 1");
		Assert.False(Shown("EmptyForLoadingWnd"));
		Assert.Equal("领取成功", Text("MessageWnd/LabelContent"));
		Assert.Equal("120", Text("ShopWnd/ResourcesWnd/ButtonRecharge/LabelGem"));
		Do("click MessageWnd/ItemGrid/ButtonConfirm");
		Do("wait 1");
		Do("click ShopWnd/Scroll View/ItemGrid/ItemControlGem(Clone)/ButtonBuy");
		Sdk.TBLoginStrCallBack("1");
		Assert.Equal(180, Data.Gem);
	}

	[Fact]
	public void PurchaseCallbackWithNothingBoughtGrantsNothing()
	{
		StartGame();
		OpenShopTab("ToggleGem");
		// The same callback with no purchase pending shows the failure message and grants nothing.
		Sdk.TBLoginStrCallBack("1");
		Assert.Equal("领取失败", Text("MessageWnd/LabelContent"));
		Assert.Equal(0, Data.Gem);
	}

	[Fact]
	public void LevelUpNeedsTheFullCostTimesQuality()
	{
		StartGame();
		Data.Cars.List.Add(new Item { ID = 4, Level = 1, SkillLv = 1 });
		Data.Gold = 299;
		// Levelling up car 4 from level 1 costs 300 gold. With 299 the request is refused without
		// spending; exactly 300 succeeds and leaves 0.
		Assert.False(Manager.RequestLvUp(4));
		Assert.Equal(299, Data.Gold);
		Data.Gold = 300;
		Assert.True(Manager.RequestLvUp(4));
		Assert.Equal(0, Data.Gold);
		Assert.Equal(2, Data.Cars.FindItem(4).Level);
	}

	[Fact]
	public void GemPurchasesAreRefusedOneGemShort()
	{
		StartGame();
		Data.Gem = 9;
		// Shop item 1 and gold row 1 are both out of reach at 9 gems. Neither refused buy adds
		// package item 3 or records anything in ShopData.
		Assert.False(Manager.RequestBuyShopItem(1, true));
		Assert.False(Manager.RequestBuyGold(1));
		Assert.Equal(9, Data.Gem);
		Assert.Equal(1000, Data.Gold);
		Assert.Null(Data.Package.FindItem(3));
		Assert.Empty(Data.ShopData.List);
	}

	[Fact]
	public void ShopLimitRefusesTheNextBuyUntilTheNextDay()
	{
		StartGame();
		Data.Gem = 100;
		// Item 1 costs 10 gems with a limit of 5: five buys take gems from 100 to 50, and the
		// sixth is refused. The call with false is still accepted at the limit. Setting DailyTime
		// to 0 makes the next call see a new day and reset the limit, so package item 3 ends at 5
		// + 1 + 1 = 7.
		for (int i = 0; i < 5; i++)
			Assert.True(Manager.RequestBuyShopItem(1, true));
		Assert.False(Manager.RequestBuyShopItem(1, true));
		Assert.Equal(50, Data.Gem);
		Assert.True(Manager.RequestBuyShopItem(1, false));
		Data.DailyTime = 0;
		Assert.True(Manager.RequestBuyShopItem(1, true));
		Assert.Equal(7, Data.Package.FindItem(3).Num);
	}

	[Fact]
	public void MaxLevelCarCannotLevelUp()
	{
		StartGame();
		// Level 10 is the top level. The garage marks it full, the level panel shows LabelLvMax in
		// place of the next-level HP, and RequestLvUp refuses even with 100000 gold.
		Data.Cars.FindItem(1).Level = 10;
		Data.Gold = 100000;
		OpenGarage();
		Assert.Contains("满级", Text("CarsWnd/Sort/AnchorBottom/LabelLv"));
		Do("click CarsWnd/Sort/AnchorBottom/ButtonUp");
		Assert.True(Shown("CarsWnd/Sort/AnchorRight/LabelLvMax"));
		Assert.False(Shown("CarsWnd/Sort/AnchorRight/LabelHPLvMax"));
		Assert.False(Manager.RequestLvUp(1));
		Assert.Equal(100000, Data.Gold);
		Assert.Equal(10, Data.Cars.FindItem(1).Level);
	}

	[Fact]
	public void SkillStopsAtLevelTwenty()
	{
		StartGame();
		Item car = Data.Cars.FindItem(1);
		// Skill level 20 is the top. With 50 spare copies, the refusal comes from the cap and not
		// from a shortage, and nothing is spent.
		car.SkillLv = 20;
		car.Num = 50;
		OpenGarage();
		Assert.Contains("满级", Text("CarsWnd/Sort/AnchorBottom/LabelSkill"));
		Assert.False(Manager.RequestSkillUp(1));
		Assert.Equal(20, car.SkillLv);
		Assert.Equal(50, car.Num);
	}

	[Fact]
	public void CarsNotOwnedCannotStartLevelOrSkillUp()
	{
		StartGame();
		Data.Gold = 100000;
		// Car 5 is not in Data.Cars, so starting with it, levelling it or raising its skill is
		// refused and changes nothing.
		Assert.False(Manager.RequestStart(5));
		Assert.False(Manager.RequestLvUp(5));
		Assert.False(Manager.RequestSkillUp(5));
		Assert.Equal(1, Data.Role);
		Assert.Equal(100000, Data.Gold);
		Assert.Null(Data.Cars.FindItem(5));
	}

	[Fact]
	public void SingleDrawQualityAndAnimationFollowTheRoll()
	{
		StartGame();
		Data.Gold = 2000;
		OpenChest();
		Animator animator = GameObject.Find("ChouJiangJi").GetComponent<Animator>();
		// Each case is a roll range with the label colour and Animator clip it must give: 0–59
		// Common, 60–89 Rare, 90–97 Epic and 98–99 Legendary. SeedRoll with skip 0 makes the
		// click's first random call land in the range. 2000 gold pays for the four 500-gold draws.
		var cases = new[] { (0, 60, "00FF00", "Common"), (60, 90, "00BFFF", "Rare"), (90, 98, "C040FF", "Epic"), (98, 100, "FF9900", "Legendary") };
		foreach (var (low, high, color, clip) in cases)
		{
			SeedRoll(0, low, high);
			Do("click ChestWnd/AnchorBottom/ButtonOne");
			Assert.Equal("ChouJiangJi_" + clip, animator.CurrentState);
			Do("wait 3");
			Assert.StartsWith("[" + color + "]", Text("ChestGetWnd/LabelName"));
			Do("click ChestGetWnd/ButtonClose");
			Do("wait 1");
		}
	}

	[Fact]
	public void TenthCarOfATenDrawIsNeverGreen()
	{
		StartGame();
		Data.Gem = 100;
		OpenChest();
		// nine draws of a roll and a pick come before the tenth roll
		SeedRoll(18, 0, 60);
		Do("click ChestWnd/AnchorBottom/ButtonTen");
		Do("wait 11.5");
		// A roll in 0..59 would give a green Common car, yet the tenth car's name starts with the
		// Rare colour.
		Assert.StartsWith("[00BFFF]", Text("ChestGetWnd/ItemGridName/9"));
	}
}
