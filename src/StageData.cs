using UnityEngine;

/// <summary>
/// ステージデータ：ウエーブごとのタイミングとパーツ配置
/// </summary>
public class StageData : DataClassBase {
	[SerializeField]
	private StageDataInnerClass[] m_Param = null;

	public StageDataInnerClass[] Param {
		get { return this.m_Param; }
	}
}
