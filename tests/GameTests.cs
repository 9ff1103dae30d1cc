/*
 * Each test plays the game through the TestGame and GameHost helpers. It starts with
 * TestGame.Start, then presses buttons or taps, and runs frames with Until or Wait until a play
 * state or condition holds. Finally it checks scores, UI text, PlayerPrefs and the native calls
 * and URLs that EngineHost recorded. Static state such as CustomSaveData.save_field and
 * AndroidJavaClass.Returns is read or set directly between those steps.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Looks a part up by its full scene path, for example Game/GameRoot/PartsRoot/RobotA/RobotA1,
	/// and returns its PartBase.
	/// </summary>
	static PartBase Part(string robot, string part)
	{
		return GameObject.Find("Game/GameRoot/PartsRoot/" + robot + "/" + part).GetComponent<PartBase>();
	}

	[Fact]
	public void StartsAtTheMenuWithItsMusic()
	{
		GameController gc = TestGame.Start();
		Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);
		Assert.Equal(EX2D_GUIController.State.Opened, App.UI.Menu.GetState());
		Assert.True(App.Sound.CheckPlay("MENU_BGM"));
		Assert.Equal(GameController.STATE.WAIT, gc.GetCurrentStateNo());
	}

	[Fact]
	public void AGameStartsWithTheStagePanelShutterAndRevolvingParts()
	{
		GameController gc = TestGame.Start();
		GameHost.Press("ButtonStart");
		TestGame.Until(() => TestGame.Play == "START_INFO");
		Assert.Equal(GameController.STATE.GAME, gc.GetCurrentStateNo());
		Assert.Equal("Build Gattai Alpha!", GameObject.Find("Game/GameRoot/UI/BuiltDrawing/Info/Name").GetComponent<exSpriteFont>().text);
		TestGame.Until(() => gc.BuiltDrawingWindow.IsComplete());
		TestGame.Until(() => TestGame.Play == "WAITING");
		// While WAITING the shutter is still moving; it is only complete once the play state
		// reaches FLYING.
		Assert.False(gc.ShutterObject.IsShutterComplete());
		TestGame.Until(() => TestGame.Play == "FLYING");
		Assert.True(gc.ShutterObject.IsShutterComplete());
		float before = gc.GameTime;
		// Half a second into FLYING, the first part must be revolving and the game clock must have
		// advanced.
		GameHost.Wait(0.5f);
		Assert.True(Part("RobotA", "RobotA1").IsRevolving());
		Assert.True(gc.GameTime > before);
	}

	[Fact]
	public void TheFirstPlayTutorialWaitsForPerfectAndSavesItsFlag()
	{
		// This test starts with Start(false), and it is the only one here that reaches
		// TUTORIAL_00.
		GameController gc = TestGame.Start(false);
		GameHost.Press("ButtonStart");
		TestGame.Until(() => TestGame.Play == "TUTORIAL_00");
		GameHost.Tap();
		TestGame.Until(() => TestGame.Play == "TUTORIAL_03");
		int score = 0;
		// The grade is already PERFECT at TUTORIAL_03, before the player taps again.
		Assert.Equal(GameController.RESULT.PERFECT, gc.GetResult(ref score));
		// A full second with no tap must leave the tutorial at TUTORIAL_03, since it waits for
		// input.
		GameHost.Wait(1f);
		Assert.Equal("TUTORIAL_03", TestGame.Play);
		GameHost.Tap();
		Assert.True(CustomSaveData.save_field.tutorialFlag);
		// The flag is stored as 1 under a key prefixed with Property.SaveVersion().
		Assert.Equal(1, PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialFlag", 0));
		Assert.Equal(500, gc.Score);
	}

	[Fact]
	public void APerfectPressScoresCombinesAndMovesToTheNextWaveAndStage()
	{
		GameController gc = TestGame.Start();
		TestGame.StartPlay();
		// A perfect press scores 500. The HUD counter only catches up after a few frames, so the
		// test waits for it to read 500.
		TestGame.TapAt(true);
		Assert.Equal(500, gc.Score);
		Assert.Equal("PERFECT!", gc.GameUIController.RewardCaption.text);
		Assert.False(Part("RobotA", "RobotA1").IsRevolving());
		exSpriteFont count = GameObject.Find("Game/GameRoot/UI/Score/Frame/Count").GetComponent<exSpriteFont>();
		TestGame.Until(() => count.text == "500");
		Assert.Equal("FLYING", TestGame.Play);
		Assert.True(Part("RobotA", "RobotA2").IsRevolving());
		Assert.True(Part("RobotA", "RobotA3").IsRevolving());

		TestGame.TapAt(true);
		TestGame.Until(() => TestGame.Play == "FLYING");
		Assert.Equal(1000, gc.Score);
		// After two perfect presses, the first of the six ScoreList entries holds 1000 and
		// RobotB's first part revolves.
		Assert.Equal(new[] { 1000, 0, 0, 0, 0, 0 }, gc.ScoreList.ToArray());
		Assert.True(Part("RobotB", "RobotB1").IsRevolving());
	}

	[Fact]
	public void AGoodPressMissesExplodesAndEndsAtTheResult()
	{
		GameController gc = TestGame.Start();
		TestGame.StartPlay();
		// A good press scores 250, half of a perfect one, and leads to the explosion and then the
		// result.
		TestGame.TapAt(false);
		Assert.Equal(250, gc.Score);
		TestGame.Until(() => TestGame.Play == "EXPLODED");
		Assert.True(gc.FailedController.transform.FindChild("Smoke").gameObject.activeSelf);
		TestGame.UntilResult();
		Assert.True(GameController.GameOverFlag);
		Assert.Equal("250", App.UI.Result.ScoreText.text);
		// A game over opens no URL with the bundle identifier; a full clear does (see below).
		Assert.DoesNotContain(EngineHost.OpenedURLs, u => u.Contains(Property.BundleIdentifier));
	}

	[Fact]
	public void AFullClearSavesTheRecordAndUnlocksAchievements()
	{
		GameController gc = TestGame.Start();
		// Setting this before play makes CallStatic<T>("isSignedIn") return true, so the
		// achievement unlocks show up as recorded native calls.
		AndroidJavaClass.Returns["isSignedIn"] = true;
		TestGame.StartPlay();
		foreach (StageData stage in gc.StageDataList)
		{
			// One perfect tap for every wave of every stage.
			foreach (StageDataInnerClass wave in stage.Param) TestGame.TapAt(true);
		}
		TestGame.UntilResult();
		Assert.False(GameController.GameOverFlag);
		Assert.Equal("22500", App.UI.Result.ScoreText.text);
		Assert.Equal("Legendary Gattai Master", App.UI.Result.ClassText.text);
		Assert.True(App.UI.Result.NewRecord.activeSelf);
		string v = Property.SaveVersion();
		Assert.Equal(22500, PlayerPrefs.GetInt(v + "normalHighScore"));
		Assert.Equal(22500, PlayerPrefs.GetInt(v + "totalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt(v + "resultCount"));
		Assert.Contains(EngineHost.OpenedURLs, u => u.Contains(Property.BundleIdentifier));
		foreach (string id in new[] { "ALL_CLEAR", "SCORE_20000", "STAGE5_5000", "STAGE6_6000" })
		{
			Assert.Contains(EngineHost.NativeCalls, c => c.EndsWith("unlockAchievement(YOUR_ACHIEVEMENT_ID_" + id + ")"));
		}
		// With a resultCount of only 1, the PLAY_10 achievement must stay locked.
		Assert.DoesNotContain(EngineHost.NativeCalls, c => c.EndsWith("unlockAchievement(YOUR_ACHIEVEMENT_ID_PLAY_10)"));
	}

	[Fact]
	public void TheClassTitleIsTheHighestBracketReached()
	{
		GameController gc = TestGame.Start();
		// The checked scores fit brackets of 750 points: 749 gives CLASS_000, 750 gives CLASS_001
		// and 3750 = 5 × 750 gives CLASS_005. 99999 stops at CLASS_029.
		Assert.Equal(App.UI.GetGameMessage(Message.Game_msg.CLASS_000), gc.GetClassList(749));
		Assert.Equal(App.UI.GetGameMessage(Message.Game_msg.CLASS_001), gc.GetClassList(750));
		Assert.Equal(App.UI.GetGameMessage(Message.Game_msg.CLASS_005), gc.GetClassList(3750));
		Assert.Equal(App.UI.GetGameMessage(Message.Game_msg.CLASS_029), gc.GetClassList(99999));
	}

	[Fact]
	public void TheHudCountsTheScoreShowsTheGradeAndPausesForTheTutorial()
	{
		GameController gc = TestGame.Start();
		TestGame.StartPlay();
		GameUI hud = gc.GameUIController;
		exSpriteFont count = GameObject.Find("Game/GameRoot/UI/Score/Frame/Count").GetComponent<exSpriteFont>();
		// The counter climbs towards the new score, so one frame later it shows a value strictly
		// between 0 and 300. It reads 300 exactly by half a second.
		hud.SetGameUIScore(300);
		GameHost.Frame();
		int shown = int.Parse(count.text);
		Assert.InRange(shown, 1, 299);
		GameHost.Wait(0.5f);
		Assert.Equal("300", count.text);

		bool done = false;
		// The grade caption shows first. It is then replaced by the "+75" reward score, and only
		// after that does the callback run.
		hud.ShowGrade(GameController.RESULT.GREAT, Vector3.zero, 75, () => done = true);
		Assert.Equal("GREAT!", hud.RewardCaption.text);
		Assert.True(hud.RewardCaption.gameObject.activeSelf);
		TestGame.Until(() => hud.RewardScore.gameObject.activeSelf);
		Assert.Equal("+75", hud.RewardScore.text);
		Assert.False(hud.RewardCaption.gameObject.activeSelf);
		TestGame.Until(() => done);

		// With the flag cleared, ShowTutorial pauses the game (timeScale 0), resumes it (timeScale
		// 1) and sets the flag again.
		CustomSaveData.save_field.tutorialFlag = false;
		hud.ShowTutorial();
		TestGame.Until(() => Time.timeScale == 0f);
		TestGame.Until(() => Time.timeScale == 1f);
		Assert.True(CustomSaveData.save_field.tutorialFlag);
	}

	[Fact]
	public void ASecondExplosionFadesItsSmokeInAgain()
	{
		GameController gc = TestGame.Start();
		TestGame.StartPlay();
		Transform smoke = gc.FailedController.transform.FindChild("Smoke");
		gc.FailedController.Play();
		GameHost.Wait(1f);
		// Replaying while the smoke is still shown restarts its fade-in, so one frame later the
		// scale is below half of SmokePlayScale.
		gc.FailedController.Play();
		GameHost.Frame();
		Assert.True(smoke.localScale.x < FailedControl.SmokePlayScale / 2f);
	}
}
