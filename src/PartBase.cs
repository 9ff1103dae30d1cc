/*
 * Drives one jigsaw part through a per-frame state machine: it waits, flies in or starts
 * revolving, then combines with its goal (successfully or not) or explodes outward. Update
 * dispatches on m_State, and each state either runs a Delta method that lerps the transform by a
 * 0-to-1 progress value or moves on to the next state. Outside code calls Init first, then Clear
 * or a Req method to start a phase, and polls the Check and Is methods to read the outcome. While
 * revolving, the part polls GameController for a timing result and shows a line effect.
 */
using UnityEngine;


public class PartBase : MonoBehaviour
{
	/// <summary>
	/// Usual paths: WAITING, APPEARANCE, APPEARANCE_WAIT, REVOLVING, then a combine pair or
	/// EXPLODED and SCATTERING; SUCCESSFULLY_COMBINED ends in ROTATING.
	/// </summary>
	public enum PartState
	{
		WAITING = 0,
		APPEARANCE,
		APPEARANCE_WAIT,
		REVOLVING,
		SUCCESSFULLY_COMBINING,
		SUCCESSFULLY_COMBINED,
		UNSUCCESSFULLY_COMBINING,
		UNSUCCESSFULLY_COMBINED,
		COMBINED,
		EXPLODED,
		SCATTERING,
		ROTATING,

		NUM,
	}

	private PartState		m_State;//行動状態
	private PartsTiming	m_TimingEffect;

	/// <summary>
	/// Shared by both combine paths; it is reset to 0 only in Init.
	/// </summary>
	private float 				combineProgress; //ジグソー合体モーション用
	private float m_AppearanceProgress;

	/// <summary>
	/// Durations in seconds: progress grows by 1/duration per second.
	/// </summary>
	private float 				m_AppearanceSec; //出現速度
	private float				combineSec; //ジグソー合体速度用
	private float				explodeSec; //爆散速度用

	/// <summary>
	/// Start of the combine lerp, captured by ReqCombined.
	/// </summary>
	private Vector3				tappedPosition; //タッチされた座標
	private Vector3				combinedPosition; //合体した座標
	private Vector3				combinedFailedPosition; //失敗した座標
	/// <summary>
	/// Local-space end (m_FirstPosition) and start (m_OutPosition) of the fly-in.
	/// </summary>
	private Vector3 m_FirstPosition = Vector3.zero;
	private Vector3 m_OutPosition = Vector3.zero;
	private Quaternion	tappedRotation; //タッチされたときの回転値

	/// <summary>
	/// Units per second added to the distance from the world origin while scattering.
	/// </summary>
	private float explodeSpeed; //加算で進む速度

	/// <summary>
	/// When true, a failed combine lands exactly on the goal with no random offset.
	/// </summary>
	private bool m_CoreFlag;
	
	//フリック時の判定取得
	private float Radius {
		get {
			// Distance of the world position from the world origin in the XY plane; z is ignored.
			return Mathf.Sqrt(transform.position.x * transform.position.x + transform.position.y * transform.position.y);
		}
	}
	
	//フリック時の判定取得
	private float Radian {
		get {
			// Angle in radians from +x, in (-π, π]; together with Radius it gives the polar form
			// used by DeltaExplode.
			return Mathf.Atan2(transform.position.y, transform.position.x);
		}
	}

	private void Update ()
	{
		//状態進行
		switch(m_State)
		{
		// Nothing moves until Clear or a Req method changes state.
		case PartState.WAITING: //REVOLVINGまで止めるためのステート
			break;
		case PartState.REVOLVING:
			DeltaRevolve();
			break;
		case PartState.APPEARANCE:
			DeltaAppearance();
			if(m_AppearanceProgress >= 1f) {
				m_State = PartState.APPEARANCE_WAIT;
			}
			break;
		case PartState.APPEARANCE_WAIT:
			// Lasts a single Update, because ReqRevolving switches straight to REVOLVING.
			ReqRevolving();
			break;
		case PartState.SUCCESSFULLY_COMBINING:
			DeltaCombine();
			if(combineProgress >= 1f)
			{
				m_State = PartState.SUCCESSFULLY_COMBINED;
			}
			break;
		case PartState.SUCCESSFULLY_COMBINED:
			// Lasts one frame: it snaps the rotation to identity and parks in ROTATING, which
			// Update leaves alone.
			transform.rotation = Quaternion.identity;
			m_State = PartState.ROTATING;
			break;
		case PartState.UNSUCCESSFULLY_COMBINING:
			DeltaFailedCombine();
			if(combineProgress >= 1f)
			{
				m_State = PartState.UNSUCCESSFULLY_COMBINED;
			}
			break;
		// Final state for a miss; CheckUnSuccessFully reports it.
		case PartState.UNSUCCESSFULLY_COMBINED:
			break;
		case PartState.ROTATING:
			break;
		case PartState.EXPLODED:
			// EXPLODED lasts one frame; SCATTERING then runs every frame with no end state.
			m_State = PartState.SCATTERING;
			break;
		case PartState.SCATTERING:
			DeltaExplode();
			break;
		}
	}

