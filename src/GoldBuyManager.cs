// table = GoldBuy
public class GoldBuyManager : TableManager<GoldBuy, GoldBuyManager> 
{
	public GoldBuyManager() : base()
	{
	}
	
	/// <summary>
	/// Rows are keyed by their ID, widened to long.
	/// </summary>
	public override long Key(GoldBuy item)
	{ 
		return (long)item.ID;
	}
}
