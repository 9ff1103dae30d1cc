using System;
using UnityEngine;

/// <summary>
/// UI管理: メッセージ、各画面、フェード、SNS共有
/// </summary>
public class UIManager : MonoBehaviour
{
	public FadeScreen Fade;
	public MenuScreen Menu;
	public PauseMenu PauseMenu;
	public ResultScreen Result;
	public RankingScreen Ranking;

	private string[] m_GameMessages;
	private string[] m_CommonMessages;

	void Awake()
	{
		string path = "Message/" + Property.language + "/";
		m_GameMessages = LoadMessages(path + "Game_msg", typeof(Message.Game_msg));
		m_CommonMessages = LoadMessages(path + "Common_msg", typeof(Message.Common_msg));
	}

	// 1行に「KEY<TAB>テキスト」。テキスト中の\nは改行
	private static string[] LoadMessages(string path, Type keys)
	{
		string[] names = Enum.GetNames(keys);
		string[] messages = new string[names.Length];
		foreach (string line in Resources.Load<TextAsset>(path).text.Split('\n'))
		{
			string[] pair = line.TrimEnd('\r').Split('\t');
			int index = Array.IndexOf(names, pair[0]);
			if (pair.Length == 2 && index >= 0)
			{
				messages[index] = pair[1].Replace("\\n", "\n");
			}
		}
		return messages;
	}

	/// <summary>
	/// ゲーム用メッセージの取得
	/// </summary>
	public string GetGameMessage(Message.Game_msg key)
	{
		return m_GameMessages[(int)key];
	}

	/// <summary>
	/// 共通メッセージの取得
	/// </summary>
	public string GetCommonMessage(Message.Common_msg key)
	{
		return m_CommonMessages[(int)key];
	}

	/// <summary>
	/// リザルト画面の作成
	/// </summary>
	public void CreateResult(string score, string className, bool newRecord)
	{
		Result.Show(score, className, newRecord);
	}

	/// <summary>
	/// ButtonRetryならリトライ、ButtonTitleならタイトルへ (画面を閉じてフェード)。どちらでもなければfalse
	/// </summary>
	public bool LeaveGame(EX2D_GUIController screen, string buttonName)
	{
		GameController gc = App.GameControl;
		if (buttonName == "ButtonRetry")
		{
			screen.Close("None");
			gc.SendMessage("OnRequestRetryFadeStart");
			Fade.Play(() => gc.SendMessage("OnCompleteRetryFadeOut"), () => gc.SendMessage("OnCompleteRetryFadeIn"));
			return true;
		}
		if (buttonName == "ButtonTitle")
		{
			screen.Close("None");
			gc.SendMessage("OnRequestTitleFadeStart");
			Fade.Play(() =>
			{
				gc.SendMessage("OnCompleteTitleFadeOut");
				App.State.Change(ApplicationManager.STATE.MENU);
			}, null);
			return true;
		}
		return false;
	}

	/// <summary>
	/// SNS共有ボタン (ButtonTwitter, ButtonLine, ButtonGooglePlus, ButtonFacebook)。resultならリザルト用のメッセージ
	/// </summary>
	public void Share(string buttonName, bool result)
	{
		GameController gc = App.GameControl;
		string hook = "OnRequestCreate" + (result ? "Result" : string.Empty) + buttonName.Replace("Button", string.Empty);
		switch (buttonName)
		{
		case "ButtonTwitter":
			gc.SendMessage(hook + "Message");
			Application.OpenURL("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(gc.TwitterMessage));
			break;
		case "ButtonLine":
			gc.SendMessage(hook + "Message");
			Application.OpenURL("http://line.me/R/msg/text/?" + WWW.EscapeURL(gc.LineMessage));
			break;
		case "ButtonGooglePlus":
			gc.SendMessage(hook + "Message");
			Application.OpenURL("https://plus.google.com/share?text=" + WWW.EscapeURL(gc.GooglePlusMessage));
			break;
		case "ButtonFacebook":
			gc.SendMessage(hook + "Info");
			GameControllerBase.FacebookInfo fb = gc.Facebook;
			Application.OpenURL("https://www.facebook.com/dialog/feed?link=" + WWW.EscapeURL(fb.LinkURL ?? string.Empty)
				+ "&name=" + WWW.EscapeURL(fb.LinkName ?? string.Empty)
				+ "&description=" + WWW.EscapeURL(fb.Description ?? string.Empty)
				+ "&picture=" + WWW.EscapeURL(fb.PictureURL ?? string.Empty));
			break;
		}
	}
}
