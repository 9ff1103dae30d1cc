using UnityEngine;
using System;

/// <summary>
/// Google Plus　GameServiceサポートクラス
/// </summary>
public class GooglePlayGameService : Singleton<GooglePlayGameService>
{
	static AndroidJavaClass native;
	static bool connected;
	
	public Action delegateSignInSucceeded;

	protected override void Init()
	{
		native = null;
		// Outside release builds native stays null, so every call below does nothing and
		// IsSignedIn returns false. The saved sign-in is not retried either.
		if (!Property.release)
		{
			return;
		}
		native = new AndroidJavaClass("jp.brarovik.services.social.GooglePlusNative");

        if (PlayerPrefs.GetInt(Property.SaveVersion() + "GP_LOGINED", 0) == 1)
        {
            Login();
        }

		delegateSignInSucceeded = null;
	}


	/// <summary>
	/// アチーブメントを表示する
	/// </summary>
	public void ShowAchievements()
	{
		if (null == native)
		{
			// native == null: テストビルド ->　処理を行わない
			return;
		}
		
		if (!IsSignedIn())
		{
			this.Login();
			// Runs once after the next successful sign-in and reopens this page.
			this.delegateSignInSucceeded = this.ShowAchievements;
			return;
		}
		
		native.CallStatic("showAchievements");
	}
	
	// アチーブメント達成
	public void UnlockAchievement( string achieve_id , float percentage = 100.0f){
		if (!IsSignedIn())
		{
			return;
		}
		
		if (null == native)
		{
			// native == null: テストビルド ->　処理を行わない
			return;
		}

		native.CallStatic("unlockAchievement", achieve_id );

		// The page view is sent only on the first unlock of each ID under the current save
		// version.
		if(PlayerPrefs.GetInt(Property.SaveVersion() + "GP_UNLOCKED_"+achieve_id,0)==0){
			Native.TrackPageView("/Achieve/"+achieve_id );
		}
		PlayerPrefs.SetInt(Property.SaveVersion() + "GP_UNLOCKED_"+achieve_id,1);
	}

	
	/// <summary>
	/// ログイン
	/// </summary>
	public void Login()
	{
		if(null == native)
		{
			// native == null: テストビルド ->　処理を行わない
			return;
		}
		
		native.CallStatic("login");
	}
	
	/// <summary>
	/// ログインしているか？
	/// </summary>
	/// <returns><c>true</c>, if and child was ised, <c>false</c> otherwise.</returns>
	public bool IsSignedIn()
	{
		if(null == native)
		{
			// native == null: テストビルド ->　処理を行わない
			return false;
		}
		return native.CallStatic<bool> ("isSignedIn");
	}
	
	/// <summary>
	/// WeGoGoogleプレイヤーコールバック
	/// </summary>
	public void OnSignInSucceeded()
	{
		// The handler is cleared after the call, so one assigned while it runs is dropped too.
		if (delegateSignInSucceeded != null)
		{
			this.delegateSignInSucceeded();
			this.delegateSignInSucceeded = null;
		}

		connected = true;
        PlayerPrefs.SetInt(Property.SaveVersion() + "GP_LOGINED", 1);
		
		Native.TrackPageView("/GP IN" );
	}
	
	/// <summary>
	/// WeGoGoogleプレイヤーコールバック
	/// </summary>
	public void OnSignInFailed()
	{
		connected = false;
        PlayerPrefs.SetInt(Property.SaveVersion() + "GP_LOGINED", 0);
	}
	
	public void OnSignOut ()
	{
	}
}
