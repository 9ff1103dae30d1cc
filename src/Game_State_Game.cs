/*
 * Runs the playable part of a run as a sub-state machine that advances once per frame. It shows
 * the stage intro window, opens the shutter, optionally plays a tutorial, then lets the player
 * time a press while a part flies, and branches to success or failure handling. After that it
 * moves to the next wave or stage, or switches the owner to the RESULT state on a clear or a
 * failure. OnEnter resets everything only on a fresh start. Update drives m_State, and LateUpdate
 * positions the camera for a few sub-states. The looping ELECT sound handle m_hElectSound is
 * shared by the tutorial, flying, push and exit code, and zero means no sound is held.
 */
using UnityEngine;

public class Game_State_Game : State<GameController> {
	public enum GameState {
        STAGE_START = 0,
        START_WAIT,                 // スタート直後の待機
        START_INFO,                 // スタート情報
		APPEARANCE,					// 登場
		APPEARANCE_WAIT,			// 待機
		WAITING,					// 待ち状態
		TUTORIAL_00,				// チュートリアル
		TUTORIAL_01,				// チュートリアル
		TUTORIAL_02,				// チュートリアル
		TUTORIAL_03,				// チュートリアル
		FLYING,						// 飛行状態
		COMBINING,					// 合体状態
		GATTAI_SUCCESS,				// 合体成功
		GATTAI_SUCCESS_INTERVAL,	// 合体成功後（失敗）の待機
		GATTAI_FAILED,				// 合体失敗
		EXPLODE,					// 爆発
		EXPLODED,					// 爆発済み
		WAVE_RESULT,				// 波処理終了
        GATTAI_COMPLETED,           // 合体終了
        SHUTTER_CLOSING,            // シャッター閉じ中
        STAGE_RESULT,               // ステージ処理終了
        STAGE_INFO_0,               // ステージ情報表示中
        STAGE_INFO_1,               // ステージ情報表示終了
		NUM
	}

	/// <summary>
	/// The current sub-state. It survives a pause because OnEnter resets it only when PrevState is
	/// NUM.
	/// </summary>
	private GameState m_State;
    private int m_StageNo;
    private int m_WaveNo;
	private float m_PerfectMargin;
	private float m_GreatMargin;
	private float m_GoodMargin;
	/// <summary>
	/// Success-shake timer. It counts up to 1 second in GATTAI_SUCCESS_INTERVAL and is then reset
	/// to 0.
	/// </summary>
	private float m_IntervalBeforeWaveResult;
    /// <summary>
    /// Shared by EXPLODE, EXPLODED, GATTAI_COMPLETED and SHUTTER_CLOSING. Only the last two reset
    /// it when they finish.
    /// </summary>
    private float m_IntervalBeforeStageResult;
	/// <summary>
	/// Shared by START_INFO, STAGE_INFO_0 and the first two tutorial steps. Each of them resets it
	/// to 0 when it moves on.
	/// </summary>
	private float m_Time;
	private int m_hElectSound;

	public void Awake() {
		// Loads the save data up front, so tutorialFlag is ready when WAITING reads it.
		CustomSaveData.Load();
	}

	// 入る時
	public override void OnEnter() {
		// A PrevState of NUM marks a fresh start. In that case all per-run fields and the owner's
		// per-run data are reset.
		if (GameController.PrevState == GameController.STATE.NUM) {
            m_State = GameState.STAGE_START;

            m_StageNo = 0;
			m_WaveNo = 0;
			m_PerfectMargin = 0.0f;
			m_GreatMargin = 0.0f;
			m_GoodMargin = 0.0f;
			m_IntervalBeforeWaveResult = 0.0f;
            m_IntervalBeforeStageResult = 0.0f;
			m_Time = 0.0f;
			m_hElectSound = 0;

            Owner.NowStageData = null;
			Owner.GameTime = 0.0f;

            App.Sound.PlayBGM("GAME_00", 1.0f, SoundManager.SOUND_KIND.BGM_00);

            // ScoreList gets one zero per entry in StageDataList, so ApplyPush can index it by
            // m_StageNo.
            Owner.ScoreList.Clear();
            for (int i = 0; i < Owner.StageDataList.Length; i += 1) {
                Owner.ScoreList.Add(0);
            }

            Owner.GameUIController.SetGameUIScore(0);
		}
		else {
			// ポーズに伴う停止はここで解除
			if (m_hElectSound != 0) {
				App.Sound.PauseSE(m_hElectSound, false);
			}
			// Setting PrevState back to NUM means the next entry is treated as a fresh start
			// unless PrevState is set again before then.
			GameController.PrevState = GameController.STATE.NUM;
		}
	}

