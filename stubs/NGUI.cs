// Stand-in for NGUI's example inventory system and NGUITools: only the calls this game makes.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	public int id;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvDatabase : MonoBehaviour
{
	// Every database that has woken up, in that order.
	public static List<InvDatabase> list = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	void Awake()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	// Searches the items of all live databases; null when no item has that id.
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
		{
			if (db == null) continue;
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		}
		return null;
	}
}

public class InvGameItem
{
	public enum Quality
	{
		Broken, Cursed, Damaged, Worn, Sturdy, Polished,
		Improved, Crafted, Superior, Enchanted, Epic, Legendary,
	}

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		baseItemID = id;
		baseItem = bi;
	}

	public int baseItemID { get; private set; }
	public InvBaseItem baseItem { get; private set; }
}

public class InvEquipment : MonoBehaviour
{
	// One place per slot after None.
	InvGameItem[] items = new InvGameItem[7];

	// Puts the item in its base item's slot and returns the one it replaced, or null. An item
	// without a base item or with slot None is not worn and is handed back.
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None)
			return item;
		int i = (int)item.baseItem.slot - 1;
		InvGameItem old = items[i];
		items[i] = item;
		return old;
	}
}

public static class NGUITools
{
	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
