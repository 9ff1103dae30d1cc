/*
 * Empty data class deriving from DataClassBase with one parameterless constructor.
 */
using UnityEngine;

public class NormalStageData : DataClassBase
{
	public NormalStageData(){}
}
