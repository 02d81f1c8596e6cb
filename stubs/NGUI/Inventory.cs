// Stands in for the UI kit (NGUI): its inventory example classes (item data, item database, equipment,
// storage and the item slot base class that src/UIEquipmentSlot.cs and src/UIStorageSlot.cs derive from).
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket, _LastDoNotUse }

	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public GameObject attachment;
	public Color color = Color.white;
	public UIAtlas iconAtlas;
	public string iconName = "";
}

[System.Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary, _LastDoNotUse }

	[SerializeField] int mBaseItemID = 0;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	InvBaseItem mBaseItem;

	public int baseItemID { get { return mBaseItemID; } }
	public InvBaseItem baseItem { get { if (mBaseItem == null) mBaseItem = InvDatabase.FindByID(baseItemID); return mBaseItem; } }
	public string name { get { return baseItem == null ? null : quality.ToString() + " " + baseItem.name; } }

	public Color color
	{
		get
		{
			switch (quality)
			{
				case Quality.Broken: return new Color(0.4f, 0.2f, 0.2f);
				case Quality.Cursed: return Color.red;
				case Quality.Damaged: return new Color(0.4f, 0.4f, 0.4f);
				case Quality.Worn: return new Color(0.7f, 0.7f, 0.7f);
				case Quality.Sturdy: return Color.white;
				case Quality.Polished:
				case Quality.Improved: return new Color(0.6f, 0.8f, 0.6f);
				case Quality.Crafted:
				case Quality.Superior: return new Color(0.4f, 0.6f, 1f);
				case Quality.Enchanted:
				case Quality.Epic: return new Color(0.6f, 0.4f, 1f);
				default: return new Color(1f, 0.5f, 0f);
			}
		}
	}

	public InvGameItem(int id, InvBaseItem bi) { mBaseItemID = id; mBaseItem = bi; }
}

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mList = new List<InvDatabase>();
	static bool mIsDirty = true;

	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list
	{
		get
		{
			if (mIsDirty)
			{
				mIsDirty = false;
				foreach (var db in NGUITools.FindActive<InvDatabase>()) if (db != null && !mList.Contains(db)) mList.Add(db);
			}
			return mList.ToArray();
		}
	}

	void OnEnable() { if (!mList.Contains(this)) mList.Add(this); }
	void OnDisable() { mList.Remove(this); }

	InvBaseItem GetItem(int id16)
	{
		foreach (var item in items) if (item.id16 == id16) return item;
		return null;
	}

	static InvDatabase GetDatabase(int dbID)
	{
		foreach (var db in list) if (db.databaseID == dbID) return db;
		return null;
	}

	public static InvBaseItem FindByID(int id32)
	{
		InvDatabase db = GetDatabase((id32 >> 16));
		return db != null ? db.GetItem(id32 & 0xFFFF) : null;
	}
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems;
	InvAttachmentPoint[] mAttachments;

	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvBaseItem baseItem = item != null ? item.baseItem : null;
		if (slot == InvBaseItem.Slot.None) { if (item != null) Debug.LogWarning("Can't equip \"" + item.name + "\" because it doesn't specify an item slot"); return item; }
		if (baseItem != null && baseItem.slot != slot) return item;

		if (mItems == null) mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];
		InvGameItem prev = mItems[(int)slot - 1];
		mItems[(int)slot - 1] = item;

		if (mAttachments == null) mAttachments = GetComponentsInChildren<InvAttachmentPoint>();
		foreach (var ip in mAttachments)
		{
			if (ip.slot != slot) continue;
			GameObject go = ip.Attach(baseItem != null ? baseItem.attachment : null);
			if (baseItem != null && go != null)
			{
				Renderer ren = NGUITools.Peek<Renderer>(go);
				if (ren != null) ren.material.color = baseItem.color;
			}
		}
		return prev;
	}

	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null) return null;
		InvBaseItem baseItem = item.baseItem;
		if (baseItem != null) return Replace(baseItem.slot, item);
		Debug.LogWarning("Can't resolve the item ID of " + item.baseItemID);
		return item;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		if (slot == InvBaseItem.Slot.None || mItems == null) return null;
		int index = (int)slot - 1;
		return index < mItems.Length ? mItems[index] : null;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	public int maxRows = 4;
	public int maxColumns = 4;
	public GameObject template;
	public int spacing = 128;
	public int padding = 10;

	List<InvGameItem> mItems = new List<InvGameItem>();

	public List<InvGameItem> items { get { while (mItems.Count < maxItemCount) mItems.Add(null); return mItems; } }

	public InvGameItem GetItem(int slot) { return slot >= 0 && slot < items.Count ? mItems[slot] : null; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot >= 0 && slot < items.Count)
		{
			InvGameItem prev = mItems[slot];
			mItems[slot] = item;
			return prev;
		}
		return item;
	}

	void Start()
	{
		if (template == null) return;
		int count = 0;
		for (int y = 0; y < maxRows; ++y)
		{
			for (int x = 0; x < maxColumns; ++x)
			{
				GameObject go = NGUITools.AddChild(gameObject, template);
				go.transform.localPosition = new Vector3(padding + (x + 0.5f) * spacing, -padding - (y + 0.5f) * spacing, 0f);
				UIStorageSlot slot = go.GetComponent<UIStorageSlot>();
				if (slot != null) { slot.storage = this; slot.slot = count; }
				if (++count >= maxItemCount) return;
			}
		}
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	public UISprite icon;
	public UIWidget background;
	public UILabel label;
	public AudioClip grabSound;
	public AudioClip placeSound;
	public AudioClip errorSound;

	InvGameItem mItem;
	string mText = "";
	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	/// <summary>
	/// Empty in this stub, so hovering over a slot shows nothing. NGUI's UIItemSlot builds a
	/// description of the held item and shows it through UITooltip, or hides the tooltip when there
	/// is no item.
	/// </summary>
	void OnTooltip(bool show) { }

	void OnClick()
	{
		if (mDraggedItem != null) OnDrop(null);
		else if (mItem != null)
		{
			mDraggedItem = Replace(null);
			if (mDraggedItem != null) NGUITools.PlaySound(grabSound);
			UpdateCursor();
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (mDraggedItem == null && mItem != null)
		{
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
			mDraggedItem = Replace(null);
			NGUITools.PlaySound(grabSound);
			UpdateCursor();
		}
	}

	void OnDrop(GameObject go)
	{
		InvGameItem item = Replace(mDraggedItem);
		if (item == mDraggedItem) NGUITools.PlaySound(errorSound);
		else if (item != null) NGUITools.PlaySound(grabSound);
		else NGUITools.PlaySound(placeSound);
		mDraggedItem = item;
		UpdateCursor();
	}

	/// <summary>
	/// Empty in this stub, so the cursor never shows the dragged item. NGUI's version sets UICursor
	/// to the dragged item's icon, or clears it when nothing is held.
	/// </summary>
	void UpdateCursor() { }

	void Update()
	{
		InvGameItem i = observedItem;
		if (mItem != i)
		{
			mItem = i;
			InvBaseItem baseItem = i != null ? i.baseItem : null;
			if (label != null)
			{
				string text = i != null ? i.name : null;
				if (string.IsNullOrEmpty(mText)) mText = label.text;
				label.text = text != null ? text : mText;
			}
			if (icon != null)
			{
				if (baseItem == null || baseItem.iconAtlas == null) icon.enabled = false;
				else { icon.atlas = baseItem.iconAtlas; icon.spriteName = baseItem.iconName; icon.enabled = true; icon.MakePixelPerfect(); }
			}
			if (background != null) background.color = i != null ? i.color : Color.white;
		}
	}
}
