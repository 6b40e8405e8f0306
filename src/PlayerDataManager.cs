/*
 * Holds the single PlayerData save and is the only path that changes it. Load reads the JSON from
 * PlayerPrefs or builds a new-player record. Each Request, Add or Finish method then checks table
 * rows, changes mData and writes it back through Save or SaveMoney. Money changes go through
 * SaveMoney so the main window's resource display is refreshed as well. CheckDay must run before
 * daily data is read or changed; it is called from Load and from the daily, shop and task-count
 * methods so that yesterday's counters never carry into today. Rewards from table rows are applied
 * by Grant.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Table;

/// <summary>
/// 玩家数据: 所有修改都经由这里, 每次修改后存档
/// </summary>
public class PlayerDataManager : Singleton<PlayerDataManager>
{
	const string SaveKey = "PlayerData";
	const int StartGold = 1000;
	// 每隔几局提示评价
	const int CommentRuns = 3;

	/// <summary>
	/// Null until Load runs, and every other member dereferences it, so Load must be called first.
	/// </summary>
	private PlayerData mData;

	public PlayerData Data
	{
		get { return mData; }
	}

	public Package Package
	{
		get { return mData.Package; }
	}

	public Package Cars
	{
		get { return mData.Cars; }
	}

	public DateTime LastSigninTime
	{
		get { return new DateTime(mData.SigninTime); }
	}

	public DateTime AdsTime
	{
		get { return new DateTime(mData.AdsTime); }
	}

	// 主界面据此打开评价界面
	public bool CommentDue
	{
		// Becomes due once the run count reaches CommentRun and the player has not yet rated; a
		// new player starts with CommentRun 3, so the third run banked by BankRun makes it due.
		get { return mData.Comment == 0 && mData.RunCount >= mData.CommentRun; }
	}

	public void Load()
	{
		string json = PlayerPrefs.GetString(SaveKey);
		if (!string.IsNullOrEmpty(json))
		{
			mData = JsonUtility.FromJson<PlayerData>(json);
		}
		else
		{
			// 新玩家: 拥有第一辆车
			mData = new PlayerData();
			mData.Gold = StartGold;
			// Picks the lowest unit ID not above 500 as the starting car; for IDs 101, 102 and 601
			// the choice is 101.
			foreach (UnitBase unit in Singleton<UnitBaseManager>.Instance.GetAllItem())
			{
				if (unit.ID <= 500 && (mData.Role == 0 || unit.ID < mData.Role))
					mData.Role = unit.ID;
			}
			AddCar(mData.Role);
			// 昨天签过, 今天可签到; AdsTime = DateTime.MinValue, 5小时奖励立即可领
			mData.SigninTime = DateTime.Now.AddDays(-1).Ticks;
			mData.CommentRun = CommentRuns;
		}
		// A new record has DailyTime 0, so CheckDay resets the daily data and stamps today's date
		// before the first save.
		CheckDay();
		Save();
	}

	public void Save()
	{
		PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(mData));
		PlayerPrefs.Save();
	}

	// 金币钻石变化后刷新界面
	private void SaveMoney()
	{
		Save();
		// The display is refreshed only when the UI root exists, so money can change before any
		// window is loaded.
		if (WindowsRoot.UI)
			Window<InGameMainWnd>.UpdateResources(mData);
	}

	// 换日: 每日任务, 活跃度, 每日任务类型的计数与限购重置 (成就的累计类型计数保留)
	private void CheckDay()
	{
		// Compares calendar days by the ticks of local midnight, so any two times on the same date
		// count as the same day.
		long today = DateTime.Now.Date.Ticks;
		if (mData.DailyTime == today)
			return;
		mData.DailyTime = today;
		TaskDaily[] dailies = Singleton<TaskDailyManager>.Instance.GetAllItem();
		// Matches by type, so a type used by both a daily task and an achievement is cleared for
		// the achievement as well.
		mData.DailyTypeData.List.RemoveAll(x => Array.Exists(dailies, d => d.Type == x.Type));
		mData.DailyQuestData = new DailyQuestData();
		mData.ShopData = new ShopData();
		Save();
	}

	private void AddCar(int id)
	{
		// A car that is already owned becomes a spare (Num + 1) for skill upgrades; a new car
		// starts at level 1 and skill level 1 with no spares.
		Item car = mData.Cars.FindItem(id);
		if (car != null)
			car.Num++;
		else
			mData.Cars.List.Add(new Item { ID = id, Level = 1, SkillLv = 1 });
	}

	private void AddItem(int id, int num)
	{
		Item item = mData.Package.FindItem(id);
		// The stack is created at zero before the count is added, so a first grant of 3 leaves Num
		// at 3.
		if (item == null)
			mData.Package.List.Add(item = new Item { ID = id });
		item.Num += num;
	}

	// 发放奖励 (Items 为 [id|数量] 对); show 打开奖励界面
	private void Grant(RewardBase reward, bool gold, bool show)
	{
		if (reward != null)
		{
			if (gold)
				mData.Gold += reward.Gold;
			mData.Gem += reward.Gem;
			if (reward.Items != null)
			{
				// Reads id/count pairs and ignores a trailing odd element, so [101, 2, 205] adds
				// two of item 101 and nothing else.
				for (int i = 0; i + 1 < reward.Items.Length; i += 2)
					AddItem(reward.Items[i], reward.Items[i + 1]);
			}
		}
		// Saves even when reward is null, so changes the caller made beforehand are still written.
		SaveMoney();
		if (show && reward != null)
			Window<RewardWnd>.Open().BindRewardBase(reward);
	}

	private int TypeCount(int type)
	{
		DailyTypeItemData data = mData.DailyTypeData.List.Find(x => x.Type == type);
		return data != null ? data.Count : 0;
	}

	// 未领取且计数达标时标记领取
	private bool Receive(List<DailyQuestItemData> list, int id, int type, int target)
	{
		DailyQuestItemData item = list.Find(x => x.ID == id);
		// Fails when the entry is already claimed or the shared type counter is below target; the
		// entry is created only on the first successful claim.
		if ((item != null && item.Receive == 1) || TypeCount(type) < target)
			return false;
		if (item == null)
			list.Add(item = new DailyQuestItemData { ID = id });
		item.Receive = 1;
		return true;
	}

	public Task CurrentQuest()
	{
		// Returns the first task in table order that is not yet finished, or null once all tasks
		// are done.
		foreach (Task task in Singleton<TaskManager>.Instance.GetAllItem())
		{
			if (!mData.Quest.Contains(task.Id))
				return task;
		}
		return null;
	}

	public bool AddGold(int gold)
	{
		// A change that would go below zero is rejected and the balance is left as it was: with
		// 300 gold, AddGold(-500) returns false.
		if (mData.Gold + gold < 0)
			return false;
		mData.Gold += gold;
		SaveMoney();
		return true;
	}

	public bool AddGem(int gem)
	{
		if (mData.Gem + gem < 0)
			return false;
		mData.Gem += gem;
		SaveMoney();
		return true;
	}

	public bool RequestChest(List<int> ids)
	{
		// Duplicate IDs, whether repeated in the list or already owned, each add a spare instead
		// of a second entry.
		foreach (int id in ids)
			AddCar(id);
		Save();
		return true;
	}

	public bool RequestStart(int carId)
	{
		if (!mData.Cars.ExistItem(carId))
			return false;
		mData.Role = carId;
		Save();
		return true;
	}

	public bool RequestLvUp(int carId)
	{
		Item car = mData.Cars.FindItem(carId);
		// No row for the next level means the car is already at the highest level.
		if (car == null || Singleton<PlayerLevelUpManager>.Instance.GetItem(car.Level + 1) == null)
			return false;
		UnitBase unit = Singleton<UnitBaseManager>.Instance.GetItem(carId);
		PlayerLevelUp levelUp = Singleton<PlayerLevelUpManager>.Instance.GetItem(car.Level);
		// The cost comes from the current level's row and the car's quality; AddGold deducts and
		// saves, and if it fails, gold and level stay unchanged.
		if (unit == null || levelUp == null || !AddGold(-UIHelper.GetLevelUpGold(levelUp, unit.Quality)))
			return false;
		car.Level++;
		Save();
		return true;
	}

	public bool RequestSkillUp(int carId)
	{
		Item car = mData.Cars.FindItem(carId);
		// Skill level stops at 20; each step uses up as many spare cars as the row for the current
		// skill level asks for.
		if (car == null || car.SkillLv >= 20)
			return false;
		SkillLevelUp skillLevelUp = Singleton<SkillLevelUpManager>.Instance.GetItem(car.SkillLv);
		if (skillLevelUp == null || car.Num < skillLevelUp.Num)
			return false;
		car.Num -= skillLevelUp.Num;
		car.SkillLv++;
		Save();
		return true;
	}

	// 使用道具: 类型4-6为礼包, Effect = 奖励ID
	public bool RequestUseItem(int itemId)
	{
		Item item = mData.Package.FindItem(itemId);
		if (item == null || item.Num <= 0)
			return false;
		// One use is consumed first and the stack is removed at zero; items outside types 4 to 6,
		// or missing from the table, are only consumed.
		if (--item.Num <= 0)
			mData.Package.List.Remove(item);
		ItemBase itemBase = Singleton<ItemBaseManager>.Instance.GetItem(itemId);
		if (itemBase == null || itemBase.Type < 4 || itemBase.Type > 6)
		{
			Save();
			return true;
		}
		RewardBase reward = Singleton<RewardBaseManager>.Instance.GetItem(itemBase.Effect);
		// Grant applies and saves the reward without opening its own window; the window is filled
		// field by field below, with one entry per item pair.
		Grant(reward, true, false);
		if (reward != null)
		{
			RewardWnd wnd = Window<RewardWnd>.Open();
			if (reward.Gold > 0)
				wnd.BindGold(reward.Gold);
			if (reward.Gem > 0)
				wnd.BindGem(reward.Gem);
			if (reward.Items != null)
			{
				for (int i = 0; i + 1 < reward.Items.Length; i += 2)
					wnd.BindItemBaseID(reward.Items[i]);
			}
		}
		return true;
	}

	// limit: 商店购买, 受每日限购 Shop.Num 约束
	public bool RequestBuyShopItem(int shopId, bool limit)
	{
		Shop shop = Singleton<ShopManager>.Instance.GetItem(shopId);
		if (shop == null)
			return false;
		// Runs before the purchase count is looked up, so a count from an earlier day has already
		// been cleared.
		CheckDay();
		ShopItemData buy = mData.ShopData.List.Find(x => x.Index == shopId);
		// The daily limit is checked before the gem price, and both checks return without changing
		// anything.
		if (limit && buy != null && buy.Count >= shop.Num)
			return false;
		if (mData.Gem < shop.Gem)
			return false;
		mData.Gem -= shop.Gem;
		if (limit)
		{
			if (buy == null)
				mData.ShopData.List.Add(buy = new ShopItemData { Index = shopId });
			buy.Count++;
		}
		AddItem(shop.ItemID, 1);
		SaveMoney();
		return true;
	}

	public bool RequestBuyShopItemMovie(int shopId)
	{
		Shop shop = Singleton<ShopManager>.Instance.GetItem(shopId);
		if (shop == null)
			return false;
		// Purchases made through a video cost no gems and do not count toward the daily limit.
		AddItem(shop.ItemID, 1);
		Save();
		return true;
	}

	public ShopData RequestShopData()
	{
		CheckDay();
		return mData.ShopData;
	}

	public bool RequestBuyGold(int goldBuyId)
	{
		GoldBuy goldBuy = Singleton<GoldBuyManager>.Instance.GetItem(goldBuyId);
		if (goldBuy == null || mData.Gem < goldBuy.Cost)
			return false;
		mData.Gem -= goldBuy.Cost;
		mData.Gold += goldBuy.Gold;
		SaveMoney();
		return true;
	}

	public bool RequestBuyGem(int payId)
	{
		Pay pay = Singleton<PayManager>.Instance.GetItem(payId);
		if (pay == null)
			return false;
		mData.Gem += pay.Gem;
		// 首次购买该档额外赠送
		if (!mData.PayList.Contains(payId))
		{
			mData.PayList.Add(payId);
			mData.Gem += pay.Reward;
		}
		SaveMoney();
		return true;
	}

	// 每天一次, 只能签下一天
	public bool RequestSignin(int signId)
	{
		Sign[] all = Singleton<SignManager>.Instance.GetAllItem();
		// Only the next row in table order can be signed. With SigninCount 2 the call must pass
		// the ID of the third row, and that row's reward is granted. Once the count reaches the
		// table length, no further sign-in succeeds.
		if (LastSigninTime.Date == DateTime.Now.Date || mData.SigninCount >= all.Length || all[mData.SigninCount].ID != signId)
			return false;
		mData.SigninCount++;
		mData.SigninTime = DateTime.Now.Ticks;
		Grant(Singleton<RewardBaseManager>.Instance.GetItem(all[mData.SigninCount - 1].Reward), true, true);
		return true;
	}

	public DailyQuestData RequestDailyQuestData()
	{
		CheckDay();
		return mData.DailyQuestData;
	}

	public bool RequestReceiveDailyQuest(int taskDailyId)
	{
		TaskDaily task = Singleton<TaskDailyManager>.Instance.GetItem(taskDailyId);
		CheckDay();
		if (task == null || !Receive(mData.DailyQuestData.List, task.ID, task.Type, task.Target))
			return false;
		// Activity is capped at 100 even when the task values add up to more.
		mData.DailyQuestData.Activity = Math.Min(100, mData.DailyQuestData.Activity + task.Active);
		Grant(Singleton<RewardBaseManager>.Instance.GetItem(task.RewardItem), true, true);
		return true;
	}

	public bool RequestReceiveDailyQuestChest(int taskActiveId)
	{
		TaskActive chest = Singleton<TaskActiveManager>.Instance.GetItem(taskActiveId);
		CheckDay();
		// Each chest can be claimed once per day after today's activity reaches its threshold;
		// CheckDay clears the chest list.
		if (chest == null || mData.DailyQuestData.Activity < chest.Active || mData.DailyQuestData.ChestList.Exists(x => x.ID == taskActiveId))
			return false;
		mData.DailyQuestData.ChestList.Add(new DailyQuestChestData(taskActiveId, 1));
		Grant(Singleton<RewardBaseManager>.Instance.GetItem(chest.Reward), true, true);
		return true;
	}

	public bool RequestReceiveAchievement(int taskAchieveId)
	{
		TaskAchieve achieve = Singleton<TaskAchieveManager>.Instance.GetItem(taskAchieveId);
		CheckDay();
		if (achieve == null || !Receive(mData.AchievementData.List, achieve.Id, achieve.Type, achieve.Target))
			return false;
		// Achievements pay their diamonds directly instead of through a RewardBase row.
		mData.Gem += achieve.RewardDiamond;
		SaveMoney();
		return true;
	}

	// 每5小时一次
	public bool RequestReward(int gold)
	{
		// 18000 seconds is five hours. Duration makes the gap absolute, so a clock set backwards
		// also blocks the reward. A zero AdsTime is DateTime.MinValue, which always passes.
		if (DateTime.Now.Subtract(AdsTime).Duration().TotalSeconds < 18000)
			return false;
		mData.AdsTime = DateTime.Now.Ticks;
		mData.Gold += gold;
		SaveMoney();
		return true;
	}

	public bool RequestRewardMovie(int gem)
	{
		mData.Gem += gem;
		SaveMoney();
		return true;
	}

	// 看完视频: 礼包可领取
	public bool RequestFirstChargeMovie()
	{
		// Returns false only while the gift is already claimable.
		if (mData.FirstCharge == 1)
			return false;
		mData.FirstCharge = 1;
		Save();
		return true;
	}

	public bool RequestFirstCharge()
	{
		if (mData.FirstCharge != 1)
			return false;
		mData.FirstCharge = 2;
		// The gift's reward comes from the first row of the Firstcharge table.
		Grant(Singleton<RewardBaseManager>.Instance.GetItem(Singleton<FirstchargeManager>.Instance.GetAllItem()[0].Reward), true, true);
		return true;
	}

	public bool RequestMovie()
	{
		mData.MovieCount++;
		Save();
		return true;
	}

	public void RequestComment()
	{
		mData.Comment = 1;
		Save();
		TBGameSDK.do_apple_remark();
	}

	public void RequestLaterComment()
	{
		// Moves the prompt CommentRuns runs ahead: with RunCount 7 it becomes due again at 10.
		mData.CommentRun = mData.RunCount + CommentRuns;
		Save();
	}

	// 关卡调用: 给目标类型为 type 的所有任务类型计数
	public void AddTaskCount(int type, int num)
	{
		CheckDay();
		foreach (TaskType taskType in Singleton<TaskTypeManager>.Instance.GetAllItem())
		{
			// Several TaskType rows can share one goal type, and each of them gets its own counter
			// keyed by the row ID.
			if (taskType.Type != type)
				continue;
			DailyTypeItemData data = mData.DailyTypeData.List.Find(x => x.Type == taskType.ID);
			if (data == null)
				mData.DailyTypeData.List.Add(data = new DailyTypeItemData { Type = taskType.ID });
			data.Count += num;
		}
		Save();
	}

	// 一局结束: 存入金币, 记录最高分与局数
	public void BankRun(int gold, int fraction)
	{
		mData.Gold += gold;
		// Top only rises, so a fraction of 0, which quest runs pass, never changes it.
		if (fraction > mData.Top)
			mData.Top = fraction;
		mData.RunCount++;
		SaveMoney();
	}

	// 任务完成: 金币由关卡结算, 这里只发道具和钻石
	public void FinishQuest(int questId)
	{
		// Marks the quest as done only once; the gold flag is false because the level has already
		// added the reward gold to its run total.
		if (!mData.Quest.Contains(questId))
			mData.Quest.Add(questId);
		Task task = Singleton<TaskManager>.Instance.GetItem(questId);
		Grant(task != null ? Singleton<RewardBaseManager>.Instance.GetItem(task.RewardId) : null, false, false);
	}
}
