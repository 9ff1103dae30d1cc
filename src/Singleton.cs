using UnityEngine;

/// <summary>
/// シングルトンのMonoBehaviour。無ければTの名前のGameObjectを作って持たせる
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	private static T m_Instance;

	/// <summary>
	/// インスタンスの取得
	/// </summary>
	public static T GetInstance()
	{
		if (m_Instance == null)
		{
			new GameObject(typeof(T).Name).AddComponent<T>();
		}
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = (T)this;
		Init();
	}

	/// <summary>
	/// 初期化 (Awakeから呼ばれる)
	/// </summary>
	protected virtual void Init()
	{
	}
}
