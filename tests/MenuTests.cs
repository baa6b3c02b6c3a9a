/*
 * Checks the launch, the menu panels and the rate prompt through the scripted host. Launch timing
 * is stepped with EngineLoop.Run, while ToMenu(false) acts as a further launch that reaches the
 * menu, which the PlayTime count and the rate prompt depend on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1 to 3: launch, menu, rate prompt.
/// </summary>
public class MenuTests
{
	[Fact]
	public void LaunchFadesTheSplashInAndOutThenOpensTheMenuSignedIn()
	{
		Play.Launch();
		EngineLoop.Run(0.5f);
		Assert.Equal("Loading", Play.Scene);
		// After 0.5 the splash is mid-fade; the menu opens only once Run has totalled 2.5.
		Assert.InRange(GameObject.Find("Splash").GetComponent<Image>().color.a, 0.3f, 0.7f);
		EngineLoop.Run(1f);
		Assert.Equal("Loading", Play.Scene);
		EngineLoop.Run(1f);
		Assert.Equal("Menu", Play.Scene);
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayTime"));
		Play.ToMenu(false);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayTime"));
	}

	[Fact]
	public void MenuPanelsOpenAndEscapeStepsBack()
	{
		Play.ToMenu();
		Play.Do("click Main_Single");
		Assert.True(Play.Shown("SinglePanel"));
		Assert.False(Play.Shown("MainPanel"));
		Play.Do("key Escape");
		Assert.True(Play.Shown("MainPanel"));
		Assert.False(Play.Shown("SinglePanel"));
		Play.Do("key Escape");
		Assert.True(Play.Shown("QuitPanel"));
		Play.Do("click CancelQuit");
		Assert.False(Play.Shown("QuitPanel"));
		Play.Do("click Quit_Game", "click QuitNow");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void RatePromptShowsFromTheThirdLaunchUntilRated()
	{
		// The first two launches show no prompt and the third does; ClickLater only hides it,
		// while ClickBad or ClickGood end it until IsRated is deleted.
		Play.ToMenu();
		Play.ToMenu(false);
		Assert.False(Play.Shown("RatePanel"));
		Play.ToMenu(false);
		Assert.True(Play.Shown("RatePanel"));
		Play.Do("click ClickLater");
		Assert.False(Play.Shown("RatePanel"));
		Play.ToMenu(false);
		Assert.Contains("FEEDBACK_FORM_ID", Play.Output("click ClickBad"));
		Play.ToMenu(false);
		Assert.False(Play.Shown("RatePanel"));
		PlayerPrefs.DeleteKey("IsRated");
		Play.ToMenu(false);
		Assert.Contains("market://details", Play.Output("click ClickGood"));
		Assert.False(Play.Shown("RatePanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsRated"));
	}
}
