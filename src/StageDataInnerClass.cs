using UnityEngine;

/// <summary>
/// One wave of a stage: the press timing, the grade margins, the score and the parts that combine.
/// </summary>
[System.Serializable]
public class StageDataInnerClass {
	[SerializeField]
	private float m_CorrectTiming;
	[SerializeField]
	private float m_PerfectMargin;
	[SerializeField]
	private float m_GreatMargin;
	[SerializeField]
	private float m_GoodMargin;
	[SerializeField]
	private float m_MoveLength;
	[SerializeField]
	private int m_Score;
	[SerializeField]
	private string[] m_PartsName = null;
	[SerializeField]
	private Vector3[] m_PartsPosition = null;
	[SerializeField]
	private Vector3[] m_PartsFirstPosition = null;
	[SerializeField]
	private Vector3[] m_PartsOutPosition = null;

	public float CorrectTiming {
		get { return this.m_CorrectTiming; }
	}
	public float PerfectMargin {
		get { return this.m_PerfectMargin; }
	}
	public float GreatMargin {
		get { return this.m_GreatMargin; }
	}
	public float GoodMargin {
		get { return this.m_GoodMargin; }
	}
	public float MoveLength {
		get { return this.m_MoveLength; }
	}
	public int Score {
		get { return this.m_Score; }
	}
	public string[] PartsName {
		get { return this.m_PartsName; }
	}
	public Vector3[] PartsPosition {
		get { return this.m_PartsPosition; }
	}
	public Vector3[] PartsFirstPosition {
		get { return this.m_PartsFirstPosition; }
	}
	public Vector3[] PartsOutPosition {
		get { return this.m_PartsOutPosition; }
	}
}
