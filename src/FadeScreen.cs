using System;
using UnityEngine;

/// <summary>
/// 全画面フェード: 黒へフェードしてコールバック、透明へ戻してコールバック (タイムスケール無視)
/// </summary>
public class FadeScreen : MonoBehaviour
{
	public float FadeTime = 0.3f;

	private exSprite m_Sprite;

	void Awake()
	{
		m_Sprite = GetComponent<exSprite>();
		SetAlpha(0f);
	}

	/// <summary>
	/// フェードアウト→onBlack→フェードイン→onClear
	/// </summary>
	public void Play(Action onBlack, Action onClear)
	{
		iTween.Init(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", FadeTime, "ignoretimescale", true,
			"onupdate", (Action<float>)SetAlpha,
			"oncomplete", (Action)(() =>
			{
				if (onBlack != null) onBlack();
				iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", FadeTime, "ignoretimescale", true,
					"onupdate", (Action<float>)SetAlpha,
					"oncomplete", (Action)(() => { if (onClear != null) onClear(); })));
			})));
	}

	private void SetAlpha(float alpha)
	{
		m_Sprite.color = new Color(0f, 0f, 0f, alpha);
		m_Sprite.Commit();
	}
}
