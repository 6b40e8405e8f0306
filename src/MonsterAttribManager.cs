// table = MonsterAttrib
public class MonsterAttribManager : TableManager<MonsterAttrib, MonsterAttribManager> 
{
	public MonsterAttribManager() : base()
	{
	}
	
	public override long Key(MonsterAttrib item)
	{ 
		// ID fills the high 32 bits, Level the low: ID 3, Level 5 gives 12884901893.
		return ((long)item.ID << 32) + item.Level;
	}
	public MonsterAttrib GetItem(int key1, int key2)
	{
		// Packs the pair exactly as Key does.
		return GetItem(((long)key1 << 32) + key2);
	}
}
