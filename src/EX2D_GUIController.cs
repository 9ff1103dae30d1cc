/*
 * Base class for touch-driven 2D menus. Each frame Update runs the subclass's main update, and
 * while ControllerEnabled is set it turns touch or mouse input into began, moved and ended phases.
 * It then raycasts the GUI layer for an EX2D_Button and invokes that button's callback when a
 * press and release land on the same button owned by this object. Open and Close drive a state
 * machine: a named animation leaves the panel Opening or Closing until OnOpened or OnClosed is
 * called, while "None" finishes at once. A child button object created in Start stands in for the
 * device Back key.
 */
using System;

using UnityEngine;

public class EX2D_GUIController : MonoBehaviour {

	// カメラ
	public Camera GUICamera;

	// タッチ対象のレイヤー
	public LayerMask GUILayerMask;

	// 状態
	public enum State {
		Idle,
		Opening,
		Opened,
		Closing,
		Closed,
	}

	/// <summary>
	/// Panels start Closed; only Open, Close, OnOpened, OnClosed and the two Play*Animation hooks
	/// change this.
	/// </summary>
	private State currentState = State.Closed;

	public State GetState() {
		return currentState;
	}

	// メッセージを受け付けるかどうか
	public bool ControllerEnabled;

	// 端末のBackキーが利用可能かどうか
	public bool BackKeyEnabled;


	// 現在のFlag
	public bool CurrentFlag;


	// Backキー用のボタンオブジェクト
	private GameObject dummyBackKeyButton;


	/// <summary>
	/// Opening or Closing blocks button callbacks and the Back key.
	/// </summary>
	protected bool IsMoving() {
		return currentState == State.Opening || currentState == State.Closing;
	}

	// ペイロード
	protected UnityEngine.Object payloadObject;

	/// <summary>
	/// A pressed button's local scale is multiplied by this, 5% larger in x and y, and set to
	/// (1,1,1) on release.
	/// </summary>
	private static Vector3 mPressedScale = new Vector3(1.05f, 1.05f, 1f);

	void Awake() {
		Initialize();
	}

	// Use this for initialization
	void Start() {

		// ダミー用のButtonを作成
		dummyBackKeyButton = new GameObject("ButtonBack");
		
		// コントローラーをセット
		EX2D_Button buttonScript = dummyBackKeyButton.AddComponent<EX2D_Button>();
		// Making this object the owner matches the ownership test CheckTouch applies to buttons;
		// OnEscape passes this dummy straight to OnButtonPressed.
		buttonScript.CallBackClass = this.gameObject;

		// 親の設定
		dummyBackKeyButton.transform.parent = this.gameObject.transform;
	}

	// Update is called once per frame
	void Update() {
		// The main update runs even while input is disabled, so subclasses can animate during
		// opening and closing.
		OnUpdateMain();

		if (!ControllerEnabled) {
			return;
		}

		// Touch handling, including the Escape check inside it, runs only while the controller is
		// enabled.
		CheckTouch();


		OnUpdateSub();
	}

	// 現在のタッチ
	public Vector3 aInputPosition;
	protected Vector3 mBeginInputPosition;
	protected Vector3 mPrevInputPosition;
	protected string mBeginInputButton;

	protected EX2D_Button mPressedButton;

