/*
 * On click, equips a random item from the first item database with a random quality and a level
 * from the item's range.
 */
using UnityEngine;

/// <summary>
/// Equip a random item every time the object gets clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		// The int overload of Random.Range excludes the maximum, so quality runs from 0 to 11.
		int q = 12;

		int id = Random.Range(0, items.Count);
		// The list index picked here also serves as the item id.
		InvBaseItem bi = items[id];
		InvGameItem item = new InvGameItem(id, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, q);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
