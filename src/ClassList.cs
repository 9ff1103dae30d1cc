/*
 * Serializable data that holds an array of entries, each pairing a class name with an integer
 * score. Param has only a getter, so the array reference cannot be swapped through it, but its
 * entries can still be changed.
 */
using UnityEngine;

public class ClassList : DataClassBase {
	[System.Serializable]
	public class InnerClass {
		[SerializeField]
		private int m_Score;
		[SerializeField]
		private string m_ClassName = string.Empty;
		public string ClassName {
			get { return this.m_ClassName; }
			set { this.m_ClassName = value; }
		}
		public int Score {
			get { return this.m_Score; }
			set { this.m_Score = value; }
		}
	}

	[SerializeField]
	private InnerClass[] m_Param = null;

	public InnerClass[] Param {
		get { return this.m_Param; }
	}
}
