/*
 * Passes straight through: entering immediately requests a change to the READY_GO state.
 */
using UnityEngine;

public class Game_State_Tutorial : State<GameController> {

	// 入る時
	public override void OnEnter () {
		Owner.ChangeState(GameController.STATE.READY_GO);
	}

	// 出る時
	public override void OnExit () {
	}

	// 毎フレーム
	private void Update () {
	}
}
