/// <summary>
/// Enumerations shared across the game code: player attributes, popup kinds, shop and quest tabs,
/// effect binding, tile kinds, camps, buffs, combat results, scenes, channels, item quality, car
/// and unit types, and message box styles; EPA's MAX equals the count of the six members before it.
/// </summary>
public enum EPA
{
    HP_CURRENT = 0,
    HP_MAX = 1,
    ATTACK = 2,
    GOLD = 3,
    DEAD = 4,
    GOD = 5,
    MAX = 6,
}
public enum EInfoPopupType
{
	NONE=0,
	MONSTER_DAMAGE=1,
	MONSTER_CRITDAMAGE=2,
	MONSTER_BLOCK=3,
	MONSTER_RECOVERY=4,
	/// <summary>
	/// PLAYER_* values 5 to 8 are the MONSTER_* values 1 to 4 plus four, in the same order.
	/// </summary>
	PLAYER_DAMAGE=5,
	PLAYER_CRITDAMAGE=6,
	PLAYER_BLOCK=7,
	PLAYER_RECOVERY=8,
	GOLD=9,
	EXP=10,
}
public enum EShopWnd{
	ITEM,
	GOLD,
	GEM,
}
public enum EDailyQuestWnd{
	DAILY_QUEST,
	ACHIEVEMENT
}
public enum EEffectBindMode
{
    NONE = 0,
    PARENT,
    BONE
}

public enum EProceduralTilesInfo
{
    GRASS = 0, 
    ROAD,
    DESERT,
    DESERT_ROAD,
    SPECIAL_GRASS,
    SPECIAL_ROAD,
    SPECIAL_DESERT,
    SPECIAL_DESERT_ROAD,
    NONE
}

public enum EUnitCamp
{
    NONE=0,
    FRIEND,
    ENEMY
}

public enum EBuffType
{
	Once=0,
    Keep,
	Delta
}

public enum ECombatResult
{
    NONE=0,
    NORMAL, 	//普
    CRITICAL,
    BLOCK 	//被
};

public enum ESceneType
{
	NONE=0,
	STARTUP = 1,
	MAIN,
	CHEST,
	CARS,
	LEVEL
}

/// <summary>
/// Each value is the same-named ESceneType value times 1000, e.g. CARS 4 becomes 4000.
/// </summary>
public enum EFixedSceneID
{
	NONE=0,
	STARTUP=1000,
	MAIN=2000,
	CHEST=3000,
	CARS=4000,
	LEVEL=5000
}
public enum EChannel
{
	XM=0,
	IOS,
	Mobile,
	GOOGLE_PLAY
}

public enum EItemQuality
{
	/// <summary>
	/// Numbering starts at 1, so default(EItemQuality) is 0, which has no name.
	/// </summary>
	GREEN = 1,
	BLUE,		//宝蓝
	PURPLE,
	ORANGE,
}

public enum ECarType
{
    NONE=0,
    POLICE_CAR=1,
    ARMORED_CAR,
    HEAVY_ARMORED_CAR,
    TANK,
    FLY
}

public enum EUnitType
{
    NONE=0,
    LOCAL_PLAYER=1,
    OTHER_PLAYER,
    POLICE,
    FLY,
    RAMDOM_CAR
}

public enum EMessageStyle
{
	OK=0,
	OK_CANCEL,
	CANCLE
}
