/*
 * Checks the platform services by what they leave in the engine host's records: native calls,
 * opened URLs, logs and the player-prefs file. Each test resets the engine first, then calls a
 * service directly and asserts on those records.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class PlatformTests
{
	/// <summary>
	/// Prefix carried by native calls on the Google Plus class, so an assertion can match a whole
	/// call string.
	/// </summary>
	const string GooglePlus = "jp.brarovik.services.social.GooglePlusNative.";

	[Fact]
	public void GooglePlayUnlocksOnlyWhenSignedInAndTracksTheFirstUnlock()
	{
		TestGame.Start();
		GooglePlayGameService service = Singleton<GooglePlayGameService>.GetInstance();
		service.UnlockAchievement("PLAY_10");
		Assert.DoesNotContain(GooglePlus + "unlockAchievement(PLAY_10)", EngineHost.NativeCalls);

		// Makes the stubbed native sign-in query answer true from here on.
		AndroidJavaClass.Returns["isSignedIn"] = true;
		service.UnlockAchievement("PLAY_10");
		service.UnlockAchievement("PLAY_10");
		// Both unlocks reach native code, but the page view is tracked for the first unlock only.
		Assert.Equal(2, EngineHost.NativeCalls.FindAll(c => c == GooglePlus + "unlockAchievement(PLAY_10)").Count);
		Assert.Single(EngineHost.NativeCalls, c => c.EndsWith("trackPageView(/Achieve/PLAY_10)"));
	}

	[Fact]
	public void GameCenterAddsToTheLoadedProgressAndResets()
	{
		TestGame.Start();
		GameCenterHelper helper = GameCenterHelper.Instance;
		helper.ResetAchievements();
		Assert.False(helper.AchievementProgress("STAGE", 40f));

		helper.Authenticate();
		Assert.True(helper.IsUserAuthenticated());
		Assert.True(helper.AchievementProgress("STAGE", 40f));
		// Add builds on the stored 40, so the loaded percent is 40 + 25 = 65.
		Assert.True(helper.AchievementProgressAdd("STAGE", 25f));
		IAchievement[] loaded = null;
		Social.LoadAchievements(a => loaded = a);
		Assert.Equal(65.0, loaded[0].percentCompleted);

		helper.ResetAchievements();
		// After the reset, adding starts again from zero, so 25 reads back as 25.
		Assert.True(helper.AchievementProgressAdd("STAGE", 25f));
		Social.LoadAchievements(a => loaded = a);
		Assert.Equal(25.0, loaded[0].percentCompleted);
	}

	[Fact]
	public void NativeTracksPagesOnResumeReviewsAndSavesOnQuit()
	{
		TestGame.Start();
		string file = Path.GetTempFileName();
		// Points player prefs at a temp file so the save made at quit can be read back from disk.
		EngineHost.PlayerPrefsPath = file;
		Native.TrackPageView("/Menu");
		Assert.Contains(EngineHost.NativeCalls, c => c.EndsWith("trackPageView(/Menu)"));
		EngineHost.Pause(false);
		Assert.Contains(EngineHost.NativeCalls, c => c.EndsWith("trackPageView(/G/" + GameController.GameCount + ")"));
		Native.goReview();
		Assert.Contains(EngineHost.OpenedURLs, u => u.EndsWith("id=" + Property.BundleIdentifier));

		PlayerPrefs.SetInt("kept", 7);
		EngineHost.Quit();
		// Clearing memory and setting the path again forces the read to come from the file written
		// at quit.
		PlayerPrefs.DeleteAll();
		EngineHost.PlayerPrefsPath = file;
		Assert.Equal(7, PlayerPrefs.GetInt("kept"));
		File.Delete(file);
	}

	[Fact]
	public void InventoryExamplesEquipListedAndRandomItems()
	{
		EngineHost.Reset();
		EngineHost.Output = null;
		InvDatabase db = new GameObject("Database").AddComponent<InvDatabase>();
		InvBaseItem sword = new InvBaseItem { id = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon };
		InvBaseItem axe = new InvBaseItem { id = 1, name = "Axe", slot = InvBaseItem.Slot.Weapon };
		db.items.Add(sword);
		db.items.Add(axe);

		GameObject hero = new GameObject("Hero");
		// Id 1 is in the database and 99 is not; 99 logs a warning instead of stopping the other
		// equips.
		hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 99 };
		EngineHost.Step(0.1f);
		InvEquipment equipment = hero.GetComponent<InvEquipment>();
		// Equip hands back whatever item held the slot, so equipping the sword returns the axe
		// that EquipItems put there.
		Assert.Same(axe, equipment.Equip(new InvGameItem(0, sword)).baseItem);
		Assert.Null(hero.GetComponent<EquipItems>());
		Assert.Contains(EngineHost.Logs, l => l.StartsWith("Warning") && l.Contains("99"));

		EquipRandomItem random = new GameObject("Button").AddComponent<EquipRandomItem>();
		random.equipment = new GameObject("Other").AddComponent<InvEquipment>();
		random.SendMessage("OnClick");
		// A non-null result shows that OnClick had already filled the slot.
		Assert.NotNull(random.equipment.Equip(new InvGameItem(0, sword)));
	}
}
