using UnityEngine;

/// <summary>
/// ゲーム画面ステート: フェードを挟んでゲームを開始する
/// </summary>
public class AppStateGame : State<ApplicationManager>
{
	public override void OnEnter()
	{
		App.UI.Fade.Play(
			() => App.GameControl.SendMessage("OnCompleteGameStartFadeOut"),
			() => App.GameControl.SendMessage("OnCompleteGameStartFadeIn"));
	}
}
