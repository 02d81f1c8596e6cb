/*
 * On Start, equips each listed item ID onto this object's InvEquipment, adding one if missing.
 * Each item gets a random quality and level, then the component removes itself.
 */
using UnityEngine;

/// <summary>
/// Simple example of equipping some random items on Start.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment ie = GetComponent<InvEquipment>();
			if (ie == null) ie = gameObject.AddComponent<InvEquipment>();

			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int key = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(key);

				if (bi != null)
				{
					InvGameItem rndItem = new InvGameItem(key, bi);
					// Integer Random.Range excludes its upper bound, so quality is a value from 0
					// through 11.
					rndItem.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					rndItem.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					ie.Equip(rndItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + key);
			}
		}
		// This runs even when no IDs are listed, so the component is gone after its first Start
		// either way.
		Destroy(this);
	}
}
