using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script contains a simplistic inventory equipment management system.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Create an instance of GameItem, resolve its base item reference, and equip it.
	/// </summary>

	void OnClick ()
	{
		if (equipment == null) return;

		// Uses only the first database, which must exist or this throws.
		List<InvBaseItem> bis = InvDatabase.list[0].items;
		if (bis.Count == 0) return;

		int maxQuality = 12;

		// Purely random selection -- works only if all items in the database are equippable
		int index = Random.Range(0, bis.Count);
		InvBaseItem bi = bis[index];
		// The list index is used as the item ID, so this only matches when IDs in the first
		// database equal their positions.
		InvGameItem gi = new InvGameItem(index, bi);
		
		// Randomize the item's level and quality
		gi.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(gi);
	}
}
