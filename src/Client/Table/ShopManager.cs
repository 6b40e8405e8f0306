namespace Client.Table
{
    /// <summary>
	/// 表:Shop
	/// </summary>
	public class ShopManager : TableManager<Shop, ShopManager>
    {
		/// <summary>
		/// 获取键值，根据自己的Key规则去写，默认为ID
		/// </summary>
		public override long Key(Shop item)
		{
		    return item.ID;
		}
    }
}
