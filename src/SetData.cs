using UnityEngine;

/// <summary>
/// ロボット設定：ロボット名とコアパーツの名前、位置
/// </summary>
public class SetData : DataClassBase {
	[System.Serializable]
	public class InnerClass {
		[SerializeField]
		private string m_RobotName = string.Empty;
		[SerializeField]
		private string m_PartCoreName = string.Empty;
		[SerializeField]
		private Vector3 m_PartCorePosition;
		public string RobotName {
			get { return this.m_RobotName; }
		}
		public string PartCoreName {
			get { return this.m_PartCoreName; }
		}
		public Vector3 PartCorePosition {
			get { return this.m_PartCorePosition; }
		}
	}

	[SerializeField]
	private InnerClass[] m_Param = null;

	public InnerClass[] Param {
		get { return this.m_Param; }
	}
}
