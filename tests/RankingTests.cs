/*
 * Plays short games against the per-test ranking server and checks how scores are sent and kept.
 * They also check how the ranking and fortune buttons drive the menu state. A stopped server
 * stands in for a failed network.
 */
using UnityEngine;
using Xunit;

public class RankingTests
{
	/// <summary>A game missed at its first press, its result, then back to the title.</summary>
	static void MissAndLeave()
	{
		TestGame.StartPlay();
		TestGame.TapAt(false);
		TestGame.UntilResult();
		GameHost.Press("ButtonTitle");
		TestGame.Until(() => App.State.CurrentStateNo == ApplicationManager.STATE.MENU);
	}

	[Fact]
	public void TheResultSendsTheScoreAndLeavingClearsTheLocalHighScore()
	{
		TestGame.Start();
		MissAndLeave();
		Assert.True(App.Ranking.IsSendSuccess);
		// 250 is the score of a run that misses at its first press; a successful send stores it as
		// the current ranking point.
		Assert.Equal(250, SaveData.SystemSaveData.CurrentRankingPoint);
		Assert.Equal(0, CustomSaveData.save_field.localHighScore);
		// The -1 default tells a key that was never written apart from one saved as 0.
		Assert.Equal(0, PlayerPrefs.GetInt(Property.SaveVersion() + "localHighScore", -1));
	}

	[Fact]
	public void AFailedSendKeepsTheLocalHighScore()
	{
		TestGame.Start();
		// With the server down the send fails, so the score stays pending in localHighScore.
		TestGame.Server.Stop();
		MissAndLeave();
		Assert.False(App.Ranking.IsSendSuccess);
		Assert.Equal(250, CustomSaveData.save_field.localHighScore);
	}

	[Fact]
	public void TheRankingScreenListsPointsInOrderWithTheOwnBest()
	{
		TestGame.Start();
		foreach (int point in new[] { 300, 900, 500 })
		{
			CustomSaveData.save_field.localHighScore = point;
			App.Ranking.Send();
			// One frame lets each send finish before the next score is set.
			GameHost.Frame();
		}
		CustomSaveData.save_field.normalHighScore = 900;
		Assert.True(GameHost.Press("ButtonRanking"));
		// Entries come back sorted from highest to lowest, whatever order they were sent in.
		Assert.Equal("1. 900\n2. 500\n3. 300", App.UI.Ranking.ListText.text);
		Assert.Equal("Best score 900", App.UI.Ranking.MyScoreText.text);

		Assert.True(GameHost.Press("ButtonBack"));
		TestGame.Server.Stop();
		Assert.True(GameHost.Press("ButtonRanking"));
		// With the server down the list shows the network-error title instead of points.
		Assert.StartsWith(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE), App.UI.Ranking.ListText.text);
		Assert.True(GameHost.Press("ButtonBack"));
		Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);
	}

	[Fact]
	public void FortuneTellingOpensItsPageAndReturnsToTheMenu()
	{
		TestGame.Start();
		Assert.True(GameHost.Press("ButtonFortune"));
		Assert.Equal(new[] { App.GameControl.FortuneTellingURL }, EngineHost.OpenedURLs.ToArray());
		// Fortune telling only opens a URL, so the state stays MENU.
		Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);
		Assert.True(App.UI.Menu.gameObject.activeSelf);
	}
}
