// table = TaskDaily
public class TaskDailyManager : TableManager<TaskDaily, TaskDailyManager> 
{
	public TaskDailyManager() : base()
	{
	}
	
	/// <summary>
	/// Rows are keyed by ID, widened from int to long.
	/// </summary>
	public override long Key(TaskDaily item)
	{ 
		return (long)item.ID;
	}
}
