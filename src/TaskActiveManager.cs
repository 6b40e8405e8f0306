// table = TaskActive
public class TaskActiveManager : TableManager<TaskActive, TaskActiveManager> 
{
	public TaskActiveManager() : base()
	{
	}
	
	/// <summary>
	/// Rows are keyed by Id, widened from int to long.
	/// </summary>
	public override long Key(TaskActive item)
	{ 
		return (long)item.Id;
	}
}
