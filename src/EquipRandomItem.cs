using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Example script used to quickly and easily test the equipment code.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// If no equipment was specified, do nothing
		if (equipment == null) return;

		// If no items have been configure, do nothing
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		// Pick a random base item
		int qualityChoices = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];

		// Create a new item and equip it
		InvGameItem item = new InvGameItem(index, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityChoices);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
