/*
 * Tests sound playback by handle and the time-limited press check in Common. Both run against the
 * engine host's clock and log.
 */
using UnityEngine;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void SoundsPlayPauseAndStopByHandleAndUnknownKeysWarn()
	{
		TestGame.Start();
		SoundManager sound = App.Sound;
		Assert.Equal(0, sound.PlaySE("NO_SUCH_SOUND"));
		Assert.Contains(EngineHost.Logs, l => l.StartsWith("Warning") && l.Contains("NO_SUCH_SOUND"));

		// Handle 0 means nothing played; real handles are positive and grow with each play.
		int elect = sound.PlaySE("ELECT", 1f, 0f, true);
		int shutter = sound.PlaySE("SHUTTER");
		Assert.True(elect > 0 && shutter > elect);
		sound.PauseSE(elect, true);
		GameHost.Wait(2f);
		Assert.False(sound.CheckPlay("ELECT"));
		// Paused, the looped ELECT does not count as playing, and SHUTTER has ended within the 2
		// s.
		Assert.False(sound.CheckPlay("SHUTTER"));
		sound.PauseSE(elect, false);
		Assert.True(sound.CheckPlay("ELECT"));
		sound.StopSE(elect, 0.5f);
		Assert.False(sound.CheckPlay("ELECT"));

		// A name that isn't playing leaves MENU_BGM running; an empty name stops whatever is on
		// that channel.
		sound.StopBGM("GAME_00", 0f, SoundManager.SOUND_KIND.BGM_00);
		Assert.True(sound.CheckPlay("MENU_BGM"));
		sound.StopBGM(string.Empty, 0f, SoundManager.SOUND_KIND.BGM_00);
		Assert.False(sound.CheckPlay("MENU_BGM"));
	}

	[Fact]
	public void ALimitedPressIsTakenOnlyAfterTheLimitHasPassed()
	{
		TestGame.Start();
		EngineHost.MouseDown(GameHost.FieldPoint);
		Assert.True(Common.IsButtonLimitPress(0.8f));
		GameHost.Wait(0.5f);
		EngineHost.MouseDown(GameHost.FieldPoint);
		Assert.True(Common.IsButtonDown());
		// The press comes only 0.5 s after the accepted one, under the 0.8 s limit; the press at
		// 1.0 s passes.
		Assert.False(Common.IsButtonLimitPress(0.8f));
		GameHost.Wait(0.5f);
		Assert.False(Common.IsButtonDown());
		EngineHost.MouseDown(GameHost.FieldPoint);
		Assert.True(Common.IsButtonLimitPress(0.8f));
		GameHost.Frame();
	}
}