	/// <summary>
	/// パーツの初期化
	/// ゲームシーンスタート時に呼び出す
	/// </summary>
	/// <param name="goalPos">ゴールポジション</param>
	public void Init(Vector3 goalPos, bool coreFlag) {
		combineProgress = 0f;
		m_AppearanceProgress = 0f;

		// 0.1 s to combine and 0.5 s to fly in.
		combineSec = 0.1f;
		m_AppearanceSec = 0.5f;
		explodeSpeed = 2000.0f;

		// Both goals match until a failed combine adds a random offset.
		combinedPosition = goalPos;
		combinedFailedPosition = goalPos;

		m_CoreFlag = coreFlag;

		//行動ステートをWAITINGに
		m_State = PartState.WAITING;
		
		// The effect is instantiated once per part; a later Init reuses it and only hides it.
		if(m_TimingEffect == null) {
			GameObject tempObject = Instantiate(GameController.instance.GattaiTimingEffect) as GameObject;
			if(tempObject != null) {
				m_TimingEffect = tempObject.GetComponent<PartsTiming>();
			}
			m_TimingEffect.SetVisible(false);
		} else {
			m_TimingEffect.SetVisible(false);
		}
		SetAnimActive(false);
	}

	public void SetFirstPosition(Vector3 pos)
	{
		m_FirstPosition = pos;
	}


	public void SetOutPosition(Vector3 pos)
	{
		m_OutPosition = pos;
	}

	public void Clear(bool appearanceFlag)
	{
		if(appearanceFlag == false) {
			ReqRevolving();
		} else {
			ReqAppearance();
		}
	}

	public Vector3 GetCombinedPosition() {
		return combinedPosition;
	}


	/// 廻るときの更新
	void DeltaRevolve() {
		int num = 0;
		// The ref value is not used here; the result is polled every frame.
		GameController.RESULT result = GameController.instance.GetResult(ref num);

		//なれる評価がでっていたら
		if(result != GameController.RESULT.NONE) 
		{
			m_TimingEffect.SetSettings(result);
			m_TimingEffect.SetVisible(true);
			// Draws the line from the part to the world origin.
			SetTimingEffect(true,transform.position,Vector3.zero);
		} 
		else 
		{
			m_TimingEffect.SetVisible(false);
		}
	}
	
	///合体する際の更新情報///
	void DeltaCombine() {
		//成功成功。
		if (combineProgress + (1 / combineSec) * Time.deltaTime > 1) {
			combineProgress = 1.0f;
		} else {
			combineProgress += (1 / combineSec) * Time.deltaTime;
		}
		transform.position = Vector3.Lerp(tappedPosition,combinedPosition,combineProgress);
		transform.rotation = Quaternion.Lerp(tappedRotation,Quaternion.identity,combineProgress);
	}

	///失敗した際の更新//
	void DeltaFailedCombine() {
		//失敗失敗
		if (combineProgress + (1 / combineSec) * Time.deltaTime > 1) {
			combineProgress = 1.0f;
		} else {
			combineProgress += (1 / combineSec) * Time.deltaTime;
		}
		transform.position = Vector3.Lerp(tappedPosition,combinedFailedPosition,combineProgress);
	}
	
	/// <summary>
	/// ジグソー爆散の進行
	/// </summary>
	void DeltaExplode() {
		// Keeps the angle and grows the radius, e.g. (300,400) has radius 500; 2000 × 1/60 adds
		// 33.3, giving (320, 426.7).
		transform.position 
			= new Vector3(
							(Radius + explodeSpeed * Time.deltaTime) * Mathf.Cos(Radian) , 
							(Radius + explodeSpeed * Time.deltaTime) * Mathf.Sin(Radian) , 
							transform.position.z
				);
	}

