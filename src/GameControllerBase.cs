/*
 * Holds the game's inspector-set configuration: the store market, ranking mode, share messages,
 * Facebook link data, orientation and menu options. It also declares many virtual hook methods
 * whose base versions only log, so that a derived controller can supply messages, fade handling
 * and score encoding. The ranking score is kept as an int. OnRequestCreateRankingSendData stores
 * the encoding hook's result in SaveData, and CreateDispRankingData turns an int back into display
 * text through the decoding hook. Static members reach the settings through BaseInstance and fall
 * back to defaults when it is null.
 */
using System;
using UnityEngine;

/// <summary>
/// ゲームコントロールクラス
/// </summary>
public class GameControllerBase : MonoBehaviour
{
	// サウンドリスト
	[SerializeField]
	protected SoundList m_SoundList;

	// TwitterMessage
	protected string m_TwitterMessage;
	// LineMessage
	protected string m_LineMessage = "test";
	// GooglePlusMessage
	protected string m_GooglePlusMessage = "test";
	
	// 選択画面を使用するか
	[SerializeField]
	private bool m_UseStageSelect;

	// アロートモードにするかどうか
	[SerializeField]
	private bool m_LandscapeMode;

	// 占いボタンの飛び先
	[SerializeField]
	private string m_FortuneTelling_URL;

	// 紹介する
	[SerializeField] private string m_RecommendApplication_URL;

	/// <summary>
	/// マーケットリスト
	/// 注：本体説明ページ(html)の各マーケットへのURLに使用している文字列です。
	/// サーバ側でURL取得の影響があるので変更時、連絡してください。
	/// </summary>
	private string[] m_MarketName =
	{
		"googleplay",
		"appstore",
		"auone",
		"dmarket",
		"kindlestore",
		"tstore",
		"lgstore",
	};
	/// <summary>
	/// The enum values are indexes into m_MarketName, so both must keep the same order; for
	/// example, D_MARKET is 3, which gives "dmarket". NUM equals 7, the number of stores.
	/// </summary>
	public enum MARKET
	{
		GOOGLE_PLAY =0,
		APP_STORE,
		AU_ONE,
		D_MARKET,
		KINDLE_STORE,
		T_STORE,
		LG_STORE,
		NUM,
	};
	/// <summary>
	/// A public field, so it is set per build in the inspector; it selects the market name used in
	/// store URLs.
	/// </summary>
	public MARKET MarketKind;
	
	/// <summary>
	/// Serializable so that the ranking settings can be edited in the inspector. The defaults are
	/// APP_ID 12, the HIGH_SCORE type and a read count of 10000, each exposed read-only.
	/// </summary>
	[Serializable]
	public class RankingModeInfo
	{
		[SerializeField]
		private int m_APP_ID = 12;

		[SerializeField]
		private RankingController.ORDER_TYPE m_Order;

		[SerializeField]
		private RankingController.RANKING_TYPE m_Type = RankingController.RANKING_TYPE.HIGH_SCORE;
		
		[SerializeField]
		private RankingController.SCORE_CONDITION m_Condition;

		[SerializeField]
		private int m_RankingReadNUm = 10000;
		
		public int APP_ID { get { return m_APP_ID; } }
		public RankingController.ORDER_TYPE Order { get { return m_Order; } }
		public RankingController.RANKING_TYPE Type { get { return m_Type; } }
		public RankingController.SCORE_CONDITION Condition { get { return m_Condition; } }
		public int RankingReadNum { get { return m_RankingReadNUm; } }
	}

	[SerializeField]
	private RankingModeInfo m_RankingMode;

	/// <summary>
	/// アドイズ広告のありなしフラグ
	/// </summary>
	[SerializeField]
	private bool m_AddisUp;

	// Facebook
	[Serializable]
	public class FacebookInfo
	{
		// リンク名
		[SerializeField]
		private string m_LinkName;
		// リンク説明
		[SerializeField]
		private string m_Description;
		// リンクURL
		[SerializeField]
		private string m_LinkURL;
		// 画像（一つしか貼れない）
		[SerializeField]
		private string m_PictureURL;

