// table = PayJapan
public class PayJapanManager : TableManager<PayJapan, PayJapanManager> 
{
	public PayJapanManager() : base()
	{
	}
	
	public override long Key(PayJapan item)
	{ 
		// Rows are keyed by their ID, widened to long.
		return (long)item.ID;
	}
}