	// 出る時
	public override void OnExit() {
		// While paused, the ELECT loop is only paused so OnEnter can resume it. Any other exit
		// stops it.
		if (GameController.Pause) {
			if (m_hElectSound != 0) {
				App.Sound.PauseSE(m_hElectSound, true);
			}
		}
		else {
            App.Sound.StopSE(m_hElectSound);
		}
	}

	/// <summary>
	/// Loads the stage data for the current stage and wave and restarts GameTime. ApplyTime reads
	/// NowStageData, so this must run before WAITING or FLYING.
	/// </summary>
	private void ApplyWaveData() {
        Owner.NowStageData = Owner.GetStageData(m_StageNo, m_WaveNo);
		Owner.GameTime = 0;
		m_PerfectMargin = Owner.NowStageData.PerfectMargin;
		m_GreatMargin = Owner.NowStageData.GreatMargin;
		m_GoodMargin = Owner.NowStageData.GoodMargin;
	}

	/// <summary>
	/// Example: a stage has 3 waves and m_WaveNo is 2. It becomes 3, which is at least 3, so the
	/// wave wraps to 0 and the stage advances. The stage wraps to 0 after the last one, and the new
	/// stage is set up before its parts are activated. The flag is passed to SetActiveParts, and
	/// STAGE_INFO_1 passes false.
	/// </summary>
	private void ReqNextWave(bool flag = true) {
		++m_WaveNo;
        if (m_WaveNo >= Owner.GetWaveLength(m_StageNo)) {
            m_WaveNo = 0;

			++m_StageNo;
			if (Owner.GetStageLength() <= m_StageNo) {
				m_StageNo = 0;
			}
            
            Owner.InitStage();
            Owner.StartStage(m_StageNo);
		}
		Owner.SetActiveParts(m_StageNo, m_WaveNo, flag);
		ApplyWaveData();
	}

