/*
 * Records a finished run on entry. It updates the play count, the review flag, both high scores
 * and the total score, and logs a page view. It closes the shutter with a callback that builds the
 * result screen, saves, and unlocks achievements by thresholds. Update then waits until JNG_GAME
 * is no longer playing and starts the result music. OnExit clears the local high score after a
 * successful ranking send and stops the result sound.
 */
using UnityEngine;

public class Game_State_Result : State<GameController> {
	public enum STATE {
		WAIT = 0,
		READY,
		NUM
	}

	private STATE m_State;
	private int m_hSound;

	// 入る時
	public override void OnEnter() {
        bool newRecordFlag = false;

		// The count stops at 101: a value of 100 still passes the check and becomes 101, and after
		// that it no longer grows.
		if (CustomSaveData.save_field.resultCount <= 100) {
			++CustomSaveData.save_field.resultCount;
		}

        int score = GameController.instance.Score;
        // A review is requested only after a clear and only once. The flag is saved right away.
        if (!GameController.GameOverFlag && !CustomSaveData.save_field.reviewFlag) {
            Native.goReview();
            CustomSaveData.save_field.reviewFlag = true;
            CustomSaveData.Save();
        }

        // Only normalHighScore sets newRecordFlag. localHighScore is tracked on its own and is
        // zeroed in OnExit after a successful ranking send.
        if (CustomSaveData.save_field.normalHighScore < score) {
            CustomSaveData.save_field.normalHighScore = score;
            newRecordFlag = true;
        }
        if (CustomSaveData.save_field.localHighScore < score) {
            CustomSaveData.save_field.localHighScore = score;       
        }
        
        ++GameController.GameCount;

		Native.TrackPageView("/S/" + score.ToString());

        if (!GameController.GameOverFlag) {
            // The result screen is built only when the shutter close runs its callback, using the
            // score and newRecordFlag captured here.
            Owner.ShutterObject.ShutterClose(() => App.UI.CreateResult(score.ToString(), Owner.GetClassList(score), newRecordFlag), 0.8f);
        }
        else {
            Owner.ShutterObject.ShutterClose(() => App.UI.CreateResult(score.ToString(), Owner.GetClassList(score), newRecordFlag), 0.8f);
        }

		// This Save also stores the play count and high scores changed above.
		CustomSaveData.save_field.totalScore += score;
		CustomSaveData.Save();

		// 実績関係
		if (CustomSaveData.save_field.resultCount >= 10) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_PLAY_10", 100.0f);
		}
		if (CustomSaveData.save_field.resultCount >= 50) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_PLAY_50", 100.0f);
		}
		if (CustomSaveData.save_field.resultCount >= 100) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_PLAY_100", 100.0f);
		}
		if (CustomSaveData.save_field.totalScore >= 100000) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_TOTAL_100000", 100.0f);
		}
		if (CustomSaveData.save_field.totalScore >= 500000) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_TOTAL_500000", 100.0f);
		}
		if (CustomSaveData.save_field.totalScore >= 1000000) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_TOTAL_1000000", 100.0f);
		}
		// Checking Count first keeps indices 4 and 5 in range when fewer stages were played.
		if ((Owner.ScoreList.Count >= 5) && (Owner.ScoreList[4] >= 5000)) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_STAGE5_5000", 100.0f);
		}
		if ((Owner.ScoreList.Count >= 6) && (Owner.ScoreList[5] >= 6000)) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_STAGE6_6000", 100.0f);
		}
		if (Owner.Score >= 20000) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_SCORE_20000", 100.0f);
		}
		if (!GameController.GameOverFlag) {
			Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(
				"YOUR_ACHIEVEMENT_ID_ALL_CLEAR", 100.0f);
		}

        m_hSound = App.Sound.PlaySE("RESULT");
		
        App.Sound.StopBGM(string.Empty, 1f, SoundManager.SOUND_KIND.BGM_00);
		m_State = STATE.WAIT;
	}

	// 出る時
	public override void OnExit() {
		// The local high score is cleared only after the ranking send succeeded.
		if (App.Ranking.IsSendSuccess) {	// ランキング送信に成功済み
			CustomSaveData.save_field.localHighScore = 0;
			PlayerPrefs.Save();
		}
        App.Sound.StopSE(m_hSound);
        m_hSound = 0;
    }

	// 毎フレーム
	private void Update() {
		switch (m_State) {
		case STATE.WAIT:
			ExecWait();
			break;
		}
	}

	/// <summary>
	/// Pins the camera at zero on every frame of the result screen.
	/// </summary>
	private void LateUpdate() {
        Owner.ApplyCamera(Vector3.zero, false);
	}

	private void ExecWait() {
		// Polls every frame until JNG_GAME stops. It then starts the result music once, and READY
		// leaves Update idle.
		if (!App.Sound.CheckPlay("JNG_GAME")) {
            App.Sound.PlayBGM("RESULT_BGM", 1f, SoundManager.SOUND_KIND.BGM_00);
			m_State = STATE.READY;
		}
	}
}