	// タッチ処理
	protected void CheckTouch() {
		
		// Stationary is the default, so a frame with no change reaches none of the branches below.
		TouchPhase mTouchState = TouchPhase.Stationary;

		// A real touch takes priority; the mouse path is used only when no finger is down.
		if (Input.touchCount > 0) {
			aInputPosition = Input.GetTouch(0).position;
			mTouchState = Input.GetTouch(0).phase;
		} else {
			if (Input.GetMouseButtonDown(0)) {
				mTouchState = TouchPhase.Began;
				// Recording the position on press keeps the check below from reporting the press
				// frame as Moved.
				mPrevInputPosition = Input.mousePosition;
			}

			// On the mouse path, any pointer movement since the last recorded position counts as
			// Moved, whether or not the button is held; a release in the same frame overrides it
			// with Ended.
			if (mPrevInputPosition != Input.mousePosition) {
				mTouchState = TouchPhase.Moved;
			}

			if (Input.GetMouseButtonUp(0)) {
				mTouchState = TouchPhase.Ended;
			}

			aInputPosition = Input.mousePosition;
		}

		if( mTouchState == TouchPhase.Began ) {

			// 開始座標
			mBeginInputPosition = aInputPosition;
			// Cleared on each press, so a release can only fire the button this press started on.
			mBeginInputButton   = string.Empty;

			// タッチ判定を行う
			Ray myRay = GUICamera.ScreenPointToRay(aInputPosition);
			RaycastHit myHit;
			// Rays reach 1000 units and hit only colliders on GUILayerMask.
			if (Physics.Raycast(myRay, out myHit, 1000.0f, GUILayerMask.value)) { 

				// ゲームオブジェクトからEX2D_Buttonを取得
				EX2D_Button tmpButton = myHit.collider.gameObject.GetComponent<EX2D_Button>();
				
				// ボタンの押下を判定
				if( tmpButton != null ) {

					mBeginInputButton = tmpButton.name;  
					mPressedButton    = tmpButton;

					// サイズ変更
					Vector3 tmpScale = mPressedButton.gameObject.transform.localScale;
					mPressedButton.gameObject.transform.localScale = new Vector3(tmpScale.x * mPressedScale.x,
					                                                             tmpScale.y * mPressedScale.y,
					                                                             tmpScale.z * mPressedScale.z);

					// Only buttons whose callback owner has this object's name get the began
					// callback; other buttons are still scaled and tracked.
					if( mPressedButton.CallBackClass != null 
					   && mPressedButton.CallBackClass.name == this.gameObject.name ) {
						mPressedButton.OnTouchBeganCallBack();
					}
				}
			}

			// タッチ開始イベント
			OnTouchBegan();

		} else if( mTouchState == TouchPhase.Moved ) {

			mPrevInputPosition = aInputPosition;

			// タッチ移動イベント
			OnTouchMoved();

		} else if( mTouchState == TouchPhase.Ended || mTouchState == TouchPhase.Canceled ) {

			// タッチ終了イベント
			bool isEventPass = OnTouchEnded();

			// A subclass can return false from OnTouchEnded to swallow the release, though the
			// pressed scale is still reset below. A cancelled touch presses nothing.
			if( isEventPass && mTouchState == TouchPhase.Ended ) {
				Ray myRay = GUICamera.ScreenPointToRay(aInputPosition);
				RaycastHit myHit;
				if (Physics.Raycast(myRay, out myHit, 1000.0f, GUILayerMask.value)) { 
					EX2D_Button tmpButton  = myHit.collider.gameObject.GetComponent<EX2D_Button>();
					// The button must match the pressed one by name, the panel must be settled,
					// and the button component must be enabled. For example, pressing "A" and
					// sliding onto "B" before release triggers nothing.
					if( tmpButton != null 
					   && tmpButton.name == mBeginInputButton
					   && tmpButton.CallBackClass != null
					   && !IsMoving()                      // 動いている場合は呼ばない
					   && tmpButton.enabled                // 呼び出し側で無効にしている場合も呼ばない
					   && tmpButton.CallBackClass.name == this.gameObject.name ) { // オーナーが違う場合

						tmpButton.InvokeCallBack();
					}
				}
			}

			// Resets any press, including one that began over a button and ended elsewhere or was
			// cancelled.
			if( mPressedButton ) {
				// Scale is reset to unit size, not to whatever it was before the press.
				mPressedButton.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			}

			// 押している場所をなくす
			mPressedButton = null;
		}
		
		// Escape also reports the Android Back key in Unity; it is checked in every enabled frame,
		// whatever the touch phase.
		if( Input.GetKeyUp(KeyCode.Escape) ) {
			OnEscape();		// Escapeが押された場合の通知
		}
		
	}

	private void CheckTransition() {
	
		switch (currentState) {
		case State.Opening:
			break;
		case State.Closing:
			break;
		default:
			break;
		}
		
	}



