// table = LevelBase
public class LevelBaseManager : TableManager<LevelBase, LevelBaseManager> 
{
	public LevelBaseManager() : base()
	{
	}
	
	public override long Key(LevelBase item)
	{ 
		// Rows are keyed by their Level, widened to long.
		return (long)item.Level;
	}
}
