using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ランキングサーバーへのスコア送信と取得
/// </summary>
public class RankingController : MonoBehaviour
{
	/// <summary>
	/// 並び順 (先頭が既定値: 高い順)
	/// </summary>
	public enum ORDER_TYPE
	{
		DESC,	// 高い順
		ASC,	// 低い順
	};

	/// <summary>
	/// ランキングの種類
	/// </summary>
	public enum RANKING_TYPE
	{
		HIGH_SCORE,
	};

	/// <summary>
	/// サーバーが送信スコアを残す条件
	/// </summary>
	public enum SCORE_CONDITION
	{
		ALL,	// 送信したスコアをすべて残す
		BEST,	// 最高記録を更新したときだけ残す
	};

	private bool m_IsSendSuccess;

	/// <summary>
	/// 直前の送信が成功したか
	/// </summary>
	public bool IsSendSuccess { get { return m_IsSendSuccess; } }

	/// <summary>
	/// ランキングポイントを作成して送信する
	/// </summary>
	public void Send()
	{
		m_IsSendSuccess = false;
		App.GameControl.SendMessage("OnRequestCreateRankingSendData");
		GameControllerBase.RankingModeInfo mode = App.GameControl.RankingMode;
		WWWForm form = new WWWForm();
		form.AddField("app_id", mode.APP_ID);
		form.AddField("type", mode.Type.ToString());
		form.AddField("condition", mode.Condition.ToString());
		form.AddField("point", SaveData.SystemSaveData.CurrentRankingPoint);
		StartCoroutine(SendCoroutine(new WWW(Property.ApiUrl + "ranking/send", form)));
	}

	/// <summary>
	/// 上位RankingReadNum件を取得する (失敗時はnullを渡す)
	/// </summary>
	public void Load(Action<int[]> onLoaded)
	{
		GameControllerBase.RankingModeInfo mode = App.GameControl.RankingMode;
		string url = Property.ApiUrl + "ranking/list?app_id=" + mode.APP_ID + "&order=" + mode.Order + "&num=" + mode.RankingReadNum;
		StartCoroutine(LoadCoroutine(new WWW(url), onLoaded));
	}

	private IEnumerator SendCoroutine(WWW www)
	{
		yield return www;
		m_IsSendSuccess = (www.error == null && www.text == "OK");
	}

	private IEnumerator LoadCoroutine(WWW www, Action<int[]> onLoaded)
	{
		yield return www;
		int[] points = null;
		if (www.error == null)
		{
			string[] lines = www.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			points = Array.ConvertAll(lines, int.Parse);
		}
		onLoaded(points);
	}
}
