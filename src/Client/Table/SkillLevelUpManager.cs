namespace Client.Table
{
    /// <summary>
	/// 表:SkillLevelUp
	/// </summary>
	public class SkillLevelUpManager : TableManager<SkillLevelUp, SkillLevelUpManager>
    {
		/// <summary>
		/// 获取键值，根据自己的Key规则去写，默认为ID
		/// </summary>
		public override long Key(SkillLevelUp item)
		{
		    // ID 即技能等级
		    return item.ID;
		}
    }
}
