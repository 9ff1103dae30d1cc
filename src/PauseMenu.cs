using UnityEngine;

/// <summary>
/// ポーズメニュー
/// </summary>
public class PauseMenu : EX2D_GUIController
{
	/// <summary>
	/// 開く
	/// </summary>
	public void Open()
	{
		Open("None");
	}

	public override void OnButtonPressed(EX2D_Button iButton)
	{
		switch (iButton.name)
		{
		case "ButtonResume":
		case "ButtonBack":
			Close("None");
			App.GameControl.SendMessage("OnRequestClosePauseMenu");
			break;
		case "ButtonRetry":
			Close("None");
			App.UI.Retry();
			break;
		case "ButtonTitle":
			Close("None");
			App.UI.ToTitle();
			break;
		}
	}
}
