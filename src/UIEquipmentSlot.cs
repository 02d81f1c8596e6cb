using UnityEngine;

/// <summary>
/// Inventory slot corresponding to a specific piece of equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Equipment slot is what's being observed.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// With no equipment assigned the slot shows as empty.
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Retrieve the item from its source slot.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the same item is handed back, so nothing is swapped.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