	// 毎フレーム
	private void Update () {
        Owner.UpdateBackGround();

		switch (m_State) {
            case GameState.STAGE_START: {
                Owner.StartGame();
                Owner.BuiltDrawingWindow.Apply(m_StageNo);
                Owner.BuiltDrawingWindow.Open();
                m_State = GameState.START_INFO;
                break;
            }
            case GameState.START_INFO: {
                // The timer runs only once the window reports complete, so the window stays up for
                // a full second after that before it closes.
                if (Owner.BuiltDrawingWindow.IsComplete()) {
                    m_Time += Time.deltaTime;
                }
                if (m_Time >= 1.0f) {
                    Owner.BuiltDrawingWindow.Close();
                    m_Time = 0.0f;
                    m_State = GameState.START_WAIT;
                }
                break;
            }
			// Reached after START_INFO. It sets up the stage, parts and wave data before the
			// shutter opens, so ApplyTime in WAITING has stage data to read.
			case GameState.START_WAIT: {
				Owner.StartStage(m_StageNo);
				Owner.SetActiveParts(m_StageNo, m_WaveNo, false);
				ApplyWaveData();
				Owner.ShutterObject.ShutterOpen(null);
				m_State = GameState.WAITING;

				break;
			}
			case GameState.WAITING: {
				ApplyTime();
				// シャッター動作が終わっていれば状態遷移
				if (Owner.ShutterObject.IsShutterComplete()) {
					// The tutorial runs only while the saved flag is unset. ExecTutorial03 sets
					// the flag, so later visits to WAITING go straight to FLYING.
					if (CustomSaveData.save_field.tutorialFlag) {
						m_State = GameState.FLYING;
					}
					else {
						Owner.MsgBoxPlay();
						Owner.SetNowPartActive(false);
						m_State = GameState.TUTORIAL_00;
					}
				}
				break;
			}
			case GameState.TUTORIAL_00: {
				ExecTutorial00();
				break;
			}
			case GameState.TUTORIAL_01: {
				ExecTutorial01();
				break;
			}
			case GameState.TUTORIAL_02: {
				ExecTutorial02();
				break;
			}
			case GameState.TUTORIAL_03: {
				ExecTutorial03();
				break;
			}
			case GameState.APPEARANCE: {
				ExecAppearance();
				break;
			}
			case GameState.APPEARANCE_WAIT: {
				ExecAppearanceWait();
				break;
			}
			case GameState.FLYING: {
				// 飛行中
				ExecFlying();
				break;
			}
			case GameState.COMBINING: {
				ExecCombining();
				break;
			}
			// This state lasts a single frame. The background effect plays only on the last wave
			// of the stage.
			case GameState.GATTAI_SUCCESS: {
				App.Sound.PlaySE("GATTAI");
                if (m_WaveNo >= Owner.GetWaveLength(m_StageNo) - 1) {
                    Owner.SuccessController.BackGroundPlay0();
                }
				Owner.SetPartGattaiEffectActive(true);
				m_State = GameState.GATTAI_SUCCESS_INTERVAL;
				break;
			}
			// Shakes the camera every frame for 1 second, then turns off the shake and effects and
			// moves on to WAVE_RESULT.
			case GameState.GATTAI_SUCCESS_INTERVAL: {
				m_IntervalBeforeWaveResult += Time.deltaTime;
				Owner.PlayCameraShake();
				if (m_IntervalBeforeWaveResult >= 1.0f) {
					m_IntervalBeforeWaveResult = 0.0f;
					App.Sound.PlaySE("SUCCESS");
					Owner.StopCameraShake();
					Owner.SetWaveDengekiActive(false);
					Owner.SetPartGattaiEffectActive(false);
					m_State = GameState.WAVE_RESULT;
				}
				break;
			}
			case GameState.GATTAI_FAILED: {
				// Waits for the part to report it did not succeed before playing the failure
				// sound.
				if (Owner.CheckPartUnSuccess()) {
					App.Sound.PlaySE("FAILED");
					Owner.SetWaveDengekiActive(false);
					m_State = GameState.EXPLODE;
				}
				break;
			}
			case GameState.EXPLODE: {
				// The timer is not reset between EXPLODE and EXPLODED. So the 2.8-second limit
				// counts from entering EXPLODE: the explosion fires at 0.7 seconds and the result
				// follows about 2.1 seconds later.
				m_IntervalBeforeStageResult += Time.deltaTime;
				if (m_IntervalBeforeStageResult >= 0.7f) {
					Owner.FailedController.Play();
					App.Sound.PlaySE("EXPLOSION");
					Owner.PartExplode();
					m_State = GameState.EXPLODED;
				}
				break;
			}
			case GameState.EXPLODED: {
				m_IntervalBeforeStageResult += Time.deltaTime;
				if (m_IntervalBeforeStageResult >= 2.8f) {
					GameController.GameOverFlag = true;
					Owner.ChangeState(GameController.STATE.RESULT);
				}
				break;
			}
			case GameState.WAVE_RESULT: {
                // On the last wave of the last stage the run ends as a clear. On the last wave of
                // any other stage, the stage transition starts. Otherwise the next wave loads and
                // play resumes in FLYING.
                if (m_WaveNo >= Owner.GetWaveLength(m_StageNo) - 1) {
                    // 最終ステージならリザルトへ移動
                    if (m_StageNo >= Owner.GetStageLength() - 1) {
                        GameController.GameOverFlag = false;
                        Owner.ChangeState(GameController.STATE.RESULT);
                    }
                    else {
                        GameController.instance.PlayConcentrated();
                        m_State = GameState.GATTAI_COMPLETED;
                    }
                }
				else {
					ReqNextWave();
					m_State = GameState.FLYING;
				}
				break;
			}
            case GameState.GATTAI_COMPLETED: {
                // Waits 0.8 seconds in GATTAI_COMPLETED, then 1 more second in SHUTTER_CLOSING,
                // before the shutter is asked to close.
                m_IntervalBeforeStageResult += Time.deltaTime;
                if (m_IntervalBeforeStageResult >= 0.8f) {
                    GameController.instance.StopConcentrated();
                    m_IntervalBeforeStageResult = 0.0f;
                    m_State = GameState.SHUTTER_CLOSING;
                }
                break;
            }
            case GameState.SHUTTER_CLOSING: {
                m_IntervalBeforeStageResult += Time.deltaTime;
                if (m_IntervalBeforeStageResult >= 1.0f) {
                    Owner.ShutterObject.ShutterClose(null);
                    m_IntervalBeforeStageResult = 0.0f;
                    m_State = GameState.STAGE_RESULT;
                }
                break;
            }
            case GameState.STAGE_RESULT: {
                if (Owner.ShutterObject.IsShutterComplete()) {
                    Owner.SuccessController.Clear();
                    // m_StageNo has not advanced yet, so the window is filled for m_StageNo + 1.
                    // ReqNextWave runs only in STAGE_INFO_1.
                    Owner.BuiltDrawingWindow.Apply(m_StageNo + 1);
                    Owner.BuiltDrawingWindow.Open();
                    m_State = GameState.STAGE_INFO_0;
                }
                break;
            }
            case GameState.STAGE_INFO_0: {
                if (Owner.BuiltDrawingWindow.IsComplete()) {
                    m_Time += Time.deltaTime;
                }
                if (m_Time >= 1.0f) {
                    Owner.BuiltDrawingWindow.Close();
                    m_Time = 0.0f;
                    m_State = GameState.STAGE_INFO_1;
                }
                break;
            }
            case GameState.STAGE_INFO_1: {
                Owner.ClearCamera();
                // m_WaveNo is still on the stage's last wave, so this call crosses into the next
                // stage. Control then returns to WAITING, which waits for the shutter again.
                ReqNextWave(false);
                Owner.ShutterObject.ShutterOpen(null);
                m_State = GameState.WAITING;
                break;
            }
		}
	}

