using UnityEngine;

/// <summary>
/// ゲームのセーブデータ (PlayerPrefsにSaveVersion付きのキーで保存)
/// </summary>
public static class CustomSaveData
{
	/// <summary>
	/// 保存する項目 (設定するとPlayerPrefsのキーへ書き込む)
	/// </summary>
	public class SaveField
	{
		int m_LocalHighScore, m_NormalHighScore, m_TotalScore, m_ResultCount;
		bool m_TutorialFlag, m_ReviewFlag;

		// ランキング未送信のハイスコア
		public int localHighScore { get { return m_LocalHighScore; } set { m_LocalHighScore = Write("localHighScore", value); } }
		// ハイスコア
		public int normalHighScore { get { return m_NormalHighScore; } set { m_NormalHighScore = Write("normalHighScore", value); } }
		// 累計スコア
		public int totalScore { get { return m_TotalScore; } set { m_TotalScore = Write("totalScore", value); } }
		// リザルト回数
		public int resultCount { get { return m_ResultCount; } set { m_ResultCount = Write("resultCount", value); } }
		// チュートリアル済み
		public bool tutorialFlag { get { return m_TutorialFlag; } set { m_TutorialFlag = Write("tutorialFlag", value ? 1 : 0) == 1; } }
		// レビュー誘導済み
		public bool reviewFlag { get { return m_ReviewFlag; } set { m_ReviewFlag = Write("reviewFlag", value ? 1 : 0) == 1; } }

		static int Write(string key, int value)
		{
			PlayerPrefs.SetInt(Property.SaveVersion() + key, value);
			return value;
		}
	}

	public static SaveField save_field = new SaveField();

	/// <summary>
	/// 読み込み
	/// </summary>
	public static void Load()
	{
		string prefix = Property.SaveVersion();
		save_field = new SaveField();
		save_field.localHighScore = PlayerPrefs.GetInt(prefix + "localHighScore", 0);
		save_field.normalHighScore = PlayerPrefs.GetInt(prefix + "normalHighScore", 0);
		save_field.totalScore = PlayerPrefs.GetInt(prefix + "totalScore", 0);
		save_field.resultCount = PlayerPrefs.GetInt(prefix + "resultCount", 0);
		save_field.tutorialFlag = PlayerPrefs.GetInt(prefix + "tutorialFlag", 0) == 1;
		save_field.reviewFlag = PlayerPrefs.GetInt(prefix + "reviewFlag", 0) == 1;
	}

	/// <summary>
	/// 保存 (各項目は設定時にPlayerPrefsへ書き込み済み)
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
