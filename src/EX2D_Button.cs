using UnityEngine;

/// <summary>
/// ボタン: 押されたらCallBackClassのコントローラーへ通知する
/// </summary>
public class EX2D_Button : MonoBehaviour
{
	// 通知先 (EX2D_GUIControllerのGameObject)
	public GameObject CallBackClass;

	/// <summary>
	/// 押下の通知 (OnButtonPressed)
	/// </summary>
	public void InvokeCallBack()
	{
		CallBackClass.SendMessage("OnButtonPressed", this);
	}

	/// <summary>
	/// タッチ開始の通知 (OnButtonTouched)
	/// </summary>
	public void OnTouchBeganCallBack()
	{
		CallBackClass.SendMessage("OnButtonTouched", this);
	}
}