	/// <summary>
	/// The camera follows in FLYING and in most success frames. It is pinned at zero during the
	/// last wave's success interval and during GATTAI_COMPLETED.
	/// </summary>
	private void LateUpdate() {
		switch (m_State) {
			case GameState.GATTAI_SUCCESS: {
				Owner.UpdateCamera();
				break;
			}
			case GameState.GATTAI_SUCCESS_INTERVAL: {
                if (m_WaveNo >= Owner.GetWaveLength(m_StageNo) - 1) {
                    Owner.ApplyCamera(Vector3.zero, false);
                }
                else {
                    Owner.UpdateCamera();
                }
				break;	
			}
			case GameState.FLYING: {
				Owner.UpdateCamera(true);
				break;
			}
            case GameState.GATTAI_COMPLETED: {
                Owner.ApplyCamera(Vector3.zero, false);
                break;
            }
		}
	}

	private void ExecTutorial00() {
		// The message also closes on its own after 10 seconds.
		m_Time += Time.deltaTime;
		// 次へのボタンが押されたらチュートリアル終わり
		if (m_Time >= 10.0f || Common.IsButtonDown()) {
			m_Time = 0;
			Owner.MsgBoxStop();
			m_State = GameState.TUTORIAL_01;
		}
	}

	private void ExecTutorial01() {
		m_Time += Time.deltaTime;
		// Waits 0.1 seconds before reactivating the current part.
		if (m_Time >= 0.1f) {
			m_Time = 0;
			Owner.SetNowPartActive(true);
			m_State = GameState.TUTORIAL_02;
		}
	}

