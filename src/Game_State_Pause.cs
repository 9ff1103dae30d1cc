/*
 * An empty state with no behaviour on entry, on exit or per frame.
 */
using UnityEngine;

public class Game_State_Pause : State<GameController> {

	// 入る時
	public override void OnEnter () {
	}

	// 出る時
	public override void OnExit () {
	}

	// 毎フレーム
	private void Update () {
	}
}
