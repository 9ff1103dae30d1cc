using UnityEngine;

/// <summary>
/// ランキング画面ステート
/// </summary>
public class AppStateRanking : State<ApplicationManager>
{
	public override void OnEnter()
	{
		App.UI.Ranking.Open("None");
	}

	public override void OnExit()
	{
		App.UI.Ranking.Close("None");
	}
}
