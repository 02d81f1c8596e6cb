/*
 * On click, equips a random item from the first database list into the assigned equipment, with
 * random quality and level.
 */
using UnityEngine;

/// <summary>
/// Simple example of equipping a random item on click.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		var list = InvDatabase.list[0].items;
		if (list.Count == 0) return;

		int qualityCount = 12;

		// The random list index is also passed to InvGameItem as the item key.
		int key = Random.Range(0, list.Count);
		InvBaseItem bi = list[key];

		InvGameItem rndItem = new InvGameItem(key, bi);
		rndItem.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		rndItem.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(rndItem);
	}
}
