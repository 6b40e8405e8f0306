/// <summary>
/// Indexes Loading rows by their Id field, widened to a long key.
/// </summary>
public class LoadingManager : TableManager<Loading, LoadingManager> 
{
	public LoadingManager() : base()
	{
	}
	
	public override long Key(Loading item)
	{ 
		return (long)item.Id;
	}
}
