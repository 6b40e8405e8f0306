// table = LevelSetup
public class LevelSetupManager : TableManager<LevelSetup, LevelSetupManager> 
{
	public LevelSetupManager() : base()
	{
	}
	
	public override long Key(LevelSetup item)
	{ 
		// ID 即场景ID (EFixedSceneID)
		return (long)item.ID;
	}
}
