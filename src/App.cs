using UnityEngine;

/// <summary>
/// アプリケーション共通の窓口 (ApplicationManagerの各マネージャーへの近道)
/// </summary>
public static class App
{
	public static UIManager UI { get { return ApplicationManager.GetInstance().UI; } }
	public static GameController GameControl { get { return ApplicationManager.GetInstance().GameControl; } }
	public static SoundManager Sound { get { return ApplicationManager.GetInstance().Sound; } }
	public static RankingController Ranking { get { return ApplicationManager.GetInstance().Ranking; } }
	public static StateManager<ApplicationManager.STATE, ApplicationManager> State { get { return ApplicationManager.GetInstance().State; } }
}
