/*
 * Empty MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class StageResult: MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}
	
}
