// table = Firstcharge
public class FirstchargeManager : TableManager<Firstcharge, FirstchargeManager> 
{
	public FirstchargeManager() : base()
	{
	}
	
	/// <summary>
	/// Rows are keyed by their ID, widened to long.
	/// </summary>
	public override long Key(Firstcharge item)
	{ 
		return (long)item.ID;
	}
}