	////////////////////////////
	// 外部呼び出し用コール
	///////////////////////////

	// 開く
	public virtual void Open(string animationName) {
		// The object is activated first, so AssignLocalizedStrings and any animation run on a live
		// object.
		this.gameObject.SetActive(true);

		// テキストはここで取得
		AssignLocalizedStrings();

		// "None" skips animation. Any other name hands off to PlayOpenAnimation, and input is not
		// enabled until OnOpened runs.
		if (animationName.Equals("None")) {
			currentState = State.Opened;
			ControllerEnabled = true;
			
			OnOpened();
		} else {
			// 生成中
			PlayOpenAnimation(animationName);
		}
	}

	public virtual void Open(string animationName, UnityEngine.Object payload) {

		// The payload is stored before opening so it exists while the panel is open; Close
		// destroys it.
		payloadObject = payload;

		this.Open(animationName);
	}

	// 閉じる
	public virtual void Close(string animationName) {
	
		// The payload is destroyed on every close, animated or not.
		if( payloadObject != null ) {
			UnityEngine.Object.Destroy(payloadObject);
			payloadObject = null;
		}
		
		if (animationName.Equals("None")) {
			currentState = State.Closed;
			ControllerEnabled = false;
			
			OnClosed();
			
			gameObject.SetActive(false);
		} else {
			// Input is disabled immediately, before the close animation starts, so no button fires
			// while closing.
			ControllerEnabled = false;
			PlayCloseAnimation(animationName);
		}
	}
	
	protected virtual void AssignLocalizedStrings() {
	}
	
	/// <summary>
	/// Base hooks only set the state. An override that plays an animation has to call OnOpened or
	/// OnClosed when the animation ends, or the panel stays Opening or Closing.
	/// </summary>
	protected virtual void PlayOpenAnimation(string animationName) {
		currentState = State.Opening;
	}
	
	protected virtual void PlayCloseAnimation(string animationName) {
		currentState = State.Closing;
	}

	// 開いた時の通知
	public virtual void OnOpened() {
		currentState = State.Opened;
		ControllerEnabled = true;
	}

	// 閉じた時の通知
	public virtual void OnClosed() {
		currentState = State.Closed;
		ControllerEnabled = false;
		
		// Deactivation stops Update on this component until Open activates it again.
		gameObject.SetActive(false);
	}

	//ボタンを押した時のメッセージ
	public virtual void OnButtonPressed(EX2D_Button iButton) {
		// 純粋仮想関数
	}
	
	// メインのアップデート
	// 各パターンにより更新
	protected virtual void OnUpdateMain() {
		// 各テンプレートにより実装
	}

	// 外部コントロール時のアップデート
	// ボタンの更新など
	protected virtual void OnUpdateSub() {
		// 各テンプレートにより実行
	}

	// タッチの開始
	protected virtual bool OnTouchBegan() {
		return true;
	}

	// タッチの移動
	protected virtual bool OnTouchMoved() {
		return true;
	}

	// タッチの終了
	protected virtual bool OnTouchEnded() {
		return true;
	}

	// ボタンを押した時のコールバック
	public virtual void OnButtonTouched(EX2D_Button iButton) {
		// 各テンプレートにより実行
	}

	public virtual void Initialize() {	
	}

	/// <summary>
	/// Acts only while input and the Back key are enabled and the panel is fully Opened. It passes
	/// the dummy button named "ButtonBack", so handlers can treat Back like a press, and it needs
	/// Start to have created that dummy.
	/// </summary>
	public virtual void OnEscape() {
		if (ControllerEnabled && BackKeyEnabled) {
			if( !IsMoving() 
			   && currentState == State.Opened ) {
				OnButtonPressed( dummyBackKeyButton.GetComponent<EX2D_Button>() );
			}
		}
	}

	//////////////////////////////
	// 必要に応じて実装
	//////////////////////////////

	// カメラの取得
	public Camera GetCamera() {
		return GUICamera;
	}

	// タッチしているオブジェクト
	public EX2D_Button GetTouchObject() {
		return mPressedButton;
	}
}
