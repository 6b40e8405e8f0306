// table = NewGuideBase
public class NewGuideBaseManager : TableManager<NewGuideBase, NewGuideBaseManager> 
{
	public NewGuideBaseManager() : base()
	{
	}
	
	public override long Key(NewGuideBase item)
	{ 
		// ID fills the high 32 bits, Step the low: ID 2, Step 1 gives 8589934593.
		return ((long)item.ID << 32) + item.Step;
	}
	public NewGuideBase GetItem(int key1, int key2)
	{
		// Packs the pair exactly as Key does.
		return GetItem(((long)key1 << 32) + key2);
	}
}
