// table = PayAmerica
public class PayAmericaManager : TableManager<PayAmerica, PayAmericaManager> 
{
	public PayAmericaManager() : base()
	{
	}
	
	public override long Key(PayAmerica item)
	{ 
		// Rows are keyed by their ID, widened to long.
		return (long)item.ID;
	}
}