	/// <summary>
	/// Keeps the part moving until the result reads PERFECT. Then it starts the ELECT loop once,
	/// stops the part, and waits in TUTORIAL_03 for the player's press.
	/// </summary>
	private void ExecTutorial02() {
		int score = 0;
		ApplyTime();
		GameController.RESULT result = Owner.GetResult(ref score);
		if (result == GameController.RESULT.PERFECT) {
			if (m_hElectSound == 0) {
				m_hElectSound = App.Sound.PlaySE("ELECT", 1.0f, 0.0f, true);
			}
			Owner.SetNowPartActive(false);
			m_State = GameState.TUTORIAL_03;
		}
	}

	private void ExecTutorial03() {
		int score = 0;
		GameController.RESULT result = Owner.GetResult(ref score);
		// A press marks the tutorial as done and stops the ELECT loop. ApplyPush then handles the
		// press exactly as it would during flying.
		if (Common.IsButtonLimitPress(0.8f)) {
			CustomSaveData.save_field.tutorialFlag = true;
			if (m_hElectSound != 0) {
					App.Sound.StopSE(m_hElectSound, 0);
				m_hElectSound = 0;
			}
			Owner.SetNowPartActive(true);
			ApplyPush(result, score);
		}
	}

	// 飛行中
	private void ExecFlying() {
		int score = 0;
		ApplyTime();
		GameController.RESULT result = Owner.GetResult(ref score);

		// GOOD以外の場合、電撃演出
		if (result != GameController.RESULT.GOOD) {
			// The handle check makes sure only one ELECT loop is started. A GOOD result stops it
			// and clears the handle.
			if (m_hElectSound == 0) {
				m_hElectSound = App.Sound.PlaySE("ELECT", 1.0f, 0.0f, true);
			}
		}
		else {
			if (m_hElectSound != 0) {
				App.Sound.StopSE(m_hElectSound, 0);
				m_hElectSound = 0;
			}
		}

		if (Common.IsButtonLimitPress(0.8f)) {
			// A press counts only while the part is revolving and no UI object is being touched.
			if (Owner.IsNowPartRevolving() && (Owner.GameUIController.GetTouchObject() == null)) {
				ApplyPush(result, score);
			}
		}
	}

	private void ApplyPush(GameController.RESULT result, int score) {
		// The total and the current stage's entry both grow by the same score. The on-screen total
		// updates only when ShowGrade runs its callback.
		Owner.Score += score;
        Owner.ScoreList[m_StageNo] += score;
		Owner.GameUIController.ShowGrade(
            result,
            Owner.GattaiTimingEffect.transform.position,
            score,
			() => { Owner.GameUIController.SetGameUIScore(Owner.Score); }
		);
		Owner.SetWaveDengekiActive(true);
		if (m_hElectSound != 0) {
			App.Sound.StopSE(m_hElectSound);
			m_hElectSound = 0;
		}
		if (result != GameController.RESULT.GOOD) {	// GOOD以外なら合体成功扱い
			Owner.SetPartState(true);
			m_State = GameState.GATTAI_SUCCESS;
		}
		else {
			Owner.SetPartState(false);
			m_State = GameState.GATTAI_FAILED;
		}
	}

	private void ExecCombining() {
	}

	private void ExecAppearance() {
	}

	private void ExecAppearanceWait() {

	}

	// 時間情報の適用
	private void ApplyTime() {
        // Wraps the part's animation time into one move cycle. Example: an animation time of 5.5
        // with a MoveLength of 2 gives a GameTime of 1.5.
        Owner.GameTime = (Owner.GetNowPartAnimTime() % Owner.NowStageData.MoveLength);
	}

	private void OnGUI() {
		if (!Property.debugMenu) {
			return;
		}

		// The button is scaled from a 960×600 layout. Example: on a 1920×1200 screen it is 192×96
		// pixels at y = 80.
		float scaleX = Screen.width / 960f;
		float scaleY = Screen.height / 600f;

		if (GUI.Button(new Rect(0, 80, 96 * scaleX, 48 * scaleY), Property.debugMode ? "DEBUG" : "NORMAL")) {
			Property.debugMode = !Property.debugMode;
		}
	}
}
