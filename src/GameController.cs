/*
 * Runs one game scene as a singleton. Awake finds scene objects by path, records each camera's
 * start position and calls InitStage to build the part tables. Start registers one state class per
 * STATE and enters WAIT; the base class's fade and menu callbacks then move the state machine.
 * StartStage and SetActiveParts show the current robot and fill m_NowPartList, which the camera
 * framing, animation-time and revolve checks read. GetResult grades a tap by its distance from the
 * wave's correct timing. The ranking and SNS overrides build their values and share text from
 * Score, the save data and the class table.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameController : GameControllerBase
{
	// シングルトンにしたインスタンス
	public static GameController instance;				
	private static GameController gc;									
	/// <summary>
	/// ApplyPause sets this to true. The retry and title fade handlers clear it through
	/// SetPause(false).
	/// </summary>
	public static bool Pause = false;

	/// <summary>
	/// RankingFlag and GameCount are reported as page views when the app resumes.
	/// </summary>
	public static bool RankingFlag;
	public static int GameCount;
	/// <summary>
	/// GameClear resets this flag to false. OnCompleteGameStartFadeIn sets GameStartFlag.
	/// </summary>
	public static bool GameOverFlag;
	public static bool GameStartFlag;

	public ShutterControl		ShutterObject;
	public GameObject			ConcentratedObject;
	public GameObject			GattaiTimingEffect;
	public GameObject			RobotRoot;
	public Texture				GattaiDengekiTexture01;
	public Texture				GattaiDengekiTexture02;
	public Texture				GattaiDengekiTexture03;
	/// <summary>
	/// ApplyCamera takes only the z of these saved positions, so each camera keeps its own depth
	/// while all three share x and y.
	/// </summary>
	public Vector3				CameraDefaultPos;
	public Vector3				EffectCameraDefaultPos;
	public Vector3				StageCameraDefaultPos;
	public Camera				CameraDefault;
	public Camera				EffectCameraDefault;
	public Camera				StageCameraDefault;
	public BuiltDrawing			BuiltDrawingWindow;
	public GameObject			WaveDengeki;
	public GameObject			PartGattaiEffect;
	public FailedControl		FailedController;
	public SuccessControl		SuccessController;
	public GameUI				GameUIController;

	private GameObject			m_ExplosionObj;
	private GameObject			m_BackGround0;
	private GameObject			m_BackGround1;
	/// <summary>
	/// Accumulates time for the background flicker in UpdateBackGround. It wraps to 0 at 0.2 s.
	/// </summary>
	private float				m_BackGroundTime;
	private GameObject			m_TutorialMsg;

	[SerializeField] private ClassList		m_ClassList;
	
	[SerializeField] public StageData[]	StageDataList;
	public SetData[]	SetDataList;

	public List<int>						ScoreList		= new List<int>();
	/// <summary>
	/// Holds every core and numbered robot part that InitStage finds across all stages.
	/// SetPartState, PartExplode and CheckPartUnSuccess all act on this whole list.
	/// </summary>
	private List<PartBase>					m_PartList		= new List<PartBase>();
	/// <summary>
	/// Holds the parts shown for the current wave, excluding the core. SetActiveParts fills it.
	/// </summary>
	private List<PartBase>					m_NowPartList	= new List<PartBase>();
	/// <summary>
	/// Keys are core names and robotName+index names. Dictionary.Add throws on a duplicate key, so
	/// two SetData entries that share a core or part name make InitStage throw.
	/// </summary>
	private Dictionary<string, PartBase>	m_PartDictionary = new Dictionary<string, PartBase>();
	/// <summary>
	/// Zoom factor clamped to 0..1. ApplyCamera sets the orthographic size to m_CameraSize + 100 *
	/// this value.
	/// </summary>
	private float							m_CameraNearTime = 1f;
	private Vector3							m_CorePosition	= Vector3.zero;
	/// <summary>
	/// Base orthographic size. StartStage chooses it per stage index.
	/// </summary>
	private float							m_CameraSize	= 300f;


	//===============================================================
	//  ゲームの状態
	//===============================================================

	public enum STATE
	{
		WAIT = 0,		// なにもしない	
		INIT,			// 初期化
		MONSTER_APPEARANCE,	// 怪人登場
		ROBOT_SORTIE,	// ロボット出撃
		SHATTER_CLOSE, //シャッターを閉める
		SHATTER_OPEN,  //シャッターを開ける
		LOOK_PARTS,
		TUTORIAL,
		READY_GO,		// READY go! 
		GAME,			// ゲーム中
		PAUSE,
		RESULT,			// リザルト、結果報告
		NUM
	}
	// ゲーム状態
	private StateManager<STATE, GameController> m_StateManager = new StateManager<STATE,GameController>();

	/// <summary>
	/// NUM means no state is saved. ApplyPause stores GAME here, and OnRequestClosePauseMenu
	/// changes back to it.
	/// </summary>
	public static STATE PrevState = STATE.NUM;

	// ゲーム状態の変更
	public void ChangeState(GameController.STATE state)
	{
		m_StateManager.Change(state);
	}

	public GameController.STATE GetCurrentStateNo()
	{
		return m_StateManager.CurrentStateNo;
	}

	//===============================================================
	//  public変数
	//===============================================================
	public GameObject		Core{get;set;}
	public int				NumberOfParts{get;set;}
	public PartBase[]		PartBases{get;set;}
	public GameObject[]		CombinedParts{get;set;}
	public Vector3[]		StartPositions{get;set;}
	public Vector3[]		TappedPositions{get;set;}
	
	public int				Wave{get;set;}						// ウェーブ番号。今何ウエーブか。
	public int				Score{get;set;}						// スコア、今のスコア。
	
	public float			AngleDiff{get;set;}
	public float			SuccessDegreeMax{get;set;}
	public float			PartsIncomingSpeed{get;set;}
	public float			PartsRevolveSpeed{get;set;}
	public float			CoreRotateSpeed{get;set;}
	public float			IntervalBeforeWaveResult{get;private set;}
	public float			IntervalBeforeStageResult{get;private set;}

	public float	GameTime{get;set;}

	public StageDataInnerClass		NowStageData{get;set;}

	/// <summary>
	/// ランキングで送信する値に変換する
	/// </summary>
	protected override int OnRequestEncordRankingSendData()
	{
		// The local high score is sent unconverted.
		return CustomSaveData.save_field.localHighScore;
	}

	/// <summary>
	/// ランキングで取得した値を表示する値に変換する
	/// </summary>
	protected override string OnRequestDecordRankingRecieveData(int data)
	{
		return data.ToString();
	}

	/// <summary>
	/// 保存してあるハイスコアを生成する
	/// </summary>
	protected override void OnRequestCreateMyHighScore()
	{
		// Reads normalHighScore, a different save field from the localHighScore sent in
		// OnRequestEncordRankingSendData.
		RankingHighScore = CustomSaveData.save_field.normalHighScore.ToString();
	}

	public ClassList ClassList
	{
		get{return m_ClassList;}
	}
	
	// クリア時のSNSメッセージ
	public string GetClassList(int score)
	{
		// Scans from the last entry down and returns the first one whose Score threshold is met.
		// With thresholds 0, 100, 300 in that order, a score of 250 picks the 100 entry.
		for(int i = m_ClassList.Param.Length-1; i >= 0; --i)
		{
			if(this.ClassList.Param[i].Score <= score)
			{
				// The numeric suffix of ClassName is parsed and counted from CLASS_000. For
				// example, "CLASS_3" selects CLASS_000 + 3. A ClassName without a pure number
				// after "CLASS_" makes int.Parse throw.
				return App.UI.GetGameMessage(Message.Game_msg.CLASS_000 + int.Parse(this.ClassList.Param[i].ClassName.Replace("CLASS_", string.Empty)));
			}
		}
		// Reached when no threshold is met or Param is empty.
		return App.UI.GetGameMessage(Message.Game_msg.CLASS_000);
	}

	//===============================================================
	// ポーズ関連
	//===============================================================
	public static void SetPause(bool pause)
	{
		// Before Awake has assigned instance, the call is ignored.
		if(instance != null)
		{
			Pause = pause;
		}
	}
	
	// ポーズ？？
	public static bool CheckPause()
	{
		return Pause;
	}


	//--------------------------------------------------------
	// アプリ一時停止時イベント
	//-------------------------------------------------------
	void OnApplicationPause(bool pause)
	{
		// Only resuming (pause == false) sends tracking. Going into the background sends nothing.
		if(pause == false)
		{
			//　ポーズを戻した時のイベント。
			Native.TrackPageView("/G/" + GameCount);
			Native.TrackPageView("/R/" + RankingFlag);
		}
	}

	void OnApplicationQuit()
	{
		Native.ProcessKillCommit();
	}
	
	//　アプリが一時停止を受けた瞬間に走る関数
	public void ApplyPause()
	{
		GameController.STATE currentState = instance.GetCurrentStateNo();

		// The game pauses only from the GAME state. In every other state the call does nothing.
		if( currentState == GameController.STATE.GAME )
		{
			// Plays the OK sound before the time scale is set to 0.
			App.Sound.PlaySE("OK", -1f, 0f, false);
			
			//時間操作
			Time.timeScale = 0;

			// The menu is opened before the state changes. Closing it triggers
			// OnRequestClosePauseMenu, which restores the time scale.
			App.UI.PauseMenu.Open ();
			Pause = true;
			
			//ゲームメニュー開く前の状態の保持
			PrevState = currentState;
			
			//ゲームをポーズ状態に移行
			instance.ChangeState( GameController.STATE.PAUSE );
		}

	}






	//===============================================================
	/*
	 * 初期化処理
	 * */
	//===============================================================
	private GameObject 		m_GameRoot;
	// ゲーム開始時に最初に呼ばれる処理
	void Awake() 
	{
		// Registers both singletons first, so later lookups and base-class code can reach this
		// instance.
		GameControllerBase.BaseInstance=this;
		instance = this;

		{
			// The optional lookups keep the inspector value when the path is not found.
			// GameObject.Find skips inactive objects, so these must run while GameRoot is still
			// active.
			var obj = GameObject.Find("Game/GameRoot/UI/Shutter");
			if(obj != null)
			{
				ShutterObject = obj.GetComponent<ShutterControl>();
			}
		}

		{
			var obj = GameObject.Find("Game/GameRoot/UI/Concentrated");
			if(obj != null)
			{
				ConcentratedObject = obj;
			}
		}

		{
			var obj = GameObject.Find("Game/GameRoot/GameBackCamera");
			if(obj != null)
			{
				CameraDefault = obj.GetComponent<Camera>();
			}
		}

		{
			var obj = GameObject.Find("Game/GameRoot/GameEffectCamera");
			if(obj != null)
			{
				EffectCameraDefault = obj.GetComponent<Camera>();
			}
		}
		
		{
			var obj = GameObject.Find("Game/GameRoot/StageCamera");
			if(obj != null)
			{
				StageCameraDefault = obj.GetComponent<Camera>();
			}
		}

		// カメラの初期位置を設定
		if(CameraDefault != null)
		{
			CameraDefaultPos = CameraDefault.transform.position;
		}
		if(EffectCameraDefault != null)
		{
			EffectCameraDefaultPos = EffectCameraDefault.transform.position;
		}
		if(StageCameraDefault != null)
		{
			StageCameraDefaultPos = StageCameraDefault.transform.position;
		}

		// Called without a null check, so the Concentrated object must be either found or assigned
		// in the inspector.
		ConcentratedObject.SetActive(false);
		m_BackGround0 = GameObject.Find("Game/GameRoot/BackGround/BackGround00");
		m_BackGround1 = GameObject.Find("Game/GameRoot/BackGround/BackGround01");
		m_TutorialMsg = GameObject.Find("Game/GameRoot/UI/MsgBox");


		// ロボット親オブジェクトを探す
		RobotRoot		= GameObject.Find("Game/GameRoot/PartsRoot");
		
		// These Find results are used without null checks, so the UI, Failed and Success objects
		// must exist at these paths.
		GameUIController = GameObject.Find("Game/GameRoot/UI").GetComponent<GameUI>();
		WaveDengeki = GameObject.Find("Game/GameRoot/UI/WaveDengeki");
		
		FailedController = GameObject.Find("Game/GameRoot/UI/Failed").GetComponent<FailedControl>();
		SuccessController = GameObject.Find("Game/GameRoot/UI/Success").GetComponent<SuccessControl>();
		// With false, SetPartGattaiEffectActive does nothing, because it only instantiates on
		// true.
		SetWaveDengekiActive(false);
		SetPartGattaiEffectActive(false);

		//ステージデータを作る
		InitStage();

		// GameRoot is hidden after every path lookup is done. StartGame activates it again.
		m_GameRoot = GameObject.Find("GameRoot");
		m_GameRoot.SetActive (false);
	}

	/// <summary>
	/// Start this instance.
	/// AddStateの引数で指定した状態クラスでUpdateとLeaveが動く
	/// </summary>
	void Start()
	{
		// セーブデータをロード
		CustomSaveData.Load();

		//ステート　ウエイト
		m_StateManager.AddState( STATE.WAIT, typeof(Game_State_Wait), this );
		
		//	インニットへ
		m_StateManager.AddState( STATE.INIT, typeof(Game_State_Init), this );
		
		//	怪人登場へ
		m_StateManager.AddState( STATE.MONSTER_APPEARANCE, typeof(Game_State_MonsterAppearance), this );
		
		//	ロボット登場へ
		m_StateManager.AddState( STATE.ROBOT_SORTIE, typeof(Game_State_RobotSortie), this );
		
		//　シャッターを閉める
		m_StateManager.AddState( STATE.SHATTER_CLOSE, typeof(Game_State_ShatterClose), this );

		//	シャッターを開ける
		m_StateManager.AddState( STATE.SHATTER_OPEN, typeof(Game_State_ShatterOpen), this );

		//部品をみる
		m_StateManager.AddState( STATE.LOOK_PARTS, typeof(Game_State_LookParts), this );

		//チュートリアル
		m_StateManager.AddState( STATE.TUTORIAL, typeof(Game_State_Tutorial), this );
		
		//　戦闘準備へ
		m_StateManager.AddState( STATE.READY_GO, typeof(Game_State_ReadyGo), this );
		
		//	ゲーム中へ
		m_StateManager.AddState( STATE.GAME, typeof(Game_State_Game), this );
		
		//	ポーズ
		m_StateManager.AddState( STATE.PAUSE, typeof(Game_State_Pause), this );
		
		//	結果
		m_StateManager.AddState( STATE.RESULT, typeof(Game_State_Result), this );
		

		
		// ステート設定
		m_StateManager.Change( STATE.WAIT );
	}

	//===============================================================
	/*
	 * ゲーム関連
	 * */
	//===============================================================

	//　ゲームクリア
	public void GameClear()
	{
		//値の初期化
		Score = 0;
		// Restores the same values the field initializers give, so a retry or a return to title
		// starts like a fresh scene.
		PrevState = GameController.STATE.NUM;
		GameController.GameOverFlag = false;
		m_BackGroundTime = 0;
		m_CameraNearTime = 1;
		m_CorePosition = Vector3.zero;
		m_CameraSize = 300;

		
		//初期化
		m_BackGround0.renderer.enabled = true;
		// Resets the flicker to its first frame, matching m_BackGroundTime = 0.
		m_BackGround1.renderer.enabled = false;

		//エフェクト
		StopConcentrated();
		// Cancels any repeating CameraShake invoke. The stage camera keeps its last tilt.
		StopCameraShake();

		SetWaveDengekiActive(false);
		

		//カメラ初期化
		ApplyCamera( Vector3.zero, false );

		//パーツリスト クリア
		m_NowPartList.Clear();
		// Rebuilds both part tables and hides every part again. It uses Transform.FindChild, which
		// also reaches inactive children.
		InitStage();
		EndGame();
		SuccessController.Clear();
		FailedController.Clear();
		// Collapses the message box at once, without a tween.
		MsgBoxClear();
	}
	
	// ゲーム終了かな？
	private void EndGame()
	{
	}
	
	/// <summary>
	/// Reactivates GameRoot, which Awake hid, and locks the shutter, always starting from wave 1
	/// with a score of 0.
	/// </summary>
	public void StartGame()
	{
		//	最初のウェーブから始める
		Wave = 1;
		//	スコアを０クリアする
		Score = 0;
		
		m_GameRoot.SetActive (true);
		ShutterObject.ShutterLock ();
	}

	//===============================================================
	// カメラ揺れ
	//===============================================================
	private void CameraShake()
	{
		// The integer Random.Range excludes its max, so each tilt is 0 to 4 degrees on x and y.
		Vector3 ang = new Vector3 (Random.Range (0, 5), Random.Range (0, 5), 0);
		// Camera.allCameras lists only enabled cameras. The camera is matched by its name, not by
		// the StageCameraDefault reference.
		Camera[] cams = Camera.allCameras;
		foreach (Camera cam in cams)
		{
			if (cam.name == "StageCamera")
			{
				cam.transform.localEulerAngles = ang;
			}
		}
	}
	
	//判定の取得
	public RESULT GetResult(ref int score)
	{
		// With Score 1000, a diff within PerfectMargin returns 1000 as PERFECT. Within GreatMargin
		// it returns 750 as GREAT, and within GoodMargin 500 as GOOD. Anything further returns 0
		// as FAILED.
		float diff = Mathf.Abs(GameTime - NowStageData.CorrectTiming);
		
		score = NowStageData.Score;
		
		// Margins are checked from the tightest outward. In debug mode every tap counts as
		// PERFECT.
		if(diff <= NowStageData.PerfectMargin || Property.debugMode)
		{
			return RESULT.PERFECT;
		}
		else if(diff <= NowStageData.GreatMargin)
		{
			// The int cast truncates, so a base score of 1001 gives 750, not 751.
			score = (int) (score*0.75f);
			return RESULT.GREAT;
		}
		else if(diff <= NowStageData.GoodMargin)
		{
			score = (int) (score*0.5f);
			return RESULT.GOOD;
		}


		score = 0;
		return RESULT.FAILED;
	}
	
	//判定
	public enum RESULT
	{
		/// <summary>
		/// NONE is never returned by GetResult. It marks "not judged yet" for callers.
		/// </summary>
		NONE = -1,		// 判定なし
		FAILED = 0,		// 失敗
		GOOD,			// やや上手					1/2				合体可能	パーツ消せる	
		GREAT,			// 今回合体判定をこれにしていなかったため現在は無し
		PERFECT,		// 上手					1/1　ピッタシ		合体可能	パーツ消せる	
		
		NUM
	}	
		
	
	/// 
	/// ステージデータ初期化
	/// ここで怪人とロボットの配置が変わる
	/// ここで場面ごとのパーツ配置の初期値を決めれる
	///  
	public void InitStage()
	{

		PartBase			part;
		Transform			robotTrans		= null;
		Transform			coreTrans		= null;
		Transform			tempParts		= null;

		string				robotName;
		string				coreName;
		Vector3				posCore;

		//	データを格納しているリストをクリアする
		m_PartList.Clear();
		m_PartDictionary.Clear();
		
		//　ロボットが存在していなければ何もしてこない
		if(RobotRoot == null ) return;

		// Each SetData entry uses only Param[0], which names the robot, its core and the core
		// position.
		for(int stageNumber = 0; stageNumber < SetDataList.Length; stageNumber++)
		{
			robotName		= SetDataList[stageNumber].Param[0].RobotName;
			coreName		= SetDataList[stageNumber].Param[0].PartCoreName;
			posCore			= SetDataList[stageNumber].Param[0].PartCorePosition;
			
			// A missing robot or core logs in non-release builds and skips that stage entirely.
			robotTrans = RobotRoot.transform.FindChild(robotName);
			if(robotTrans == null )
			{
				if(!Property.release) Debug.Log("roboName Not Found " + robotName);
				continue;
			}

			coreTrans = robotTrans.FindChild(coreName);
			if(coreTrans == null )
			{
				if(!Property.release) Debug.Log("coreName Not Found " + robotName + " " + coreName);
				continue;
			}

			part = coreTrans.GetComponent<PartBase>();
			
			// A core without PartBase is still added, as null, to the list and the dictionary.
			if(part == null && !Property.release) Debug.Log("obj " + coreName);
			
			// 初期化
			if(part != null)
			{
				// The core gets its configured position and the true flag, then is hidden until
				// SetActiveParts shows it.
				part.Init ( posCore, true );
				part.gameObject.SetActive(false);
			}
			
			//リストに追加 HPと　怪人
			m_PartList.Add (part);
			m_PartDictionary.Add(coreName, part);
			
			//　ロボットのオブジェクトを取り込む
			robotTrans = RobotRoot.transform.FindChild(robotName);
			if(robotTrans == null ) continue;
			
			// The robot's own PartBase object is activated while its children are processed, and
			// hidden again at the end of the stage loop.
			part = robotTrans.GetComponent<PartBase>();
			
			//アクティブにする
			if(part != null && !part.gameObject.activeSelf )
			{
				part.gameObject.SetActive(true);
			}
			
			//ロボットワークリスト
			for(int robotParts = 1; robotParts<20; robotParts++ )
			{
				tempParts = robotTrans.FindChild(robotName + robotParts );
				
				if( tempParts != null )
				{
					PartBase partBase = tempParts.GetComponent<PartBase>();
					
					if(	partBase == null && !Property.release) Debug.Log("B obj " + robotName + robotParts );
					
					//　必ずHandだけなのでHandの初期化
					if(partBase != null )
					{
						// Numbered parts start at the zero position with the false flag. Their
						// wave positions come later from SetActiveParts.
						partBase.Init ( Vector3.zero, false );
					
						//　リストに追加
						m_PartList.Add (partBase);
						m_PartDictionary.Add(robotName + robotParts, partBase);
					}
					else
					{
						if(!Property.release) Debug.Log("roboName + j " + robotName + robotParts);
					}
					
					
					//アニメーションを切る
					if(tempParts.gameObject.activeSelf )
					{
						// Every numbered part found is hidden, whether or not it has a PartBase.
						tempParts.gameObject.SetActive(false);
					}
				}
			}

			if(part != null) part.gameObject.SetActive(false);
			
		}
		
		
		/*
		 * ワーク
		 */
		//　ステージデータを取る
		PartBase			workPart;
		string				workName			= string.Empty;
		
		//        データ　　 ロボット
		for(int stageCnt = 0; stageCnt < StageDataList.Length; stageCnt++ )
		{
			// ウエーブ数
			for(int waveNum = 0; waveNum < StageDataList[stageCnt].Param.Length; waveNum++ )
			{
				// パーツ数
				for(int partsNum = 0; partsNum < StageDataList[stageCnt].Param[waveNum].PartsName.Length; partsNum++)
				{
					//　パーツネームがあっぺば
					workName = StageDataList[stageCnt].Param[waveNum].PartsName[partsNum];
					// Empty slots in PartsName are allowed and skipped.
					if(workName == string.Empty) continue;

					// Non-release builds log a missing name and skip it. In release builds the
					// indexer below throws KeyNotFoundException.
					if(!Property.release && !m_PartDictionary.ContainsKey(workName)){Debug.LogError("Not Found " + workName );continue;}

					//　パーツ名にあったパーツクラスを回す
					workPart = m_PartDictionary[workName];
					
					//　パーツが見つかったのなら引数を渡す
					if(workPart != null)
					{
						// The direction is normalized and pushed out to distance 1000. For
						// example, (30, 40, 0) becomes (0.6, 0.8, 0) and then (600, 800, 0). A
						// zero vector stays at the origin.
						Vector3 work  = StageDataList[stageCnt].Param[waveNum].PartsPosition[partsNum];
						Vector3 outWork;
						work.Normalize();
						outWork = work * 1000;

						//画面外のパーツ位置(アニメーション中のパシャ防止)
						StageDataList[stageCnt].Param[waveNum].PartsOutPosition[partsNum] = outWork;

						workPart.SetFirstPosition(StageDataList[stageCnt].Param[waveNum].PartsFirstPosition[partsNum]);
						workPart.SetOutPosition(StageDataList[stageCnt].Param[waveNum].PartsOutPosition[partsNum]);
					}
				}
			}
		}
	}

	//　ステージスタート
	public void StartStage( int stageNo )
	{
		// リストに追加
		string				robotName		= string.Empty;
		Transform			robotTrans		= null;
		

		//設定ファイルから取得してくる
		robotName				= SetDataList[stageNo].Param[0].RobotName;


		//読んでいるか判定
		robotTrans = RobotRoot.transform.FindChild(robotName);
		
		//アクティブにする
		if( robotTrans != null && !robotTrans.gameObject.activeSelf ) robotTrans.gameObject.SetActive(true);

		//カメラの位置もどす
		if( stageNo == 3)
		{
			// Stage index 3 uses size 400, indices 4 and 5 use 450, and all others use 300.
			// ClearCamera then adds the full +100, so stage 4 starts at 550.
			SetCameraSize(400);

		}else if( stageNo == 4)
		{
			SetCameraSize(450);
			
		}else if( stageNo == 5)
		{
			SetCameraSize(450);
		}
		else
		{
			SetCameraSize(300);
		}
		// Resets the zoom factor to 1 and aims at the origin. The position only moves part of the
		// way this call, because ApplyCamera lerps.
		ClearCamera();
	}
		
		
	//　パーツの表示　
	public void SetActiveParts( int stageNo, int waveNo, bool appearanceFlag )
	{
		// リストに追加
		string				robotName		= string.Empty;
		string				coreName		= string.Empty;
		Transform			robotTrans		= null;

		StageDataInnerClass	stageData		= null;
		Vector3				posCore			= Vector3.zero;
		
		PartBase 			part			= null;

		//　リストは　ってことでクリアにする
		m_NowPartList.Clear();

		//設定ファイルから取得してくる
		robotName				= SetDataList[stageNo].Param[0].RobotName;
		coreName				= SetDataList[stageNo].Param[0].PartCoreName;
		posCore					= SetDataList[stageNo].Param[0].PartCorePosition;
		// Out-of-range stageNo or waveNo throws inside GetStageData.
		stageData = GetStageData( stageNo , waveNo );
		
		// UpdateCamera averages this core position with the current wave's parts.
		m_CorePosition = posCore;

		//読んでいるか判定
		{
			// Parts are looked up by the path robotName/partName, relative to RobotRoot.
			for(int i = 0; i < stageData.PartsName.Length; ++i)
			{
				robotTrans = RobotRoot.transform.FindChild(robotName + "/" + stageData.PartsName[i]);
				
				//　あるなら処理
				if( robotTrans != null )
				{
					part = robotTrans.GetComponent<PartBase>();
					
					// The part starts from the wave's PartsPosition for the same index.
					if( part != null) part.Init ( stageData.PartsPosition[i], false );
					
					//　見つかったパーツはアクティブにする
					robotTrans.localPosition = Vector3.zero;	//位置まにあわせる
					robotTrans.gameObject.SetActive(true);
					
					//　演出中でなければ
					if(appearanceFlag == false)
					{
						//　アニメーションを動かす
						if(robotTrans.animation != null && part != null) part.SetAnimActive(true);
					}
					
					//　リセットする
					if(part != null)
					{						
						// Only parts with a PartBase are tracked in m_NowPartList. Others are
						// shown but ignored by the camera and timing checks.
						part.Clear(appearanceFlag);
						m_NowPartList.Add(part);
					}
				}
			}
		}

		{
			// The core is placed at posCore rather than at zero, and is never added to
			// m_NowPartList.
			robotTrans = RobotRoot.transform.FindChild(robotName + "/" + coreName);
			
			//あるなら
			if( robotTrans != null )
			{
				part = robotTrans.GetComponent<PartBase>();

				robotTrans.localPosition = posCore;
				
				//　アクティブにする
				robotTrans.gameObject.SetActive(true);
				
				//　演出中でなければ
				if(appearanceFlag == false)
				{
					//　アニメーションを動かす
					if(robotTrans.animation != null && part != null) part.SetAnimActive(true);
				}
				
				//　リセット
				{
					if(part != null )
					{
						part.Clear(appearanceFlag);
					}
				}
			}
		}
	}
	
	
	//　ステージ数を返す
	public int GetStageLength()
	{
		return StageDataList.Length;
	}
	
	//　そのステージ中のウエーブ数を返す
	public int GetWaveLength( int stageNo )
	{
		return StageDataList[stageNo].Param.Length;
	}
	

	//　特定ステージのデータを取り込む
	public StageDataInnerClass GetStageData(int stageNo, int waveNo)
	{
		StageDataInnerClass	stageData		= null;
		
		// No bounds checks are done; invalid indices throw IndexOutOfRangeException.
		stageData = StageDataList[stageNo].Param[waveNo];
		
		return stageData;
	}
	
	
	/*
	 * ここからゲームメインに適した関数群
	 */
	
	//　さよならパーツ
	public void SetPartState(bool success )
	{
		for(int i = 0 ; i < m_PartList.Count ; ++i )
		{
			// Acts on every part of every stage in m_PartList, not just the current wave.
			m_PartList[i].ReqCombined(success );
		}
	}
	
	
	//　パーツを分解
	public void PartExplode( )
	{
		for(int i = 0 ; i < m_PartList.Count ; ++i )
		{
			m_PartList[i].ReqExplode();
		}
	}
	
	//　パーツ失敗の確認
	public bool CheckPartUnSuccess( )
	{
		// Returns true as soon as any part reports failure. An empty list returns false.
		for(int i = 0 ; i < m_PartList.Count ; ++i )
		{
			if( m_PartList[i].CheckUnSuccessFully() )
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Facebook用のデータを保存する
	/// </summary>
	public void SetFaceBookData()
	{
		// Both the link name and the URL come from game message entries.
		Facebook.LinkName = App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE);
		Facebook.LinkURL =  App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	/// <summary>
	/// Game側のTwitter用リクエスト
	/// </summary>
	protected override void OnRequestCreateTwitterMessage()
	{
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL)
				+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
					+ App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}

	/// <summary>
	/// Game側のResult画面のTwitter用メッセージ
	/// </summary>
	protected override void OnRequestCreateResultTwitterMessage()
	{
		// Score and the class text are placed between the fixed messages. GetClassList throws if a
		// ClassName suffix is not a number.
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) + Score + " " + App.UI.GetGameMessage(Message.Game_msg.UNIT) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) 
				+ GetClassList(Score) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
					+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL) + App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
						+ App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}

	/// <summary>
	/// Game側のLINE用リクエスト
	/// </summary>
	protected override void OnRequestCreateLineMessage()
	{
		// The non-result LINE text has no score, only the common message and URL.
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	/// <summary>
	/// Game側のResult画面のLINE用メッセージ
	/// </summary>
	protected override void OnRequestCreateResultLineMessage()
	{
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) + Score + " " + App.UI.GetGameMessage(Message.Game_msg.UNIT) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) 
				+ GetClassList(Score) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
					+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	/// <summary>
	/// Game側のGooglePlus用リクエスト
	/// </summary>
	protected override void OnRequestCreateGooglePlusMessage()
	{
		// Unlike the non-result Twitter and LINE texts, this one includes Score and the class
		// text.
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) + Score + " " + App.UI.GetGameMessage(Message.Game_msg.UNIT) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) 
				+ GetClassList(Score) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
					+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	/// <summary>
	/// Game側のResult画面のGooglePlus用メッセージ
	/// </summary>
	protected override void OnRequestCreateResultGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) + Score + " " + App.UI.GetGameMessage(Message.Game_msg.UNIT) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) 
				+ GetClassList(Score) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
					+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	/// <summary>
	/// Facebookに表示するメッセージを作成する
	/// </summary>
	protected override void OnRequestCreateFacebookInfo()
	{
		// The non-result description carries no score.
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG);
	}

	/// <summary>
	/// Result画面のFacebookに表示するメッセージを作成する
	/// </summary>
	protected override void OnRequestCreateResultFacebookInfo()
	{
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) + Score + " " + App.UI.GetGameMessage(Message.Game_msg.UNIT) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) 
				+ GetClassList(Score) + App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG);
	}

	/// <summary>
	/// ゲーム開始のフェードアウトが完了したら実行する
	/// </summary>
	protected override void OnCompleteGameStartFadeOut()
	{
		// The start fade-out moves the game from WAIT into INIT.
		m_StateManager.Change(STATE.INIT);
	}

	/// <summary>
	/// ゲーム開始のフェードインが完了したら
	/// </summary>
	protected override void OnCompleteGameStartFadeIn()
	{
		GameStartFlag = true;
	}

	/// <summary>
	/// リトライボタンが押されてフェードが開始したら
	/// </summary>
	protected override void OnRequestRetryFadeStart()
	{
		// The time scale may still be 0 from ApplyPause, so it is restored before the fade
		// continues.
		Time.timeScale = 1f;
		App.Sound.StopBGM(string.Empty, 0f, SoundManager.SOUND_KIND.BGM_00);
	}
	
	/// <summary>
	/// リトライフェードが完了したら
	/// </summary>
	protected override void OnCompleteRetryFadeOut()
	{
		Time.timeScale = 1f;
		GameUIController.enabled = true;
		GameController.PrevState = GameController.STATE.NUM;
		GameController.SetPause(false);
		// GameClear runs before INIT, so INIT starts from reset parts, cameras and flags.
		GameClear();	// ステージ情報のリセット
		ChangeState( GameController.STATE.INIT );
	}

	/// <summary>
	/// タイトル画面へフェードを開始したら
	/// </summary>
	protected override void OnRequestTitleFadeStart()
	{
		Time.timeScale = 1f;
		GameUIController.enabled = true;
		App.Sound.StopBGM(string.Empty, 1f, SoundManager.SOUND_KIND.BGM_00);
	}

	/// <summary>
	/// タイトルへのフェードが完了したら
	/// </summary>
	protected override void OnCompleteTitleFadeOut()
	{
		GameController.PrevState = GameController.STATE.NUM;
		GameController.SetPause(false);
		GameClear();	// ステージ情報のリセット
		// Returns to WAIT, the same idle state Start enters.
		ChangeState( GameController.STATE.WAIT );
	}

	/// <summary>
	/// ポーズメニューを閉じるときにゲーム側でやって欲しいことがあればここに記述
	/// </summary>
	protected override void OnRequestClosePauseMenu()
	{
		Time.timeScale = 1f;
		// Returns to whatever ApplyPause saved, which is GAME.
		ChangeState(GameController.PrevState);
		GameUIController.enabled = true;
	}
	
	//-----------------------------------------------------
	// カメラ演出
	//-----------------------------------------------------
	public void PlayCameraShake()
	{
		// Fires immediately and then every 0.03 s until StopCameraShake. A second call adds
		// another repeating invoke, and CancelInvoke stops both by name.
		InvokeRepeating("CameraShake", 0.0f, 0.03f);
	}
	
	public void StopCameraShake()
	{
		CancelInvoke("CameraShake");
	}
	
	//　集中スタート
	public void PlayConcentrated()
	{
		// Null-checked here, unlike the direct call in Awake.
		if( ConcentratedObject != null ) ConcentratedObject.SetActive(true);
	}
	
	//　集中ストップ
	public void StopConcentrated()
	{
		if( ConcentratedObject != null ) ConcentratedObject.SetActive(false);
	}
	
	
	//　ばぐるまで
	public void UpdateCamera(bool nearFlag = false)
	{
		//パーツを合わせた位置からウエーブ状態を知らせる
		//ロボットパーツ取得
		Vector3			pos = m_CorePosition;
		// Adds the core position to each part's combined position and divides by count + 1, which
		// includes the core. Core (0, 0, 0) with parts at (100, 0, 0) and (200, 60, 0) gives (100,
		// 20, 0). With no parts, the core position alone is used.
		for(int i = 0; i < m_NowPartList.Count; ++i)
		{
			pos += m_NowPartList[i].GetCombinedPosition();
		}

		pos.x /= (m_NowPartList.Count + 1);
		pos.y /= (m_NowPartList.Count + 1);
		pos.z /= (m_NowPartList.Count + 1);

		ApplyCamera( pos, nearFlag );
	}
	
	
	//　カメラを動かす
	public void ApplyCamera( Vector3 pos, bool nearFlag, bool apply = false )
	{
		float size = CameraDefault.orthographicSize;
		
		// Only x comes from the target. y is fixed at 60, and z is the main camera's default
		// depth.
		pos.z = CameraDefaultPos.z;
		pos.y = 60;

		// Moves 3 * deltaTime of the remaining distance, which is 5% per frame at 60 fps. Lerp
		// clamps t at 1, so a frame longer than 1/3 s snaps straight to the target. At time scale
		// 0 the camera does not move.
		pos = Vector3.Lerp(CameraDefault.transform.position, pos, (3f * Time.deltaTime));


		//近づかせるかどうか判定
		if(nearFlag)
		{
			// The factor rises at 1 per second when nearFlag is set and falls at 10 per second
			// otherwise, then is clamped to 0..1.
			m_CameraNearTime += Time.deltaTime;
		}else{
			m_CameraNearTime -= Time.deltaTime*10;
		}
		
		//補正
		if( m_CameraNearTime <= 0) m_CameraNearTime =0f;
		if( m_CameraNearTime >= 1) m_CameraNearTime =1.0f;
		
		
		//　補完
		size = m_CameraSize + 100 * (m_CameraNearTime);

		// カメラを動かす
		if(CameraDefault != null)
		{
			CameraDefault.transform.position = pos;
			CameraDefault.orthographicSize = size;
		}

		// All three cameras share the same x, y and size. Each one keeps only its own default z.
		pos.z = EffectCameraDefaultPos.z;

		if(EffectCameraDefault != null)
		{
			EffectCameraDefault.transform.position = pos;
			EffectCameraDefault.orthographicSize = size;
		}
		
		pos.z = StageCameraDefaultPos.z;
		
		if(StageCameraDefault != null)
		{
			StageCameraDefault.transform.position = pos;
			StageCameraDefault.orthographicSize = size;
		}
	}
	
	
	//　背景切り替え
	public void UpdateBackGround()
	{
		// Shows BackGround1 for the first 0.1 s and BackGround0 for the next 0.1 s. At 0.2 s the
		// timer wraps, so 0.05 s shows BackGround1 and 0.15 s shows BackGround0.
		m_BackGroundTime += Time.deltaTime;
		
		if(m_BackGroundTime >= 0.1f)
		{
			m_BackGround0.renderer.enabled = true;
			m_BackGround1.renderer.enabled = false;
		}
		else
		{
			m_BackGround1.renderer.enabled = true;
			m_BackGround0.renderer.enabled = false;
		}
		
		
		if(m_BackGroundTime >= 0.2f)
		{
			m_BackGroundTime =0;
			
		}
	}
		
	public void SetWaveDengekiActive( bool act ) 
	{ 
		if( WaveDengeki != null ) WaveDengeki.SetActive ( act );
	}
		
	//　パーツガッタイエフェクト出してる
	public void SetPartGattaiEffectActive( bool act ) 
	{ 
		// Each true call spawns a new copy, which is not destroyed here. False does nothing.
		if( PartGattaiEffect != null && act  ) Instantiate( PartGattaiEffect);
	}
		
	//　カメラを引いてくる
	public void ClearCamera( )
	{
		// Setting the factor to 1 and passing nearFlag true keeps it clamped at 1, giving size
		// m_CameraSize + 100.
		m_CameraNearTime = 1;
		ApplyCamera( Vector3.zero, true );
	}
	
	//　ロボットパーツの活性無活性
	public void SetNowPartActive( bool act )
	{
		for(int i = 0 ; i < m_NowPartList.Count ; ++i )
		{
			if( !act )
			{
				// Looks up an animation state named after the part's GameObject. If no such state
				// exists, the indexer gives null and setting speed throws. Speed 0 freezes the
				// clip in place instead of stopping it.
				m_NowPartList[i].animation[m_NowPartList[i].name].speed = 0;				//アニメーションをとめる
			}
			
			if( act )
			{
				m_NowPartList[i].animation[m_NowPartList[i].name].speed = 1;				//アニメーションを動かす
			}
		}
	}
	
	//　文字列の表示
	public void MsgBoxPlay()
	{
		// iTween.Init is called before each tween on the message box. Play opens the x scale to 1
		// in 0.3 s, and Stop closes it to 0 in 0.1 s.
		iTween.Init(m_TutorialMsg);
		
		iTween.ScaleTo(m_TutorialMsg, iTween.Hash 
           ("x", 1.0f,
            "time", 0.30f  ) );
	}
	
	public void MsgBoxStop()
	{
		iTween.Init(m_TutorialMsg);
		
		iTween.ScaleTo(m_TutorialMsg, iTween.Hash 
           ("x", 0.0f,
            "time", 0.1f  ) );
	}

	public void MsgBoxClear()
	{
		iTween.Init(m_TutorialMsg);
		
		// The box is collapsed on x only. MsgBoxPlay scales it back to 1.
		m_TutorialMsg.transform.localScale = new Vector3(0.0f, 1, 1);
	}
	
	
	//　パーツのアニメーションタイムを取る
	public float GetNowPartAnimTime( )
	{
		// Returns the longest animation time among the current parts. It returns 0 for an empty
		// list or when every time is 0 or less.
		float 	result			= 0;
		float	resultMax		= 0;
		
		for(int i = 0; i < m_NowPartList.Count; ++i )
		{
			result = m_NowPartList[i].GetAnimTime();
			if( resultMax < result )
			{
				 resultMax = result;
			}
		}
		
		return resultMax;
	}
	
	//　まだパーツが回ってるか
	public bool IsNowPartRevolving( )
	{
		// Returns true only when every current part is revolving. An empty list also returns true.
		for(int i = 0; i < m_NowPartList.Count; ++i )
		{
			if( !m_NowPartList[i].IsRevolving() ) return false;
		}
		return true;
	}
	
	//カメラのサイズ変更
	public void SetCameraSize( float size)
	{
		// The new size takes effect on the next ApplyCamera call.
		m_CameraSize = size;
	}
}
