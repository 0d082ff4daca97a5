/*
 * Tests of an equipment scene built fresh by Program.BuildEquipmentScene. Starting the hero equips
 * an item looked up by ID, logs an unresolvable ID and removes the EquipItems component. A button
 * click equips a random item from the first database. Clicks move items between storage slots,
 * equipment slots and the static UIItemSlot.draggedItem hand. An attach point swaps child models
 * by prefab.
 */
using UnityEngine;
using Xunit;

public class EquipmentTests
{
    [Fact]
    public void EquipItemsEquipsKnownIdsAndLeaves()
    {
        Program.EquipmentScene scene = Program.BuildEquipmentScene();
        InvBaseItem known = InvDatabase.FindByID(3);
        Assert.Null(scene.hero.GetComponent<InvEquipment>());

        // Start is sent by name and its console output captured, because the unknown ID is
        // reported only as log text.
        string log = Log.Of(() => scene.hero.SendMessage("Start"));
        InvGameItem item = scene.hero.GetComponent<InvEquipment>().GetItem(known.slot);
        Assert.Same(known, item.baseItem);
        // Quality and level are checked against ranges, with level bounded by the base item's min
        // and max item level.
        Assert.InRange((int)item.quality, 0, 11);
        Assert.InRange(item.itemLevel, known.minItemLevel, known.maxItemLevel);
        Assert.Contains("Can't resolve the item ID of 99", log);
        Assert.Null(scene.hero.GetComponent<EquipItems>());
    }

    [Fact]
    public void EquipRandomItemEquipsAnItemOfTheFirstDatabase()
    {
        Program.EquipmentScene scene = Program.BuildEquipmentScene();
        scene.button.gameObject.SendMessage("OnClick");
        // Any item of the first database passes, as long as the equipment holds that exact base
        // item in its slot.
        Assert.Contains(InvDatabase.list[0].items, baseItem => scene.equipment.GetItem(baseItem.slot)?.baseItem == baseItem);

        scene = Program.BuildEquipmentScene();
        // With equipment null the click must run without throwing; nothing else is asserted.
        scene.button.equipment = null;
        scene.button.gameObject.SendMessage("OnClick");
        scene.button.equipment = scene.equipment;
        // With the first database's item list emptied, a click must leave all four slots empty.
        InvDatabase.list[0].items.Clear();
        scene.button.gameObject.SendMessage("OnClick");
        Assert.Null(scene.equipment.GetItem(InvBaseItem.Slot.Head));
        Assert.Null(scene.equipment.GetItem(InvBaseItem.Slot.Body));
        Assert.Null(scene.equipment.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Null(scene.equipment.GetItem(InvBaseItem.Slot.Shield));
    }

    [Fact]
    public void ClicksMoveItemsBetweenStorageEquipmentAndHand()
    {
        Program.EquipmentScene scene = Program.BuildEquipmentScene();
        InvGameItem stored = new InvGameItem(2, InvDatabase.FindByID(2));
        InvGameItem worn = new InvGameItem(2, InvDatabase.FindByID(2));
        scene.storage.Replace(0, stored);
        scene.equipment.Replace(InvBaseItem.Slot.Body, worn);

        // Clicking an empty storage slot with an empty hand leaves the hand empty.
        scene.storageSlots[1].gameObject.SendMessage("OnClick");
        Assert.Null(UIItemSlot.draggedItem);
        scene.storageSlots[0].gameObject.SendMessage("OnClick");
        Assert.Same(stored, UIItemSlot.draggedItem);
        Assert.Null(scene.storage.GetItem(0));
        // Equipment slot 1 is the Body slot here, so clicking it with the stored item in hand
        // swaps it with the worn one.
        scene.equipmentSlots[1].gameObject.SendMessage("OnClick");
        Assert.Same(stored, scene.equipment.GetItem(InvBaseItem.Slot.Body));
        Assert.Same(worn, UIItemSlot.draggedItem);

        // Clicks on slots whose storage or equipment is null leave the worn item in hand and put
        // nothing into storage.
        scene.storageSlots[1].storage = null;
        scene.storageSlots[1].gameObject.SendMessage("OnClick");
        scene.equipmentSlots[2].equipment = null;
        scene.equipmentSlots[2].gameObject.SendMessage("OnClick");
        Assert.Same(worn, UIItemSlot.draggedItem);
        Assert.Null(scene.storage.GetItem(1));
    }

    [Fact]
    public void AttachKeepsReplacesOrRemovesTheModel()
    {
        Program.EquipmentScene scene = Program.BuildEquipmentScene();
        Transform point = scene.point.transform;
        // The model is parented at the point with zero local offset, so its world position equals
        // the point's.
        GameObject sword = scene.point.Attach(scene.prefabs[0]);
        Assert.Same(point, sword.transform.parent);
        Assert.Equal(Vector3.zero, sword.transform.localPosition);
        Assert.Equal(point.position, sword.transform.position);
        // Attaching the same prefab again returns the existing model instead of a new one.
        Assert.Same(sword, scene.point.Attach(scene.prefabs[0]));

        // A different prefab replaces the old child, and children are found by the prefab names
        // "Sword" and "Axe".
        GameObject axe = scene.point.Attach(scene.prefabs[1]);
        Assert.Null(point.Find("Sword"));
        Assert.Same(axe.transform, point.Find("Axe"));

        // Attaching null removes the current model.
        scene.point.Attach(null);
        Assert.Null(point.Find("Axe"));
    }
}
