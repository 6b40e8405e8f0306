// table = PlayerAttrib
public class PlayerAttribManager : TableManager<PlayerAttrib, PlayerAttribManager> 
{
	public PlayerAttribManager() : base()
	{
	}
	
	public override long Key(PlayerAttrib item)
	{ 
		// Looks up PlayerAttrib rows by ID, widened to the long key type.
		return (long)item.ID;
	}
}
