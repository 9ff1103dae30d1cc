using UnityEngine;

/// <summary>
/// ランキング画面: 上位のポイントと自分のハイスコア
/// </summary>
public class RankingScreen : EX2D_GUIController
{
	public exSpriteFont ListText;
	public exSpriteFont MyScoreText;

	public override void OnOpened()
	{
		base.OnOpened();
		ListText.text = string.Empty;
		App.GameControl.SendMessage("OnRequestCreateMyHighScore");
		MyScoreText.text = App.UI.GetCommonMessage(Message.Common_msg.BEST_SCORE) + " " + App.GameControl.RankingHighScore;
		App.Ranking.Load(OnLoaded);
	}

	private void OnLoaded(int[] points)
	{
		if (points == null)
		{
			ListText.text = App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE) + "\n"
				+ App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE);
		}
		else
		{
			string text = string.Empty;
			for (int i = 0; i < points.Length; ++i)
			{
				text += (i > 0 ? "\n" : string.Empty) + (i + 1) + ". " + App.GameControl.CreateDispRankingData(points[i]);
			}
			ListText.text = text;
		}
		ListText.Commit();
	}

	public override void OnButtonPressed(EX2D_Button iButton)
	{
		if (iButton.name == "ButtonBack")
		{
			App.State.Change(ApplicationManager.STATE.MENU);
		}
	}
}
