using UnityEngine;

/// <summary>
/// メニュー画面ステート
/// </summary>
public class AppStateMenu : State<ApplicationManager>
{
	public override void OnEnter()
	{
		App.UI.Menu.Open("None");
		App.Sound.PlayBGM(App.GameControl.MenuBGM_Key, 1f, SoundManager.SOUND_KIND.BGM_00);
	}

	public override void OnExit()
	{
		App.UI.Menu.Close("None");
	}
}