	void DeltaAppearance() {
		// Progress is clamped to 1 so the state change to APPEARANCE_WAIT fires exactly once; with
		// m_AppearanceSec 0.5 and a 1/60 s frame, each frame adds about 0.033, so the fly-in takes
		// about 30 frames.
		if (m_AppearanceProgress + (1 / m_AppearanceSec) * Time.deltaTime > 1) {
			m_AppearanceProgress = 1.0f;
		} else {
			m_AppearanceProgress += (1 / m_AppearanceSec) * Time.deltaTime;
		}
		transform.localPosition = Vector3.Lerp(m_OutPosition,m_FirstPosition,m_AppearanceProgress);
		transform.rotation = Quaternion.Lerp(tappedRotation,Quaternion.identity,m_AppearanceProgress);
	}

	/// <summary>
	/// 物体が合体成功/失敗時に投げられます。
	/// </summary>
	public void ReqCombined(bool successfullyGattai)
	{
		// Freezes the current pose as the lerp start.
		tappedPosition = transform.localPosition;
		tappedRotation = transform.rotation;

		m_TimingEffect.SetVisible(false);

		// Stops the revolve animation so it does not fight the lerp.
		if(animation != null) {
			SetAnimActive(false);
		}

		//合体状態だったら
		if(successfullyGattai == true)
		{
			m_State = PartState.SUCCESSFULLY_COMBINING;
		}
		else
		{
			Vector3 tempGoal = combinedPosition;
			if(m_CoreFlag == false) {
				// Offsets each axis by up to ±32, e.g. goal (100,50) may become (118,21).
				tempGoal.x += Random.Range(-32f,32f);
				tempGoal.y += Random.Range(-32f,32f);
			}
			combinedFailedPosition = tempGoal;

			m_State = PartState.UNSUCCESSFULLY_COMBINING;
		}
	}

	//爆散パーツにする
	public void ReqExplode()
	{
		// Works from any state.
		m_State = PartState.EXPLODED;
	}


	public void SetTimingEffect(bool act,Vector3 start,Vector3 end) {
		if(m_TimingEffect != null) {
			// Index 0 is the line start and index 1 is its end; nothing happens before Init has
			// created the effect.
			m_TimingEffect.SetPosition(0,start);
			m_TimingEffect.SetPosition(1,end);
		}
	}

	//失敗しているか？
	public bool CheckUnSuccessFully() {
		if(m_State == PartState.UNSUCCESSFULLY_COMBINED) {
			return true;
		}
		return false;
	}

	public bool CheckAppearanceWait() {
		if(m_State == PartState.APPEARANCE_WAIT) {
			return true;
		}
		return false;
	}

	public void ReqAppearance()
	{
		m_AppearanceProgress = 0.0f;
		// Jumps to the off-screen start; the current rotation then eases to identity over the
		// fly-in.
		transform.localPosition = m_OutPosition;
		tappedRotation = transform.rotation;
		m_State = PartState.APPEARANCE;
	}

	//回る要求
	public void ReqRevolving()
	{
		if(animation != null) {
			SetAnimActive(true);
		}
		m_State = PartState.REVOLVING;
	}
	
	public void SetAnimActive(bool act)
	{
		// Returns silently without an Animation component or without a clip named after the
		// GameObject.
		if(!animation ) { return; }
		if(!animation.GetClip(transform.gameObject.name)) { return; }

		if(act)
		{
			animation.enabled = true;
			// Restarts the clip from its beginning at normal speed.
			animation.Play();
			animation[transform.gameObject.name].speed = 1f;
			animation[transform.gameObject.name].time = 0f;
			animation[transform.gameObject.name].normalizedTime = 0.0f;
		}
		else
		{
			// Zero speed plus a disabled component freezes the pose.
			animation[transform.gameObject.name].speed = 0f;
			animation.enabled = false;
		}
	}

	public float GetAnimTime()
	{
		// Returns 0 under the same conditions that make SetAnimActive do nothing.
		if(!animation ) { return 0.0f; }
		if(!animation.GetClip(transform.gameObject.name)) { return 0.0f; }
		
		return animation[transform.gameObject.name].time;
	}

	public bool IsRevolving() {
		if(m_State == PartState.REVOLVING) {
			return true;
		}
		return false;
	}
}
