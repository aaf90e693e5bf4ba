// Replacement for NGUI's inventory example classes (outside code), written from this game's callers: items, databases, equipment and item slots.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head, Hands, Feet, Trinket }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Junk, Poor, Cracked, Plain, Common, Sound, Fine, Good, Rare, Heroic, Mythic, Perfect }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem (int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem> ();

	/// <summary>
	/// The databases on the active objects of the scene.
	/// </summary>
	public static InvDatabase[] list { get { return Engine.All<InvDatabase> ().ToArray (); } }

	public static InvBaseItem FindByID (int id)
	{
		return list.SelectMany (d => d.items).FirstOrDefault (i => i.id == id);
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem> ();

	/// <summary>
	/// Puts the item into its own slot and returns what was there.
	/// </summary>
	public InvGameItem Equip (InvGameItem item)
	{
		return Replace (item.baseItem.slot, item);
	}

	/// <summary>
	/// Returns the slot's previous item; an item made for another slot is not taken and comes back.
	/// </summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) {
			return item;
		}
		InvGameItem previous = GetItem (slot);
		equipped [slot] = item;
		return previous;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		return equipped.TryGetValue (slot, out InvGameItem item) ? item : null;
	}
}

/// <summary>
/// A slot that shows its item and, on a click, swaps it with the item the cursor holds.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UISprite icon;

	/// <summary>
	/// The item the cursor holds.
	/// </summary>
	public static InvGameItem held;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace (InvGameItem item);

	void OnClick ()
	{
		held = Replace (held);
	}

	void Update ()
	{
		if (icon != null) {
			icon.spriteName = observedItem == null ? null : observedItem.baseItem.name;
		}
	}
}
