using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a fresh engine on the example's scene with its own ranking server, and drives it.</summary>
public static class TestGame
{
	public static RankingServer Server;

	public static GameController Start(bool tutorialDone = true)
	{
		if (Server != null) Server.Stop();
		EngineHost.Reset();
		EngineHost.Output = null;
		Server = new RankingServer();
		Server.Start();
		Property.ApiUrl = Server.Url;
		GameController.Pause = false;
		GameController.PrevState = GameController.STATE.NUM;
		if (tutorialDone) PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialFlag", 1);
		Scene.Build();
		GameHost.Frame();
		return App.GameControl;
	}

	/// <summary>The running phase of Game_State_Game.</summary>
	public static string Play
	{
		get
		{
			Game_State_Game state = App.GameControl.GetComponent<Game_State_Game>();
			return typeof(Game_State_Game).GetField("m_State", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(state).ToString();
		}
	}

	public static void Until(Func<bool> done, float seconds = 30f)
	{
		for (float t = 0f; !done(); t += GameHost.FrameTime)
		{
			Assert.True(t < seconds, "timed out");
			GameHost.Frame();
		}
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>From the menu into play, past the stage panel and the shutter.</summary>
	public static void StartPlay()
	{
		Assert.True(GameHost.Press("ButtonStart"));
		Until(() => Play == "FLYING");
	}

	/// <summary>Taps when the press will read PERFECT, or far enough off to read GOOD.</summary>
	public static void TapAt(bool perfect)
	{
		GameController gc = App.GameControl;
		Until(() =>
		{
			if (Play != "FLYING") return false;
			float diff = Math.Abs(gc.GameTime + GameHost.FrameTime - gc.NowStageData.CorrectTiming);
			return perfect ? diff < 0.02f : diff > gc.NowStageData.GreatMargin + 0.1f;
		});
		GameHost.Tap();
	}

	public static void UntilResult()
	{
		Until(() => App.UI.Result.GetState() == EX2D_GUIController.State.Opened);
	}
}
