/*
 * Passes straight through: entering immediately requests a change to the TUTORIAL state.
 */
using UnityEngine;

public class Game_State_LookParts : State<GameController> {

	// 入る時
	public override void OnEnter() {
		Owner.ChangeState(GameController.STATE.TUTORIAL);
	}

	// 出る時
	public override void OnExit() {
    }

    // 毎フレーム
    private void Update() {
	}
}
