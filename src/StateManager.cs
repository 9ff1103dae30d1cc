using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ステート管理。各ステートはオーナーのGameObjectに無効状態で追加され、現在のものだけが有効になる
/// </summary>
public class StateManager<TState, TOwner> where TOwner : MonoBehaviour
{
	private Dictionary<TState, State<TOwner>> m_States = new Dictionary<TState, State<TOwner>>();
	private State<TOwner> m_Current;
	private TState m_CurrentStateNo;

	/// <summary>
	/// ステートの登録
	/// </summary>
	public void AddState(TState stateNo, Type type, TOwner owner)
	{
		State<TOwner> state = (State<TOwner>)owner.gameObject.AddComponent(type);
		state.Owner = owner;
		state.enabled = false;
		m_States[stateNo] = state;
	}

	/// <summary>
	/// ステートの変更。OnEnterの中でさらにChangeしてもよい
	/// </summary>
	public void Change(TState stateNo)
	{
		if (m_Current != null)
		{
			m_Current.OnExit();
			m_Current.enabled = false;
		}
		m_CurrentStateNo = stateNo;
		m_Current = m_States[stateNo];
		m_Current.enabled = true;
		m_Current.OnEnter();
	}

	/// <summary>
	/// 現在のステート番号
	/// </summary>
	public TState CurrentStateNo { get { return m_CurrentStateNo; } }
}
