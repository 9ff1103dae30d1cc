using UnityEngine;

/// <summary>
/// 共通の入力判定
/// </summary>
public static class Common
{
	private static float m_LastPressTime = float.MinValue;

	/// <summary>
	/// このフレームでタッチが始まったか、マウスの左ボタンが押されたか
	/// </summary>
	public static bool IsButtonDown()
	{
		return (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0);
	}

	/// <summary>
	/// IsButtonDownと同じだが、前に受け付けた押下から実時間でlimit秒以上たったときだけ
	/// </summary>
	public static bool IsButtonLimitPress(float limit)
	{
		if (!IsButtonDown() || Time.realtimeSinceStartup - m_LastPressTime < limit)
		{
			return false;
		}
		m_LastPressTime = Time.realtimeSinceStartup;
		return true;
	}
}
