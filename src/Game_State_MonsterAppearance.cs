/*
 * Passes straight through: entering immediately requests a change to the ROBOT_SORTIE state and
 * does no per-frame work.
 */
using UnityEngine;

public class Game_State_MonsterAppearance : State<GameController> {

	// 入る時
	public override void OnEnter () {
		Owner.ChangeState(GameController.STATE.ROBOT_SORTIE);
	}

	// 出る時
	public override void OnExit () {
	}

	// 毎フレーム
	private void Update () {
	}
}
