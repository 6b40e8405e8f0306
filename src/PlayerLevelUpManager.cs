// table = PlayerLevelUp
public class PlayerLevelUpManager : TableManager<PlayerLevelUp, PlayerLevelUpManager> 
{
	public PlayerLevelUpManager() : base()
	{
	}
	
	/// <summary>
	/// Rows are keyed by Level, so GetItem(car.Level + 1) finds the next level.
	/// </summary>
	public override long Key(PlayerLevelUp item)
	{ 
		// 按车辆等级索引
		return (long)item.Level;
	}
}
