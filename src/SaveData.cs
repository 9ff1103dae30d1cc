/// <summary>
/// システムのセーブデータ
/// </summary>
public static class SaveData
{
	public static class SystemSaveData
	{
		/// <summary>
		/// ランキングに送るポイント
		/// </summary>
		public static int CurrentRankingPoint;
	}
}
