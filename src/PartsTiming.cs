/*
 * Animates the connecting line shown while a part revolves. Every 0.08 s it steps through three
 * textures taken from GameController, and it starts at a random frame so that lines do not flicker
 * in sync. PartBase calls SetVisible, SetPosition and SetSettings to show, place and style the
 * line.
 */
using UnityEngine;

public class PartsTiming : MonoBehaviour {

	public const int AnimIndex = 3;
	public const float AnimTime = 0.08f;
	
	private float Timing = 0.1f;
	
	private LineRenderer m_LineRender;
	private float m_Time;
	private bool m_Flag = true;
	
	private int m_AnimIndex;
	private float m_AnimTime;
	private bool m_AnimFlag;

	private Color m_StartColor = new Color(0.3f, 0, 0, 1);
	private Color m_EndColor = new Color(1, 1, 0.3f, 0);
	
	// Use this for initialization
	void Awake ()
	{
		m_LineRender = gameObject.GetComponent<LineRenderer>();
		// The int form of Random.Range excludes the max, so the start is 0, 1 or 2.
		m_AnimIndex = Random.Range(0, AnimIndex);
		m_AnimTime = 0.0f;
		m_AnimFlag = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_AnimTime += Time.deltaTime;
		
		if(m_AnimTime >= AnimTime) {
			// Resetting to 0 drops any overshoot, so a frame can last slightly longer than 0.08 s.
			m_AnimTime = 0.0f;
			m_AnimIndex++;
			
			if(m_AnimIndex >= AnimIndex) {
				m_AnimIndex = 0;
			}
		}
		
		UpdateAnim();
	}
	
	public void SetPosition(int index, Vector3 pos) {
		m_LineRender.SetPosition(index, pos);
	}
	
	public void SetAnimFlag(bool flag) {
		   m_AnimFlag = flag;
	}
	
	public void UpdateAnim() {
		Texture tex = null;
		if(m_AnimIndex == 0) {
			tex = GameController.instance.GattaiDengekiTexture01;
		} else if(m_AnimIndex == 1) {
			tex = GameController.instance.GattaiDengekiTexture02;
		} else {
			tex = GameController.instance.GattaiDengekiTexture03;
		}
		m_LineRender.material.mainTexture = tex; 
	}

	public void SetVisible(bool visible) {
		m_LineRender.enabled = visible;
	}

	public void SetSettings(GameController.RESULT result) {
		// Any other result, such as NONE, keeps the previous color and width.
		if(result == GameController.RESULT.PERFECT) {
			m_LineRender.SetColors(Color.yellow,Color.yellow);
			m_LineRender.SetWidth(250,250);
		} 
		if(result == GameController.RESULT.GREAT) {
			m_LineRender.SetColors(Color.blue,Color.blue);
			m_LineRender.SetWidth(125,125);
		}
		if(result == GameController.RESULT.GOOD) {
			m_LineRender.SetColors(Color.green,Color.green);
			m_LineRender.SetWidth(50,50);
		}
	}
}
