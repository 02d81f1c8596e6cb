using UnityEngine;

/// <summary>
/// Inventory slot corresponding to a specific slot in storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// Storage slot is what's being observed.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// With no storage assigned the slot shows as empty.
			return (storage != null) ? storage.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Retrieve the item from its source slot.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without storage the same item is handed back, so nothing is swapped.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
