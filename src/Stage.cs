using UnityEngine;

/// <summary>
/// Placeholder component; UpdateStage currently does nothing.
/// </summary>
public class Stage : MonoBehaviour{
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void UpdateStage() {
    }
}
