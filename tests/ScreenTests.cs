/*
 * Drives screen changes through simulated mouse input and the Back key, then checks the app state,
 * the game controller state, screen visibility and the time scale. The tests run one game from
 * menu to play, pause or result, and back. Sharing tests read the last opened URL to check the
 * escaped message.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void ClicksReachTheOwnerAndTheBackKeyOnlyAnOpenScreenThatTakesIt()
	{
		TestGame.Start();
		Camera camera = App.UI.Menu.GUICamera;
		// Button positions are projected through the GUI camera so that mouse events land on those
		// buttons.
		Vector3 start = camera.WorldToScreenPoint(GameObject.Find("UI Root (2D) Portrait/Menu/ButtonStart").transform.position);
		Vector3 ranking = camera.WorldToScreenPoint(GameObject.Find("UI Root (2D) Portrait/Menu/ButtonRanking").transform.position);
		EngineHost.MouseDown(start);
		GameHost.Frame();
		// Pressing on Start and releasing on Ranking triggers neither button, so a click needs
		// down and up on the same button.
		EngineHost.MouseUp(ranking);
		GameHost.Frame();
		Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);

		GameHost.Click(ranking);
		Assert.Equal(ApplicationManager.STATE.RANKING, App.State.CurrentStateNo);
		// With BackKeyEnabled off, the ranking screen ignores Back.
		App.UI.Ranking.BackKeyEnabled = false;
		GameHost.Back();
		Assert.Equal(ApplicationManager.STATE.RANKING, App.State.CurrentStateNo);
		App.UI.Ranking.BackKeyEnabled = true;
		// Open only begins the transition, so Back stays ignored until OnOpened marks the screen
		// open.
		App.UI.Ranking.Open("Slide");
		GameHost.Back();
		Assert.Equal(ApplicationManager.STATE.RANKING, App.State.CurrentStateNo);
		App.UI.Ranking.OnOpened();
		GameHost.Back();
		Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);
		// Back on the menu itself leaves the state unchanged.
		GameHost.Back();
		Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);
	}

	[Fact]
	public void TheBackKeyPausesAndResumesPlay()
	{
		GameController gc = TestGame.Start();
		TestGame.StartPlay();
		GameHost.Back();
		Assert.Equal(GameController.STATE.PAUSE, gc.GetCurrentStateNo());
		Assert.Equal(EX2D_GUIController.State.Opened, App.UI.PauseMenu.GetState());
		// The pause stops time through Time.timeScale, and leaving the pause must set it back to
		// 1.
		Assert.Equal(0f, Time.timeScale);
		GameHost.Back();
		Assert.Equal(GameController.STATE.GAME, gc.GetCurrentStateNo());
		Assert.Equal("FLYING", TestGame.Play);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(App.UI.PauseMenu.gameObject.activeSelf);

		GameHost.Back();
		Assert.True(GameHost.Press("ButtonResume"));
		Assert.Equal(GameController.STATE.GAME, gc.GetCurrentStateNo());
		float before = gc.GameTime;
		GameHost.Wait(0.2f);
		// GameTime moving forward over 0.2 s shows that Resume restarted the clock and not just
		// the state.
		Assert.NotEqual(before, gc.GameTime);
	}

	[Fact]
	public void RetryFromPauseAndTitleFromResult()
	{
		GameController gc = TestGame.Start();
		TestGame.StartPlay();
		// A PERFECT tap keeps the run going, so play comes back to FLYING and can then be paused.
		TestGame.TapAt(true);
		TestGame.Until(() => TestGame.Play == "FLYING");
		GameHost.Back();
		Assert.True(GameHost.Press("ButtonRetry"));
		TestGame.Until(() => TestGame.Play == "START_INFO");
		Assert.Equal(0, gc.Score);
		// Retry from pause must also undo the time-scale freeze.
		Assert.Equal(1f, Time.timeScale);

		TestGame.Until(() => TestGame.Play == "FLYING");
		TestGame.TapAt(false);
		TestGame.UntilResult();
		Assert.True(GameHost.Press("ButtonTitle"));
		TestGame.Until(() => App.State.CurrentStateNo == ApplicationManager.STATE.MENU);
		// Going back to the title leaves the game controller idle in WAIT.
		Assert.Equal(GameController.STATE.WAIT, gc.GetCurrentStateNo());
		Assert.Equal(EX2D_GUIController.State.Opened, App.UI.Menu.GetState());
		Assert.False(App.UI.Result.gameObject.activeSelf);
	}

	[Fact]
	public void RetryFromResultAndTitleFromPause()
	{
		GameController gc = TestGame.Start();
		TestGame.StartPlay();
		TestGame.TapAt(false);
		TestGame.UntilResult();
		Assert.True(GameHost.Press("ButtonRetry"));
		TestGame.Until(() => TestGame.Play == "FLYING");
		Assert.Equal(0, gc.Score);
		Assert.False(App.UI.Result.gameObject.activeSelf);

		GameHost.Back();
		Assert.True(GameHost.Press("ButtonTitle"));
		TestGame.Until(() => App.State.CurrentStateNo == ApplicationManager.STATE.MENU);
		Assert.Equal(GameController.STATE.WAIT, gc.GetCurrentStateNo());
		// The static pause flag is cleared as well, so it does not carry over into the next game.
		Assert.False(GameController.CheckPause());
	}

	[Fact]
	public void SharingOpensTheNetworkWithTheEscapedMessage()
	{
		TestGame.Start();
		Assert.True(GameHost.Press("ButtonLine"));
		Assert.Equal("http://line.me/R/msg/text/?" + WWW.EscapeURL(App.GameControl.LineMessage), EngineHost.OpenedURLs[0]);
		// 27 is the length of the LINE prefix, so the substring is the escaped message, which
		// begins with the common SNS text.
		Assert.StartsWith(WWW.EscapeURL(App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG)), EngineHost.OpenedURLs[0].Substring(27));

		TestGame.StartPlay();
		TestGame.TapAt(false);
		TestGame.UntilResult();
		Assert.True(GameHost.Press("ButtonTwitter"));
		string url = EngineHost.OpenedURLs[EngineHost.OpenedURLs.Count - 1];
		Assert.StartsWith("https://twitter.com/intent/tweet?text=", url);
		// The tweet carries the result score of 250 and the title earned with it.
		Assert.Contains(WWW.EscapeURL("I scored 250 pts and earned the title Rookie Mechanic!"), url);
		Assert.True(GameHost.Press("ButtonFacebook"));
		// Facebook gets only the score part, sent in the description parameter.
		Assert.Contains("&description=" + WWW.EscapeURL("I scored 250 pts"), EngineHost.OpenedURLs[EngineHost.OpenedURLs.Count - 1]);
	}
}
