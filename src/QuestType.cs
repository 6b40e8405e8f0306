namespace DataTable
{
    /// <summary>
    /// 任务目标(Task.Type)
    /// </summary>
    public enum QuestType
    {
        SaveHeroTime = 21,  //限时接送
    }
}
