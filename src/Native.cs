using UnityEngine;

/// <summary>
/// ネイティブプラグインの呼び出し
/// </summary>
public static class Native
{
	/// <summary>
	/// アクセス解析にページビューを送る
	/// </summary>
	public static void TrackPageView(string page)
	{
		new AndroidJavaClass("jp.brarovik.services.analytics.AnalyticsNative").CallStatic("trackPageView", page);
	}

	/// <summary>
	/// ストアのレビューページを開く
	/// </summary>
	public static void goReview()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Property.BundleIdentifier);
	}

	/// <summary>
	/// 終了時の保存
	/// </summary>
	public static void ProcessKillCommit()
	{
		PlayerPrefs.Save();
	}
}