		public string LinkName
		{
			get { return m_LinkName; }
			set { m_LinkName = value; }
		}
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}
		public string LinkURL
		{
			get { return m_LinkURL; }
			set { m_LinkURL = value; }
		}
		public string PictureURL
		{
			get { return m_PictureURL; }
			set { m_PictureURL = value; }
		}
	}
	/// <summary>
	/// Starts as a fresh instance, so Facebook is not null even before any values are filled in.
	/// Its setters let a derived controller fill it in from the Facebook hooks.
	/// </summary>
	[SerializeField]
	private FacebookInfo m_FacebookInfo = new FacebookInfo();

	// ハウツーぺージパネル数
	[SerializeField]
	private int m_HowToPanelNum = 1;

	// default music key
	[SerializeField]
	private string m_MenuBGM_Key = string.Empty;
	
	/// <summary>
	/// ゲーム開始画面後の処理
	/// </summary>
	protected virtual void OnCompleteGameStartFadeOut()
	{
		// The fade, share-message and pause hooks below are empty in this base class apart from
		// logging; a controller that needs the behaviour overrides them.
		Debug.Log("Call : OnCompleteGameStartFadeOut");
	}
	
	protected virtual void OnCompleteGameStartFadeIn()
	{
		Debug.Log("Call : OnCompleteGameStartFadeIn");
	}
		
	/// <summary>
	/// Twitterメッセージの作成
	/// </summary>
	protected virtual void OnRequestCreateTwitterMessage()
	{
		Debug.Log("Call : OnRequestCreateTwitterMessage");
	}

	/// <summary>
	/// Facebook情報の作成
	/// </summary>
	protected virtual void OnRequestCreateFacebookInfo()
	{
		Debug.Log("Call : OnRequestCreateFacebookInfo");
	}

    /// <summary>
    /// Facebook情報の作成
    /// </summary>
    protected virtual void OnRequestCreateResultFacebookInfo()
    {
        Debug.Log("Call : OnRequestCreateResultFacebookInfo");
    }

    /// <summary>
    /// Lineメッセージの作成
    /// </summary>
    protected virtual void OnRequestCreateLineMessage()
	{
		Debug.Log("Call : OnRequestCreateLineMessage");
	}
	
	/// <summary>
	/// GooglePlusメッセージの作成
	/// </summary>
	protected virtual void OnRequestCreateGooglePlusMessage()
	{
		Debug.Log("Call : OnRequestCreateGooglePlusMessage");
	}

    /// <summary>
    /// Hooks for the share messages on the result screen, kept separate from the title-screen
    /// versions above.
    /// </summary>
    protected virtual void OnRequestCreateResultTwitterMessage() { Debug.Log("Call : OnRequestCreateResultTwitterMessage"); }
	protected virtual void OnRequestCreateResultLineMessage() { Debug.Log("Call : OnRequestCreateResultLineMessage"); }
	protected virtual void OnRequestCreateResultGooglePlusMessage() { Debug.Log("Call : OnRequestCreateResultGooglePlusMessage"); }
	
    /// <summary>
	/// タイトルフェードスタート
	/// </summary>
	protected virtual void OnRequestTitleFadeStart()
	{
		Debug.Log("Call : OnRequestTitleFadeStart");
	}

	/// <summary>
	/// タイトルフェードアウト完了
	/// </summary>
	protected virtual void OnCompleteTitleFadeOut()
	{
		Debug.Log("Call : OnCompleteTitleFadeOut");
	}
	
	/// <summary>
	/// リトライフェードスタート
	/// </summary>
	protected virtual void OnRequestStageSelectFadeStart()
	{
		Debug.Log("Call : OnRequestStageSelectFadeStart");
	}

	/// <summary>
	/// リトライフェードアウト完了
	/// </summary>
	protected virtual void OnCompleteStageSelectFadeOut()
	{
		Debug.Log("Call : OnCompleteStageSelectFadeOut");
	}
	
	/// <summary>
	/// リトライフェードスタート
	/// </summary>
	protected virtual void OnRequestRetryFadeStart()
	{
		Debug.Log("Call : OnRequestRetryFadeStart");
	}
	
	/// <summary>
	/// リトライフェードアウト完了
	/// </summary>
	protected virtual void OnCompleteRetryFadeOut()
	{
		Debug.Log("Call : OnCompleteRetryFadeOut");
	}
	
	/// <summary>
	/// リトライフェードイン完了
	/// </summary>
	protected virtual void OnCompleteRetryFadeIn()
	{
		Debug.Log("Call : OnCompleteRetryFadeIn");
	}

	/// <summary>
	/// ネクストステージフェードスタート
	/// </summary>
	protected virtual void OnRequestNextStageFadeStart()
	{
		Debug.Log("Call : OnRequestNextStageFadeStart");
	}

	/// <summary>
	/// ネクストステージフェードアウト完了
	/// </summary>
	protected virtual void OnCompleteNextStageFadeOut()
	{
		Debug.Log("Call : OnCompleteNextStageFadeOut");
	}
	
	/// <summary>
	/// ネクストステージフェードイン完了
	/// </summary>
	protected virtual void OnCompleteNextStageFadeIn()
	{
		Debug.Log("Call : OnCompleteNextStageFadeIn");
	}
	
	/// <summary>
	/// Pauseメニュー解除要求
	/// </summary>
	protected virtual void OnRequestClosePauseMenu()
	{
		Debug.Log("Call : OnRequestClosePauseMenu");
	}

	/// <summary>
	/// Defaults to "Test" until something assigns RankingHighScore.
	/// </summary>
	private string m_RankingHighScore = "Test";
	/// <summary>
	/// ランキングハイスコア
	/// </summary>
	public string RankingHighScore { get { return m_RankingHighScore; } set { m_RankingHighScore = value; } }

	/// <summary>
	/// ランキングスコアを送信する情報を作る
	/// </summary>
	/// <returns>送信情報</returns>
	protected virtual int OnRequestEncordRankingSendData()
	{
		Debug.Log("Call : OnRequestCreateRankingData");
		// Without an override, the ranking point stored by OnRequestCreateRankingSendData is
		// always 0.
		return 0;
	}

	/// <summary>
	/// ランキングで表示する情報を作る
	/// </summary>
	/// <returns>表示情報</returns>
	protected virtual string OnRequestDecordRankingRecieveData(int data)
	{
		Debug.Log("Call : OnRequestDecordRankingRecieveData");
		// Without an override, this returns null, and so does CreateDispRankingData.
		return null;
	}

	/// <summary>
	/// 自身のスコアを作る処理
	/// </summary>
	protected virtual void OnRequestCreateMyHighScore()
	{
		Debug.Log("Call : OnRequestCreateMyHighScore");
	}

	/// <summary>
	/// 送信するための情報を作成する
	/// </summary>
	private void OnRequestCreateRankingSendData()
	{
		// Calls the encoding hook and writes its int straight to the system save data, replacing
		// the previous value.
		SaveData.SystemSaveData.CurrentRankingPoint = OnRequestEncordRankingSendData();
	}

	/// <summary>
	/// ranking用のscore取得
	/// </summary>
	/// <param name="origin">保存用scoreデータ(hoge(kiloなど単位づき))</param>
	/// <returns>表示用scoreデータ</returns>
	public string CreateDispRankingData(int origin)
	{
		// Display conversion is fully delegated to the decoding hook; this adds no formatting of
		// its own.
		return OnRequestDecordRankingRecieveData(origin);
	}

	// サウンドリスト
	public SoundList SoundList { get{ return m_SoundList; } }
	
	// Twitterメッセージ
	public string TwitterMessage { get{ return m_TwitterMessage; } }
	// Lineメッセージ
	public string LineMessage { get{ return m_LineMessage; } }
	// GooglePlusメッセージ
	public string GooglePlusMessage { get{ return m_GooglePlusMessage; } }
	/// <summary>
	/// Reports the inspector flag for whether the stage-select screen is used.
	/// </summary>
	public bool UseStageSelect { get{ return m_UseStageSelect; } }
	// ゲームプレイをアロートモードにするかどうか
	public bool LandscapeMode { get{ return m_LandscapeMode; } }
	// 占いURL
	public string FortuneTellingURL { get{ return m_FortuneTelling_URL; } }
	// 紹介文URL
	public string RecommendApplicationURL { get{ return m_RecommendApplication_URL; } }
	// ハウツーぺージパネル数
	public int HowToPanelNum { get{ return m_HowToPanelNum; } }
	// デフォルトBGM_ID
	public string MenuBGM_Key { get{ return m_MenuBGM_Key; } }

	// マーケット名の取得
	public static string MarketName()
	{
		if (BaseInstance != null)
		{
			// Uses the enum value as the array index, for example APP_STORE gives 1 and then
			// "appstore". When BaseInstance is null, an empty string is returned instead.
			return BaseInstance.m_MarketName[(int)BaseInstance.MarketKind];
		}
		else
		{
			return string.Empty;
		}
	}

	// マーケットとIDの取得
	public static MARKET GetMarketKind()
	{
		if (BaseInstance != null)
		{
			return BaseInstance.MarketKind;
		}
		else
		{
			return MARKET.GOOGLE_PLAY;	// エディタ環境の場合はGooglePlayと同じ扱い
		}
	}

	/// <summary>
	/// ランキングモード情報
	/// </summary>
	public RankingModeInfo RankingMode { get { return m_RankingMode; } }
	/// <summary>
	/// アドイズ広告のありなしフラグ
	/// </summary>
	public bool AddisUp { get { return m_AddisUp; } }

	/// <summary>
	/// FacebookInfo
	/// </summary>
	public FacebookInfo Facebook { get { return m_FacebookInfo; } }

	/// <summary>
	/// A static shared field, so there is at most one reference for the static market lookups; it
	/// starts null.
	/// </summary>
	public static GameControllerBase BaseInstance = null;
}
