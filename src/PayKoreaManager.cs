// table = PayKorea
public class PayKoreaManager : TableManager<PayKorea, PayKoreaManager> 
{
	public PayKoreaManager() : base()
	{
	}
	
	public override long Key(PayKorea item)
	{ 
		// Rows are keyed by their ID, widened to long.
		return (long)item.ID;
	}
}
