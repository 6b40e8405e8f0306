namespace Client.Table
{
    /// <summary>
	/// 表:Skill
	/// </summary>
	public class SkillManager : TableManager<Skill, SkillManager>
    {
		/// <summary>
		/// 获取键值，根据自己的Key规则去写，默认为ID
		/// </summary>
		public override long Key(Skill item)
		{
		    // ID 即车辆ID
		    return item.ID;
		}
    }
}
