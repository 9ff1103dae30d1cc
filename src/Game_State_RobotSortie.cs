/*
 * Passes straight through: entering immediately requests a change to the SHATTER_OPEN state.
 */
using UnityEngine;

public class Game_State_RobotSortie : State<GameController> {

	// 入る時
	public override void OnEnter() {
		Owner.ChangeState(GameController.STATE.SHATTER_OPEN);
	}

	// 出る時
	public override void OnExit() {
	}

	// 毎フレーム
	private void Update () {
	}

}
