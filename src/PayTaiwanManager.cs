// table = PayTaiwan
public class PayTaiwanManager : TableManager<PayTaiwan, PayTaiwanManager> 
{
	public PayTaiwanManager() : base()
	{
	}
	
	public override long Key(PayTaiwan item)
	{ 
		// Rows are keyed by their ID, widened to long.
		return (long)item.ID;
	}
}
