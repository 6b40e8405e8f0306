namespace Client.Table
{
    /// <summary>
	/// 表:Setting
	/// </summary>
	public class SettingManager : TableManager<Setting, SettingManager>
    {
		/// <summary>
		/// 获取键值，根据自己的Key规则去写，默认为ID
		/// </summary>
		public override long Key(Setting item)
		{
		    return item.ID;
		}
    }
}
