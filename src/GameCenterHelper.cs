/*
 * Wraps Unity's Social API for achievements and leaderboards behind a lazily created singleton. On
 * creation it authenticates again if a PlayerPrefs flag records an earlier successful login.
 * Successful authentication loads the achievement list into a cached array, which
 * IsAchievementComplete and GetAchievement search. Progress reports skip achievements the cache
 * marks as completed and reload the cache after each successful report. The opening of achievement
 * or leaderboard pages falls back to authenticating when the user is not signed in.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// ゲームセンターのデータ管理
/// </summary>
public class GameCenterHelper
{
	/// <summary>
	/// Stays null until the first load; an empty load result leaves the previous contents in place.
	/// </summary>
	private IAchievement[] achievements;

	private GameCenterHelper() {}
	private static GameCenterHelper instance = null;
	public static GameCenterHelper Instance
	{
		get
		{
			if (null == instance)
			{
				instance = new GameCenterHelper();
                instance.Init();
			}

			return instance;
		}
	}

    private void Init()
    {
        // The flag key is prefixed with Property.SaveVersion(), so each save version keeps its own
        // login flag.
        if (PlayerPrefs.GetInt(Property.SaveVersion() + "GP_LOGINED", 0) == 1)
        {
            Authenticate();
        }
    }

	/// <summary>
	/// 認証
	/// </summary>
	public void Authenticate()
	{
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	// 認証ができているかどうか
	public bool IsUserAuthenticated()
	{
		if (Social.localUser.authenticated)
		{
			return true;
		}

		return false;
	}

	// ページ表示
	public void ShowAchievementUI()
	{
		// When not authenticated, only authentication is started; the page is not opened
		// afterwards, so the caller must ask again.
		if (IsUserAuthenticated())
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			Authenticate();
		}
	}

	// ページ表示
	public void ShowLeaderboardUI()
	{
		if (IsUserAuthenticated())
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			Authenticate();
		}
	}

	/// <summary>
	/// アチーブメント達成状況を設定
	/// </summary>
	/// <param name="achievementID">アチーブメントのID</param>
	/// <param name="percentage">何％状態か</param>
	/// <returns>リプレース成功失敗</returns>
	public bool AchievementProgress(string achievementID, float percentage)
	{
		return ReportAchievementProgress(achievementID, percentage);
	}

	/// <summary>
	/// アチーブメント達成状況を足す
	/// </summary>
	/// <param name="achievementID">アチーブメントのID</param>
	/// <param name="percentageToAdd">何％足すか</param>
	/// <returns>リプレース成功失敗</returns>
	public bool AchievementProgressAdd(string achievementID, float percentageToAdd)
	{
		IAchievement currentAchievement = GetAchievement(achievementID);
		if (currentAchievement != null)
		{
			// The new value is the cached percentCompleted plus the increment, for example 40 + 25
			// = 65. Because this reads the cache, a stale or unloaded list makes the sum start
			// from an older value or from 0.
			return AchievementProgress(achievementID, (float)currentAchievement.percentCompleted + percentageToAdd);
		}
		else
		{
			// achievementがnull．つまり達成している数が0の時
			return AchievementProgress(achievementID, percentageToAdd);
		}
	}

	/// <summary>
	/// アチーブメントを完了状態にする
	/// </summary>
	/// <param name="achievementID">アチーブメントID</param>
	/// <param name="progressCompleted">達成状態</param>
	/// <returns>リプレース成功失敗</returns>
	public bool ReportAchievementProgress(string achievementID, float progressCompleted)
	{
		if (Social.localUser.authenticated)
		{
			// An achievement that the cache already marks completed is not reported again and
			// counts as success.
			if (!IsAchievementComplete(achievementID))
			{
				// The report answers later; until it answers, the sent report counts as success.
				bool success = true;
				Social.ReportProgress(achievementID, progressCompleted, (bool result) =>
				                      {
					if (result)
					{
						success = true;
						LoadAchievements();
					}
                    else
                    {
                        success = false;
                        Debug.Log("Failed to report progress.");
                    }
				});

				// If the platform invokes the callback before ReportProgress returns, a failure
				// shows up here as false; otherwise this returns true.
				return success;
			}

			// 追加できないって返すと困るので成功って事にしちゃう
			return true;
		}

		// 失敗
		return false;
	}

	/// <summary>
	/// アチーブメントを初期化する
	/// </summary>
	public void ResetAchievements()
	{
		// Uses the Game Center specific API, not the generic Social interface.
		GameCenterPlatform.ResetAllAchievements(ResetAchievementsHandler);
	}

	/// <summary>
	/// アチーブメント一覧の読み込み
	/// </summary>
	void LoadAchievements()
	{
		Social.LoadAchievements(ProcessLoadedAchievements);
	}

    // GameCenterで認証されたら呼ばれる
    void ProcessAuthentication(bool success)
    {
		if (success)
		{
			LoadAchievements();
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
            // Saving 1 makes the next Init authenticate without user action; a failure writes 0 so
            // that this stops.
            PlayerPrefs.SetInt(Property.SaveVersion() + "GP_LOGINED", 1);
		}
		else
        {
            Debug.Log("Failes to authenticate.");
            PlayerPrefs.SetInt(Property.SaveVersion() + "GP_LOGINED", 0);
        }
	}

    // アチーブメント一覧を読み込んだら呼ばれる
    void ProcessLoadedAchievements (IAchievement[] achievements)
    {
		// An empty list does not clear the cache, so earlier data keeps answering lookups.
		if (achievements.Length == 0)
		{
			// アチーブメントが見つからなかった！
			Debug.Log("Achievement not found.");
		}
		else
        {
			if (!Property.release)
			{
				Debug.Log("Got " + achievements.Length + " achievements.");
			}

			this.achievements = achievements;
        }
	}

	/// <summary>
	/// アチーブメントの達成状況を取得する
	/// </summary>
	/// <param name="achievementID">アチーブメントID</param>
	/// <returns>アチーブメントステータス</returns>
	bool IsAchievementComplete(string achievementID)
	{
		if (achievements != null)
		{
			foreach (IAchievement achievement in achievements)
			{
				if (achievement.id == achievementID)
				{
					// With duplicate ids, any completed entry among them makes this return true.
					if (achievement.completed == true)
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// アチーブメントを取得する
	/// </summary>
	/// <param name="achievementID">アチーブメントID</param>
	/// <returns>ステータス</returns>
	IAchievement GetAchievement(string achievementID)
	{
		if (achievements != null)
		{
			foreach (IAchievement achievement in achievements)
			{
				if (achievement.id == achievementID)
				{
					return achievement;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// アチーブメント初期化
	/// </summary>
	/// <param name="status">成功失敗</param>
	void ResetAchievementsHandler (bool status)
	{
		if (status)
		{
			if (achievements != null)
			{
				// Clearing the cache first means that, until the reload returns, every achievement
				// reads as not completed and additions start from 0.
				achievements = null;
			}
			LoadAchievements();
			Debug.Log("Achievements successfully resetted.");
		}
		else
		{
            Debug.Log("Achievements reset failure.");
        }
	}
}
