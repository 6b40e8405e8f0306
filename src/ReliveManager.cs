// table = Relive
public class ReliveManager : TableManager<Relive, ReliveManager> 
{
	public ReliveManager() : base()
	{
	}
	
	/// <summary>
	/// Keyed by Id; QuestLevel reads all rows in table order instead.
	/// </summary>
	public override long Key(Relive item)
	{ 
		return (long)item.Id;
	}
}
