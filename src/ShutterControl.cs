/*
 * Plays open, close and lock animations on a four-panel shutter. ShutterOpen and ShutterClose show
 * the panels, play a sound, restart the clip and store a callback. Update then watches the clip's
 * normalized time, returns to READY and fires the callback once. Callers can poll
 * IsShutterComplete instead.
 */
using UnityEngine;
using System;

public class ShutterControl : MonoBehaviour{
	public enum STATE{
		READY,			// 待機
		OPEN,
		CLOSE,
		
		NUM
	}

	private STATE 		m_State;
	
	private GameObject	m_ShutterUp;	// 上のシャッター
	private GameObject	m_ShutterDown;	// 下のシャッター
	private GameObject	m_ShutterLeft;	// 左のシャッター
	private GameObject	m_ShutterRight;	// 右のシャッター

	private Action		m_OnClosedEvent;
	private Action		m_OnOpenedEvent;

	void Awake()
	{
		// Every panel starts hidden until an Open, Close or Lock call shows it.
		m_ShutterUp = transform.FindChild("Up").gameObject;
		m_ShutterDown = transform.FindChild("Down").gameObject;
		m_ShutterLeft = transform.FindChild("Left").gameObject;
		m_ShutterRight = transform.FindChild("Right").gameObject;

		m_ShutterUp.SetActive(false);
		m_ShutterDown.SetActive(false);
		m_ShutterLeft.SetActive(false);
		m_ShutterRight.SetActive(false);
	}

	void Update()
	{
		// The callback is cleared before firing so it never runs twice and may start another Open
		// or Close; a new Open or Close replaces any callback that has not fired yet.
		if(m_State == STATE.OPEN && animation["ShutterOpenAnim"].normalizedTime >= 1.0f) {
			m_State = STATE.READY;
 			if(m_OnOpenedEvent!=null){
 				Action onOpened = m_OnOpenedEvent;
 				m_OnOpenedEvent=null;
 				onOpened();
 			}
		}

		if(m_State == STATE.CLOSE && animation["ShutterCloseAnim"].normalizedTime >= 1.0f) {
			m_State = STATE.READY;
 			if(m_OnClosedEvent!=null){
 				Action onClosed = m_OnClosedEvent;
 				m_OnClosedEvent=null;
 				onClosed();
 			}
		}
	}
			
	public void ShutterClear() {
		// Only shows panels; nothing here hides them again.
		if(m_ShutterUp != null && m_ShutterUp.activeSelf == false) {
			m_ShutterUp.SetActive(true);
		}
		
		if(m_ShutterDown != null && m_ShutterDown.activeSelf == false) {
			m_ShutterDown.SetActive(true);
		}
		
		if(m_ShutterLeft != null && m_ShutterLeft.activeSelf == false) {
			m_ShutterLeft.SetActive(true);
		}
		
		if(m_ShutterRight != null && m_ShutterRight.activeSelf == false) {
			m_ShutterRight.SetActive(true);
		}
	}

	//シャッター開く
	public void ShutterOpen(Action action = null,float speed=1.0f) {
		if(animation != null)
		{
			// Without an Animation component the call does nothing and the callback is dropped.
			m_OnOpenedEvent = action;
			ShutterClear();
			App.Sound.PlaySE("SHUTTER");
			animation["ShutterOpenAnim"].normalizedTime = 0.0f;
			// For example, a speed of 2 finishes the clip in half its length.
			animation["ShutterOpenAnim"].speed = speed;
			animation.Play("ShutterOpenAnim");

			m_State = STATE.OPEN;
		}
	}
	
	//シャッター閉じる
	public void ShutterClose(Action action = null,float speed=1.0f) {
		if(animation != null)
		{
			m_OnClosedEvent = action;
			ShutterClear();
			App.Sound.PlaySE("SHUTTER");
			animation["ShutterCloseAnim"].normalizedTime = 0.0f;
			animation["ShutterCloseAnim"].speed = speed;
			animation.Play("ShutterCloseAnim");

			m_State = STATE.CLOSE;
		}
	}

	//ロックしている状態
	public void ShutterLock() {
		if(animation != null)
		{
			// Lock ends in READY at once and fires no callback; pending callbacks stay stored.
			ShutterClear();
			animation["ShutterLockAnim"].normalizedTime = 0.0f;
			animation.Play("ShutterLockAnim");

			m_State = STATE.READY;
		}
	}

	public bool IsShutterComplete() {
		if(m_State == STATE.READY)
		{
			return true;
		}
		return false;
	}
}
