// table = TaskAchieve
public class TaskAchieveManager : TableManager<TaskAchieve, TaskAchieveManager> 
{
	public TaskAchieveManager() : base()
	{
	}
	
	/// <summary>
	/// Rows are keyed by Id, widened from int to long.
	/// </summary>
	public override long Key(TaskAchieve item)
	{ 
		return (long)item.Id;
	}
}
