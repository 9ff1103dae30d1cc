using UnityEngine;

/// <summary>
/// 占いステート: 占いページを開いてメニューに戻る
/// </summary>
public class AppStateFortuneTelling : State<ApplicationManager>
{
	public override void OnEnter()
	{
		Application.OpenURL(App.GameControl.FortuneTellingURL);
		Owner.State.Change(ApplicationManager.STATE.MENU);
	}
}
