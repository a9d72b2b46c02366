/*
 * Tracks owned items, how many of each, which item sits in each equipment slot, and a credit
 * balance. Owned items live in a list with one entry per id, while quantities live in a dictionary
 * keyed by the NUItem object; AddItem, RemoveItem and ConsumeItem keep the two in step. Equipment
 * slots are a list searched by category or socket, with a separate dictionary from slot to item.
 * The constructor builds test data from NUItemDatabase.Instance, so that database must hold food01
 * to food06 and accessories01 to accessories10 when it runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class NUItemInventory : NUSingleton<NUItemInventory>
{
    private List<NUItem> items;
    private List<NUInventorySlot> equipmentSlots;
    /// <summary>
    /// Keys are slot objects compared by reference; a null value means the slot was cleared, while
    /// a slot with no key has never been filled.
    /// </summary>
    private Dictionary<NUInventorySlot, NUItem> equipedItems;
    /// <summary>
    /// Keyed by object reference, not id, so the same NUItem object must be passed to AddItem,
    /// ConsumeItem and GetItemAmount.
    /// </summary>
    private Dictionary<NUItem, int> itemCounts;
    /// <summary>
    /// AddCredits and SubractCredits accept any value, so the balance can go below zero or wrap on
    /// int overflow.
    /// </summary>
    private int _credits;

    public NUItemInventory()
    {
        items = new List<NUItem>();
        equipmentSlots = new List<NUInventorySlot>();
        equipedItems = new Dictionary<NUInventorySlot, NUItem>();
        itemCounts = new Dictionary<NUItem, int>();

        PopulateTestDataSet();
    }

    /// <summary>
    /// With the test data this lists blaster01 to blaster10, logs food01's count as 1 both times
    /// because ConsumeItem(food01, 2) is refused when 1 &lt; 2, then lists blaster01 twice for the
    /// two arm slots and once for r_arm.
    /// </summary>
    public void RunUnitTest()
    {
        Debug.Log("---------------------------");
        Debug.Log("--- INVENTORY UNIT TEST ---");
        Debug.Log("---------------------------");

        Debug.Log("---------------------------");
        Debug.Log("--- CATEGORY:ACCESSORIES---");
        Debug.Log("---------------------------");
        List<NUItem> accessoryItems = GetItemsByCategory("accessories");
        foreach (NUItem item in accessoryItems)
        {
            Debug.Log("-- Item Name " + item.name);
        }

        Debug.Log("---------------------------");
        Debug.Log("--- FOOD TEST           ---");
        Debug.Log("---------------------------");
        NUItem food01 = GetItemById("food01");
        Debug.Log("Number of " + food01.name + ":" + GetItemAmount(food01));
        ConsumeItem(food01, 2);
        Debug.Log("Number of " + food01.name + " - 2:" + GetItemAmount(food01));

        Debug.Log("---------------------------");
        Debug.Log("--- EQUIP TEST          ---");
        Debug.Log("---------------------------");
        List<NUItem> equippedAccessories = GetEquippedItemsByCagetory("accessories");
        foreach (NUItem item in equippedAccessories)
        {
            Debug.Log("-- Item Name " + item.name);
        }

        Debug.Log("---------------------------");
        Debug.Log("--- EQUIP TEST LEFT ARM ---");
        Debug.Log("---------------------------");
        NUItem rightArmItem = GetEquippedItemBySocket("r_arm");
        Debug.Log("-- Item Name " + rightArmItem.name);

    }

    public void PopulateTestDataSet()
    {
        // GetItemById returns the database's own objects, so the tag, name and id changes below
        // also alter the catalogue; food01's name becomes "food01" instead of "Banana" everywhere.
        NUItemDatabase db = NUItemDatabase.Instance;




        // Each id must exist in the database, otherwise the null result makes the next member
        // access throw NullReferenceException.
        NUItem food01 = db.GetItemById("food01");
        NUItem food02 = db.GetItemById("food02");
        NUItem food03 = db.GetItemById("food03");
        NUItem food04 = db.GetItemById("food04");
        NUItem food05 = db.GetItemById("food05");
        NUItem food06 = db.GetItemById("food06");



        // The "restaurant" tag is what GetItemsByTag and GetItemsByCategoryAndTag match for these
        // food items.
        food01.tags.Add("restaurant");
        food01.name = "food01";
        food01.id = "food01";

        food02.tags.Add("restaurant");
        food02.name = "food02";
        food02.id = "food02";

        food03.tags.Add("restaurant");
        food03.name = "food03";
        food03.id = "food03";

        food04.tags.Add("restaurant");
        food04.name = "food04";
        food04.id = "food04";

        food05.tags.Add("restaurant");
        food05.name = "food05";
        food05.id = "food05";

        food06.tags.Add("restaurant");
        food06.name = "food06";
        food06.id = "food06";



        AddItem(food01);
        AddItem(food02);
        AddItem(food03);
        AddItem(food04);
        AddItem(food05);
        AddItem(food06);




       
        NUItem blaster01 = db.GetItemById("accessories01");
        NUItem blaster02 = db.GetItemById("accessories02");
        NUItem blaster03 = db.GetItemById("accessories03");
        NUItem blaster04 = db.GetItemById("accessories04");
        NUItem blaster05 = db.GetItemById("accessories05");
        NUItem blaster06 = db.GetItemById("accessories06");
        NUItem blaster07 = db.GetItemById("accessories07");
        NUItem blaster08 = db.GetItemById("accessories08");
        NUItem blaster09 = db.GetItemById("accessories09");
        NUItem blaster10 = db.GetItemById("accessories10");


        blaster01.tags.Add("fun");
        blaster01.name = "blaster01";
        blaster01.id = "accessories01";

        blaster02.tags.Add("fun");
        blaster02.name = "blaster02";
        blaster02.id = "accessories02";

        blaster03.tags.Add("fun");
        blaster03.name = "blaster03";
        blaster03.id = "accessories03";

        blaster04.tags.Add("fun");
        blaster04.name = "blaster04";
        blaster04.id = "accessories04";

        blaster05.tags.Add("fun");
        blaster05.name = "blaster05";
        blaster05.id = "accessories05";

        blaster06.tags.Add("fun");
        blaster06.name = "blaster06";
        blaster06.id = "accessories06";

        blaster07.tags.Add("fun");
        blaster07.name = "blaster07";
        blaster07.id = "accessories07";

        blaster08.tags.Add("fun");
        blaster08.name = "blaster08";
        blaster08.id = "accessories08";

        blaster09.tags.Add("fun");
        blaster09.name = "blaster09";
        blaster09.id = "accessories09";

        blaster10.tags.Add("fun");
        blaster10.name = "blaster10";
        blaster10.id = "accessories10";



        AddItem(blaster01);
        AddItem(blaster02);
        AddItem(blaster03);
        AddItem(blaster04);
        AddItem(blaster05);
        AddItem(blaster06);
        AddItem(blaster07);
        AddItem(blaster08);
        AddItem(blaster09);
        AddItem(blaster10);

  


        // The slot must be in equipmentSlots before EquipItemBySocket, which only searches that
        // list; equipping first would return false and leave the slot empty.
        NUInventorySlot slotLeftArm = new NUInventorySlot();
        slotLeftArm.category = "accessories";
        slotLeftArm.id = "LeftArm";
        slotLeftArm.socket = "l_arm";
        equipmentSlots.Add(slotLeftArm);

        EquipItemBySocket(blaster01,  "l_arm");

        // This is the same database object again, so AddItem finds its id and raises blaster01's
        // count from 1 to 2 rather than adding a list entry.
        blaster01 = db.GetItemById("accessories01");
        AddItem(blaster01);

        NUInventorySlot slotRightArm = new NUInventorySlot();
        slotRightArm.category = "accessories";
        slotRightArm.id = "RightArm";
        slotRightArm.socket = "r_arm";
        equipmentSlots.Add(slotRightArm);

        // Both arm slots now hold the same blaster01 object.
        EquipItemBySocket(blaster01, "r_arm");


    }

    //Credits
    public int GetNumberOfCredits()
    {
        return _credits;
    }

    public void AddCredits(int credits)
    {
        _credits += credits;
    }

    public void SubractCredits(int credits)
    {
        _credits -= credits;
    }


    //Items
    public NUItem GetItemById(string id)
    {
        // Returns the first item with this id or null; AddItem keeps one list entry per id, so
        // there is at most one match.
        foreach (NUItem item in items)
        {
            if (item.id == id)
                return item;
        }

        return null;
    }

    /// <summary>
    /// Returns each owned item once per matching category entry, ignoring quantities, so an item
    /// held twice appears once.
    /// </summary>
    public List<NUItem> GetItemsByCategory(string category)
    {
        List<NUItem> retItems = new List<NUItem>();

        foreach (NUItem item in items)
        {
            foreach (string cat in item.categories)
            {
                if (category == cat)
                    retItems.Add(item);
            }
        }

        return retItems;
    }

    public List<NUItem> GetItemsByTag(string tag)
    {
        List<NUItem> retItems = new List<NUItem>();

        foreach (NUItem item in items)
        {
            foreach (string t in item.tags)
            {
                if (t == tag)
                    retItems.Add(item);
            }
        }

        return retItems;
    }

    /// <summary>
    /// Adds an item once per pair of matching category and matching tag; with the test data
    /// ("food", "restaurant") gives food01 to food06 once each.
    /// </summary>
    public List<NUItem> GetItemsByCategoryAndTag(string category, string tag)
    {
        List<NUItem> retItems = new List<NUItem>();

        foreach (NUItem item in items)
        {
            foreach (string cat in item.categories)
            {
                if (category == cat)
                {
                    foreach (string t in item.tags)
                    {
                        if (t == tag)
                            retItems.Add(item);
                    }
                }
            }
        }

        return retItems;
    }

    /// <summary>
    /// Counts list entries, not quantities: AddItem stores each id once, so this returns 0 or 1;
    /// GetItemAmount gives the stored quantity.
    /// </summary>
    public int GetNumberOfItemsByItemId(string id)
    {
        int count = 0;
        foreach (NUItem item in items)
        {
            if (item.id == id)
                count++;
        }
        return count;
    }

    /// <summary>
    /// Counts category matches across distinct owned items, ignoring quantities; with the test data
    /// "accessories" gives 10.
    /// </summary>
    public int GetNumberOfItemsByCategoryId(string id)
    {
        int count = 0;
        foreach (NUItem item in items)
        {
            foreach(string c in item.categories)
            {
                if (c == id)
                    count++;
            }
        }
        return count;
    }

    //Equipment
    public NUInventorySlot GetItemSlot(string category)
    {
        // Returns the first slot with this category, so with the two test slots "accessories"
        // always yields the left-arm slot, which was added first.
        foreach (NUInventorySlot slot in equipmentSlots)
        {
            if (slot.category == category)
                return slot;
        }

        return null;
    }

    /// <summary>
    /// Tries the item's categories in order and equips into the first slot found, overwriting any
    /// item there; returns false when the item is not owned or no category has a slot.
    /// </summary>
    public bool EquipeItemWithId(string id)
    {
        NUItem item = GetItemById(id);

        if (item != null)
        {
            foreach (string itemCategory in item.categories)
            {
                NUInventorySlot slot = GetItemSlot(itemCategory);
                if (slot != null)
                {
                    equipedItems[slot] = item;
                    return true;
                }
            }
        }

        return false;
    }

    public List<NUItem> GetEquippedItems()
    {
        List<NUItem> equipedItemsList = new List<NUItem>();
        foreach (NUInventorySlot slot in equipmentSlots)
        {
            // Every slot in equipmentSlots must already have a key in equipedItems, because the
            // dictionary indexer throws KeyNotFoundException for a missing key; cleared slots hold
            // null and are skipped.
            NUItem item = equipedItems[slot];
            if (item != null)
                equipedItemsList.Add(item);
        }

        return equipedItemsList;
    }

    public List<NUItem> GetEquippedItemsByCagetory(string category)
    {
        List<NUItem> equipedItemsList = new List<NUItem>();
        foreach (NUInventorySlot slot in equipmentSlots)
        {
           if(slot.category == category)
           {
                NUItem item = equipedItems[slot];
                if (item != null)
                    equipedItemsList.Add(item);
           }
           
        }

        return equipedItemsList;
    }

    /// <summary>
    /// Clears every slot with this socket by storing null rather than deleting the key, so later
    /// indexer reads still find an entry.
    /// </summary>
    public void RemoveEquippedItemBySocket(string id)
    {
        foreach (NUInventorySlot slot in equipmentSlots)
        {
            if (slot.socket == id)
            {
                equipedItems[slot] = null;
            }
        }
    }

    /// <summary>
    /// Returns the item in the first filled slot with this socket, or null when the socket is
    /// unknown or cleared; a slot that was never filled makes the indexer throw.
    /// </summary>
    public NUItem GetEquippedItemBySocket(string id)
    {
        foreach (NUInventorySlot slot in equipmentSlots)
        {
            if (slot.socket == id)
            {
                NUItem item = equipedItems[slot];
                if (item != null)
                    return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Stores the item in the first slot with this socket, replacing any item there, and returns
    /// false for an unknown socket; ownership and category are not checked.
    /// </summary>
    public bool EquipItemBySocket(NUItem item, string socketId)
    {
        foreach (NUInventorySlot equipSlot in equipmentSlots)
        {
            if (equipSlot.socket == socketId)
            {
                equipedItems[equipSlot] = item;                
                return true;
            }
        }

        return false;
    }

    static bool SlotCompareIdPredicate(NUInventorySlot slot, string socketId)
    {
        if (slot.socket == socketId)
            return true;

        return false;
    }

    //Consumables
    bool ItemExist(string itemId)
    {
        foreach (NUItem item in items)
        {
            if (item.id == itemId)
            {
                Debug.Log("found item");
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Existence is tested by id but the count is keyed by the object, so a repeat must pass the
    /// object first added; a repeat raises the count, for example from 1 to 2, without a new list
    /// entry.
    /// </summary>
    public void AddItem(NUItem item)
    {
        if (ItemExist(item.id))
        {
            itemCounts[item] = itemCounts[item] + 1;
        }
        else
        {
            items.Add(item);
            itemCounts.Add(item, 1);
        }
    }

    /// <summary>
    /// Drops the item and its whole count at once, whatever the quantity; ConsumeItem is the way to
    /// reduce a count partially.
    /// </summary>
    public void RemoveItem(NUItem item)
    {
        if (ItemExist(item.id))
        {
            items.Remove(item);            
        }
        if (itemCounts.ContainsKey(item))
        {
            itemCounts.Remove(item);
        }
    }

    /// <summary>
    /// Subtracts only after CanConsumeItem approves. At zero the item stays in items and
    /// itemCounts. Example: count 3, ConsumeItem(item, 2) leaves 1 and returns true, and a second
    /// call returns false.
    /// </summary>
    public bool ConsumeItem(NUItem item, int amount)
    {
        if (CanConsumeItem(item, amount))
        {
            itemCounts[item] = itemCounts[item] - amount;
            return true;
        }

        return false;
    }



    /// <summary>
    /// False for an item never added; a zero or negative amount passes whenever the item is
    /// present.
    /// </summary>
    public bool CanConsumeItem(NUItem item, int amount)
    {
        if (itemCounts.ContainsKey(item))
        {
            if (itemCounts[item] >= amount)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns 0 for an item never added, one removed by RemoveItem, and one consumed down to zero.
    /// </summary>
    public int GetItemAmount(NUItem item)
    {
        if (itemCounts.ContainsKey(item))
        {
            return itemCounts[item];
        }

        return 0;
    }

}
