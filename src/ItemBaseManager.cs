// table = ItemBase
public class ItemBaseManager : TableManager<ItemBase, ItemBaseManager> 
{
	public ItemBaseManager() : base()
	{
	}
	
	/// <summary>
	/// Rows are keyed by their ID, widened to long.
	/// </summary>
	public override long Key(ItemBase item)
	{ 
		return (long)item.ID;
	}
}
