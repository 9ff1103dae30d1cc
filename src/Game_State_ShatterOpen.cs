/*
 * Passes straight through: entering immediately requests a change to the LOOK_PARTS state.
 */
using UnityEngine;

public class Game_State_ShatterOpen : State<GameController> {

	// 入る時
	public override void OnEnter () {
		Owner.ChangeState(GameController.STATE.LOOK_PARTS);
	}

	// 出る時
	public override void OnExit () {
	}

	// 毎フレーム
	private void Update () {
	}
}
