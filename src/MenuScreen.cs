using UnityEngine;

/// <summary>
/// メニュー画面
/// </summary>
public class MenuScreen : EX2D_GUIController
{
	public override void OnButtonPressed(EX2D_Button iButton)
	{
		switch (iButton.name)
		{
		case "ButtonStart":
			App.State.Change(ApplicationManager.STATE.GAME);
			break;
		case "ButtonRanking":
			App.State.Change(ApplicationManager.STATE.RANKING);
			break;
		case "ButtonFortune":
			App.State.Change(ApplicationManager.STATE.FORTUNETELLING);
			break;
		default:
			App.UI.Share(iButton.name, false);
			break;
		}
	}
}
