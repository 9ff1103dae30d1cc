using UnityEngine;

/// <summary>
/// リザルト画面: スコア、称号、新記録マーク。開いたらランキングへ送信する
/// </summary>
public class ResultScreen : EX2D_GUIController
{
	public exSpriteFont ScoreText;
	public exSpriteFont ClassText;
	public GameObject NewRecord;

	/// <summary>
	/// 結果を表示して開く
	/// </summary>
	public void Show(string score, string className, bool newRecord)
	{
		Open("None");
		ScoreText.text = score;
		ScoreText.Commit();
		ClassText.text = className;
		ClassText.Commit();
		NewRecord.SetActive(newRecord);
		App.Ranking.Send();
	}

	public override void OnButtonPressed(EX2D_Button iButton)
	{
		if (!App.UI.LeaveGame(this, iButton.name))
		{
			App.UI.Share(iButton.name, true);
		}
	}
}
