/*
 * Clears the owner's score list on entry, then on its first frame requests a change to
 * MONSTER_APPEARANCE.
 */
using UnityEngine;

public class Game_State_Init : State<GameController> {

	// 入る時
	public override void OnEnter() {
        Owner.ScoreList.Clear();
	}

	// 出る時
	public override void OnExit() {
	}

	// 毎フレーム
	private void Update () {
		Owner.ChangeState(GameController.STATE.MONSTER_APPEARANCE);
	}
}
