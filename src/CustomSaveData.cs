using UnityEngine;

/// <summary>
/// ゲームのセーブデータ (PlayerPrefsにSaveVersion付きのキーで保存)
/// </summary>
public static class CustomSaveData
{
	/// <summary>
	/// 保存する項目
	/// </summary>
	public class SaveField
	{
		public int localHighScore;	// ランキング未送信のハイスコア
		public int normalHighScore;	// ハイスコア
		public int totalScore;		// 累計スコア
		public int resultCount;		// リザルト回数
		public bool tutorialFlag;	// チュートリアル済み
		public bool reviewFlag;		// レビュー誘導済み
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
	/// 保存
	/// </summary>
	public static void Save()
	{
		string prefix = Property.SaveVersion();
		PlayerPrefs.SetInt(prefix + "localHighScore", save_field.localHighScore);
		PlayerPrefs.SetInt(prefix + "normalHighScore", save_field.normalHighScore);
		PlayerPrefs.SetInt(prefix + "totalScore", save_field.totalScore);
		PlayerPrefs.SetInt(prefix + "resultCount", save_field.resultCount);
		PlayerPrefs.SetInt(prefix + "tutorialFlag", save_field.tutorialFlag ? 1 : 0);
		PlayerPrefs.SetInt(prefix + "reviewFlag", save_field.reviewFlag ? 1 : 0);
		PlayerPrefs.Save();
	}
}
