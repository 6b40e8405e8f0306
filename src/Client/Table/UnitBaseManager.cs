/*
 * Unit table manager keyed by each row's ID, widened to long for the TableManager base lookup.
 */
using ProtoBuf;
using SimpleSQL;
using Priveza;

namespace Client.Table
{
    /// <summary>
	/// 表:UnitBase
	/// </summary>
	public class UnitBaseManager : TableManager<UnitBase, UnitBaseManager>
    {
		/// <summary>
		/// 获取键值，根据自己的Key规则去写，默认为ID
		/// </summary>
		public override long Key(UnitBase item)
		{
		    return item.ID;
		}
    }
}
