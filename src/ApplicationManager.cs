/*
 * Sets the frame rate and registers four app states in a StateManager keyed by STATE. In Start it
 * finds the UI root that matches the screen orientation and switches to MENU. GameController,
 * SoundManager and RankingController are looked up by scene path the first time their property is
 * read, then cached. If the object is missing, the property returns null and the lookup runs again
 * on the next read, because the field stays null.
 */
using UnityEngine;

/// <summary>
/// アプリケーションマネージャークラス
/// </summary>
public class ApplicationManager : Singleton<ApplicationManager>
{
	public enum STATE
	{
		FORTUNETELLING,	// 占い画面
		MENU,			// メニュー画面
		RANKING,
		GAME,			// ゲーム画面
	};

	UIManager m_UIManager;
	GameController m_GameController;
	SoundManager m_SoundManager;
	RankingController m_RankingController;

	StateManager<STATE, ApplicationManager> m_StateManager = new StateManager<STATE, ApplicationManager>();

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Init()
	{
		Application.targetFrameRate = 30;

		// ステートの登録
		m_StateManager.AddState(STATE.FORTUNETELLING, typeof(AppStateFortuneTelling), this);
		m_StateManager.AddState(STATE.MENU, typeof(AppStateMenu), this);
		m_StateManager.AddState(STATE.GAME, typeof(AppStateGame), this);
		m_StateManager.AddState(STATE.RANKING, typeof(AppStateRanking), this);
	}

	/// <summary>
	/// Start
	/// </summary>
	void Start()
	{
		// UIリストの作成
		string postfix = " Portrait";
		// The suffix selects the UI root to use. For example, landscape mode looks up "UI Root
		// (2D) Landscape" and otherwise "UI Root (2D) Portrait".
		if (App.GameControl.LandscapeMode)
		{
			postfix = " Landscape";
		}

		GameObject go = GameObject.Find("UI Root (2D)" + postfix);
		// If the root is not found, m_UIManager stays null and UI returns null for the rest of the
		// run, since nothing looks it up again.
		if (go != null)
		{
			m_UIManager = go.GetComponent<UIManager>();
		}

		App.GameControl.SetFaceBookData();

		// The app starts in MENU, not in the first enum value FORTUNETELLING.
		m_StateManager.Change(STATE.MENU);
	}

	/// <summary>
	/// アプリケーション終了時に呼ばれる
	/// </summary>
	void OnApplicationQuit()
	{
		Native.ProcessKillCommit();
	}

	/// <summary>
	/// ステートマネージャー
	/// </summary>
	public StateManager<STATE, ApplicationManager> State
	{
		get { return m_StateManager; }
	}

	/// <summary>
	/// UIマネージャー
	/// </summary>
	public UIManager UI
	{
		get { return m_UIManager; }
	}

	/// <summary>
	/// ゲームコントローラー
	/// </summary>
	public GameController GameControl
	{
		get
		{
			// The lookup is repeated only while the cache is null; once a component is found,
			// later scene changes are not seen.
			if (m_GameController == null)
			{
				GameObject go = GameObject.Find("Game/GameController");
				if (go != null)
				{
					m_GameController = go.GetComponent<GameController>();
				}
			}

			return m_GameController;
		}
	}
	/// <summary>
	/// サウンドマネージャー
	/// </summary>
	public SoundManager Sound
	{
		get 
		{
			if (m_SoundManager == null)
			{
				GameObject go = GameObject.Find("Common/SoundManager");
				if (go != null)
				{
					m_SoundManager = go.GetComponent<SoundManager>();
				}
			}
			return m_SoundManager;
		}
	}
	public RankingController Ranking
	{
		get
		{
			if (m_RankingController == null)
			{
				GameObject go = GameObject.Find("Common/RankingController");
				if (go != null)
				{
					m_RankingController = go.GetComponent<RankingController>();
				}
			}
			return m_RankingController;
		}
	}
}
