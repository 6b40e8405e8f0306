/*
 * Reward table manager whose lookup key is each row's RewardID, widened from int to long for the
 * shared TableManager base.
 */
using ProtoBuf;
using SimpleSQL;
using Priveza;

namespace Client.Table
{
    /// <summary>
	/// 表:RewardBase
	/// </summary>
	public class RewardBaseManager : TableManager<RewardBase, RewardBaseManager>
    {
		/// <summary>
		/// 获取键值，根据自己的Key规则去写，默认为ID
		/// </summary>
		public override long Key(RewardBase item)
		{
		    return item.RewardID;
		}
    }
}
