using UnityEngine;

public class Wave : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    /// <summary>
    /// Does nothing as written.
    /// </summary>
    public void UpdateWave()
    {

    }
}
