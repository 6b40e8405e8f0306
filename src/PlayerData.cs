using System;
using System.Collections.Generic;

/// <summary>
/// 玩家存档, 由 PlayerDataManager 以 JsonUtility 存入 PlayerPrefs; 时间存为 Ticks
/// </summary>
[Serializable]
public class PlayerData
{
	public int Gold;
	public int Gem;
	// 当前选用的车辆 (UnitBase ID)
	public int Role;
	public int SigninCount;
	// 无尽模式最高分
	public int Top;
	// 每日礼包: 0 看视频, 1 可领取, 2 已领取
	public int FirstCharge;
	// 已完成的任务
	public List<int> Quest = new List<int>();
	public Package Package = new Package();
	// 拥有的车辆: Num = 多余的车辆数 (技能升级用)
	public Package Cars = new Package();
	public DailyTypeData DailyTypeData = new DailyTypeData();
	public DailyQuestData DailyQuestData = new DailyQuestData();
	public AchievementData AchievementData = new AchievementData();
	public ShopData ShopData = new ShopData();
	// 已买过的充值档 (首次购买送 Reward)
	public List<int> PayList = new List<int>();
	public long SigninTime;
	public long AdsTime;
	// 每日数据所属日期
	public long DailyTime;
	// 看完的视频数
	public int MovieCount;
	// 评价: 完成局数, 到第几局时提示, 0 未处理 1 已处理
	public int RunCount;
	public int CommentRun;
	public int Comment;
}

[Serializable]
public class Package
{
	public List<Item> List = new List<Item>();

	public Item FindItem(int id)
	{
		return List.Find(x => x.ID == id);
	}

	public bool ExistItem(int id)
	{
		return List.Exists(x => x.ID == id);
	}
}

[Serializable]
public class Item
{
	public int ID;
	public int Num;
	public int Level;
	public int SkillLv;
}

/// <summary>
/// 各任务类型的计数, 每日任务与成就共用
/// </summary>
[Serializable]
public class DailyTypeData
{
	public List<DailyTypeItemData> List = new List<DailyTypeItemData>();
}

[Serializable]
public class DailyTypeItemData
{
	// TaskType ID
	public int Type;
	public int Count;
}

[Serializable]
public class DailyQuestData
{
	public List<DailyQuestItemData> List = new List<DailyQuestItemData>();
	// 活跃度 0-100
	public int Activity;
	public List<DailyQuestChestData> ChestList = new List<DailyQuestChestData>();
}

[Serializable]
public class DailyQuestItemData
{
	public int ID;
	// 1 = 已领取
	public int Receive;
}

[Serializable]
public class AchievementData
{
	public List<DailyQuestItemData> List = new List<DailyQuestItemData>();
}

[Serializable]
public class ShopData
{
	public List<ShopItemData> List = new List<ShopItemData>();
}

[Serializable]
public class ShopItemData
{
	// Shop.ID
	public int Index;
	// 已购买次数
	public int Count;
}
