// table = Sign
public class SignManager : TableManager<Sign, SignManager> 
{
	public SignManager() : base()
	{
	}
	
	/// <summary>
	/// Keyed by ID; RequestSignin instead indexes GetAllItem by the count.
	/// </summary>
	public override long Key(Sign item)
	{ 
		return (long)item.ID;
	}
}
