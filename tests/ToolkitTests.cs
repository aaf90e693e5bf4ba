using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class ToolkitTests : GameTest
{
	/// <summary>
	/// The level range 3 to 5 is what the InRange check below tests, because equipping rolls a
	/// level inside it.
	/// </summary>
	static readonly InvBaseItem sword = new InvBaseItem { id = 1, name = "sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 5 };
	static readonly InvBaseItem shield = new InvBaseItem { id = 2, name = "shield", slot = InvBaseItem.Slot.Shield };

	[Fact]
	public void InventoryScriptsEquipAndSwapItems ()
	{
		new GameObject ("Items").AddComponent<InvDatabase> ().items = new List<InvBaseItem> { sword, shield };
		var hero = new GameObject ("Hero");
		// ID 99 matches no database entry, so it should produce a warning rather than an item.
		hero.AddComponent<EquipItems> ().itemIDs = new[] { 1, 99 };
		// One frame lets EquipItems run, add an InvEquipment and then remove itself, as the
		// assertions below expect.
		Frames (1);
		var equipment = hero.GetComponent<InvEquipment> ();
		InvGameItem equipped = equipment.GetItem (InvBaseItem.Slot.Weapon);
		Assert.Same (sword, equipped.baseItem);
		Assert.InRange (equipped.itemLevel, 3, 5);
		Assert.True (Said ("warning: Can't resolve the item ID of 99"));
		Assert.Null (hero.GetComponent<EquipItems> ());

		var button = new GameObject ("Button").AddComponent<EquipRandomItem> ();
		button.equipment = new GameObject ("Other").AddComponent<InvEquipment> ();
		// A random pick can be either item, so the check below accepts a filled weapon slot or
		// shield slot.
		button.gameObject.SendMessage ("OnClick");
		Assert.True (button.equipment.GetItem (InvBaseItem.Slot.Weapon) != null || button.equipment.GetItem (InvBaseItem.Slot.Shield) != null);

		var slot = new GameObject ("Slot").AddComponent<UIEquipmentSlot> ();
		slot.equipment = equipment;
		slot.slot = InvBaseItem.Slot.Weapon;
		slot.icon = slot.gameObject.AddComponent<UISprite> ();
		var other = new InvGameItem (1, sword);
		// Clicking the slot swaps the held item with the equipped one, and a second click swaps
		// them back.
		UIItemSlot.held = other;
		slot.gameObject.SendMessage ("OnClick");
		Assert.Same (equipped, UIItemSlot.held);
		Assert.Same (other, equipment.GetItem (InvBaseItem.Slot.Weapon));
		// The icon only shows the sword name after a frame has passed.
		Frames (1);
		Assert.Equal ("sword", slot.icon.spriteName);
		slot.gameObject.SendMessage ("OnClick");
		Assert.Same (other, UIItemSlot.held);
		Assert.Same (equipped, equipment.GetItem (InvBaseItem.Slot.Weapon));
		// A shield does not fit the weapon slot, so the click leaves it held.
		UIItemSlot.held = new InvGameItem (2, shield);
		slot.gameObject.SendMessage ("OnClick");
		Assert.Same (shield, UIItemSlot.held.baseItem);
		// held is static, so clearing it keeps this state out of other tests.
		UIItemSlot.held = null;
	}

	[Fact]
	public void UtilStringsTrimAndEscape ()
	{
		// Null input returns an empty string, the same as empty input.
		Assert.Equal ("", UtilStrings.TrimSpace (null));
		Assert.Equal ("", UtilStrings.TrimSpace (""));
		Assert.Equal ("a b", UtilStrings.TrimSpace ("  a b "));
		Assert.Equal ("a&apos;b&quot;c&amp;d", UtilStrings.ReplaceUnsafeChars ("a'b\"c&d"));
	}
}
