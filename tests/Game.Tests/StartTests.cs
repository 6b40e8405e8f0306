/*
 * Loads the Startup scene and runs two frames so the loading tip has text, then advances one
 * second and expects the main screen with 1000 gold.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartupOpensTheMainScreenAfterTheLoadingTip()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("Startup");
		UnityEngine.EngineHost.Frame();
		UnityEngine.EngineHost.Frame();
		Assert.False(string.IsNullOrEmpty(Text("LoadingWnd/AnchorBottom/LabelTip")));
		UnityEngine.EngineHost.Advance(1f);
		Assert.False(Shown("LoadingWnd"));
		Assert.True(Shown("InGameMainWnd/AnchorBottomRight/ButtonQuest"));
		Assert.Equal("1000", Text("InGameMainWnd/ResourcesWnd/ButtonGold/LabelGold"));
	}
}
