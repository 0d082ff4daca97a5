using UnityEngine;

/// <summary>
/// NGUI Example: Storage slot is capable of sending and receiving items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// With no storage set, the slot shows no item.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage, the item is handed back unchanged, so nothing is taken.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
