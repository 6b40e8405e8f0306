// table = ChestRandom
public class ChestRandomManager : TableManager<ChestRandom, ChestRandomManager> 
{
	public ChestRandomManager() : base()
	{
	}
	
	/// <summary>
	/// Rows are keyed by their ID, widened to long.
	/// </summary>
	public override long Key(ChestRandom item)
	{ 
		return (long)item.ID;
	}
}
