namespace Client.Table
{
    /// <summary>
	/// 表:TaskType
	/// </summary>
	public class TaskTypeManager : TableManager<TaskType, TaskTypeManager>
    {
		/// <summary>
		/// 获取键值，根据自己的Key规则去写，默认为ID
		/// </summary>
		public override long Key(TaskType item)
		{
		    // ID 即任务的 Type
		    return item.ID;
		}
    }
}
