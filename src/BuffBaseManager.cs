// table = BuffBase
public class BuffBaseManager : TableManager<BuffBase, BuffBaseManager> 
{
	public BuffBaseManager() : base()
	{
	}
	
	/// <summary>
	/// Rows are keyed by their ID, widened to long.
	/// </summary>
	public override long Key(BuffBase item)
	{ 
		return (long)item.ID;
	}
}
