namespace Client.Table
{
    /// <summary>
	/// 表:Task
	/// </summary>
	public class TaskManager : TableManager<Task, TaskManager>
    {
		/// <summary>
		/// 获取键值，根据自己的Key规则去写，默认为ID
		/// </summary>
		public override long Key(Task item)
		{
		    return item.Id;
		}
    }
}
