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
		case "ButtonTwitter":
		case "ButtonLine":
		case "ButtonGooglePlus":
		case "ButtonFacebook":
			App.UI.Share(iButton.name.Substring("Button".Length), false);
			break;
		}
	}
}
