using UnityEngine;

/// <summary>
/// サウンド一覧：キー、AudioClip の Resources パス、音量
/// </summary>
public class SoundList : DataClassBase {
	[System.Serializable]
	public class InnerClass {
		[SerializeField]
		private string m_Key = string.Empty;
		[SerializeField]
		private string m_Clip = string.Empty;
		[SerializeField]
		private float m_Volume = 1.0f;
		public string Key {
			get { return this.m_Key; }
		}
		public string Clip {
			get { return this.m_Clip; }
		}
		public float Volume {
			get { return this.m_Volume; }
		}
	}

	[SerializeField]
	private InnerClass[] m_Param = null;

	public InnerClass[] Param {
		get { return this.m_Param; }
	}
}
