using UnityEngine;

/// <summary>
/// Base of the serialized data tables (ScriptableObject assets loaded from Resources).
/// </summary>
public class DataClassBase : ScriptableObject {
}
