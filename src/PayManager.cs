// table = Pay
public class PayManager : TableManager<Pay, PayManager> 
{
	public PayManager() : base()
	{
	}
	
	public override long Key(Pay item)
	{ 
		// Rows are keyed by their ID, widened to long.
		return (long)item.ID;
	}
}
