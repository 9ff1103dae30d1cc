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
		if (iButton.name == "ButtonResume" || iButton.name == "ButtonBack")
		{
			Close("None");
			App.GameControl.SendMessage("OnRequestClosePauseMenu");
		}
		else
		{
			App.UI.LeaveGame(this, iButton.name);
		}
	}
}
