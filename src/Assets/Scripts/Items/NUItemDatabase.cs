/*
 * Holds the in-memory item catalogue as one list and answers every lookup by walking that list
 * from the start. The constructor fills it with a fixed test set before any query can run, so
 * lookups see those eighteen items unless AddItemToDB or RemoveItemById changes the list. Items
 * are handed out by reference: a caller that edits a returned NUItem changes the catalogue entry
 * itself, which NUItemInventory's test setup does when it renames and tags items. No index is
 * kept, so cost grows with the list length.
 */
using System.Collections.Generic;
using UnityEngine;

public class NUItemDatabase : NUSingleton<NUItemDatabase>
{
    /// <summary>
    /// Insertion order matters: lookups by id return the first match, and category queries return
    /// items in this order.
    /// </summary>
    private List<NUItem> items;

    /// <summary>
    /// The list is created before PopulateTestDataSet because that method appends to it; swapping
    /// the two lines would throw NullReferenceException.
    /// </summary>
    public NUItemDatabase()
    {
        items = new List<NUItem>();
        PopulateTestDataSet();
    }

    /// <summary>
    /// With the test set this logs seven food names and then eleven accessory names, in insertion
    /// order.
    /// </summary>
    public void RunUnitTest()
    {
        Debug.Log("---------------------------");
        Debug.Log("--- ITEMDB UNIT TEST    ---");
        Debug.Log("---------------------------");

        Debug.Log("--- CATEGORY:FOOD       ---");
        Debug.Log("---------------------------");
        List<NUItem> foodItems = GetItemsByCategory("food");
        foreach (NUItem item in foodItems)
        {
            Debug.Log("-- Item Name " + item.name);
        }

        Debug.Log("---------------------------");
        Debug.Log("--- CATEGORY:ACCESSORIES---");
        Debug.Log("---------------------------");
        List<NUItem> accessoryItems = GetItemsByCategory("accessories");
        foreach (NUItem item in accessoryItems)
        {
            Debug.Log("-- Item Name " + item.name);
        }
    }

    /// <summary>
    /// Appends seven food items and eleven accessories items; calling it again appends a second
    /// copy with the same ids, and GetItemById then still returns the first copy.
    /// </summary>
    public void PopulateTestDataSet()
    {
        NUItem item;
        item                    = new NUItem();
        // Each NUItem gets its own properties dictionary from its constructor, so every item can
        // add the same two keys without clashing.
        item.properties.Add("health", 10);
        item.properties.Add("food", 20);
        item.id                 = "food01";
        item.name               = "Banana";
        item.description        = "Long and yellow. ";
        item.assetBundleName    = "food01.assetBundle";
        item.assetItemIconRef   = "food01.png";
        // This category string is what GetItemsByCategory("food") and the inventory's category
        // queries match against.
        item.categories.Add("food");
        item.cost               = 10;
        items.Add(item);

        item                    = new NUItem();
        item.properties.Add("health", 15);
        item.properties.Add("food", 25);
        item.id                 = "food02";
        item.name               = "Peach";
        item.description        = "Awesome round food!";
        item.assetBundleName    = "food02.assetBundle";
        item.assetItemIconRef   = "food02.png";
        item.categories.Add("food");
        item.cost               = 20;
        items.Add(item);

        item = new NUItem();
        item.properties.Add("health", 1);
        item.properties.Add("food", 28);
        item.id = "food03";
        item.name = "Cake";
        item.description = "Week old party cake!";
        item.assetBundleName = "food03.assetBundle";
        item.assetItemIconRef = "food03.png";
        item.categories.Add("food");
        item.cost = 50;
        items.Add(item);

        item = new NUItem();
        item.properties.Add("health", 15);
        item.properties.Add("food", 20);
        item.id = "food04";
        item.name = "Carrot";
        item.description = "Long and orange food!";
        item.assetBundleName = "food04.assetBundle";
        item.assetItemIconRef = "food04.png";
        item.categories.Add("food");
        item.cost = 12;
        items.Add(item);

        item = new NUItem();
        item.properties.Add("health", 2);
        item.properties.Add("food", 2);
        item.id = "food05";
        item.name = "Rotten Chicken";
        item.description = "Old but tasty!";
        item.assetBundleName = "food05.assetBundle";
        item.assetItemIconRef = "food05.png";
        item.categories.Add("food");
        item.cost = 4;
        items.Add(item);

        item = new NUItem();
        item.properties.Add("health", 20);
        item.properties.Add("food", 20);
        item.id = "food06";
        item.name = "Brainling Brain";
        item.description = "Makes you smarter";
        item.assetBundleName = "food06.assetBundle";
        item.assetItemIconRef = "food06.png";
        item.categories.Add("food");
        item.cost = 15;
        items.Add(item);

        item = new NUItem();
        item.properties.Add("health", 100);
        item.properties.Add("food", 20);
        item.id = "food07";
        item.name = "Hot Dog";
        item.description = "100% Real Dog!";
        item.assetBundleName = "food07.assetBundle";
        item.assetItemIconRef = "food07.png";
        item.categories.Add("food");
        item.cost = 15;
        items.Add(item);



        // Accessory items add no properties, so their properties dictionaries stay empty.
        item = new NUItem();
        item.id                 = "accessories01";
        item.name               = "Doll";
        item.description        = "Small but cool looking.";
        item.assetBundleName    = "accessories01.assetBundle";
        item.assetItemIconRef   = "accessories01.png";
        item.categories.Add("accessories");
        item.cost               = 100;
        items.Add(item);

        item = new NUItem();
        item.id                 = "accessories02";
        item.name               = "Fire Axe";
        item.description        = "Sharp...cuts things with fire!";
        item.assetBundleName    = "accessories02.assetBundle";
        item.assetItemIconRef   = "accessories02.png";
        item.categories.Add("accessories");
        item.cost               = 90;
        items.Add(item);

        // accessories03 to accessories11 reuse the name, description, asset bundle and icon of
        // accessories02 and differ only in id.
        item = new NUItem();
        item.id = "accessories03";
        item.name = "Fire Axe";
        item.description = "Sharp...cuts things with fire!";
        item.assetBundleName = "accessories02.assetBundle";
        item.assetItemIconRef = "accessories02.png";
        item.categories.Add("accessories");
        item.cost = 90;
        items.Add(item);

        item = new NUItem();
        item.id = "accessories04";
        item.name = "Fire Axe";
        item.description = "Sharp...cuts things with fire!";
        item.assetBundleName = "accessories02.assetBundle";
        item.assetItemIconRef = "accessories02.png";
        item.categories.Add("accessories");
        item.cost = 90;
        items.Add(item);

        item = new NUItem();
        item.id = "accessories05";
        item.name = "Fire Axe";
        item.description = "Sharp...cuts things with fire!";
        item.assetBundleName = "accessories02.assetBundle";
        item.assetItemIconRef = "accessories02.png";
        item.categories.Add("accessories");
        item.cost = 90;
        items.Add(item);

        item = new NUItem();
        item.id = "accessories06";
        item.name = "Fire Axe";
        item.description = "Sharp...cuts things with fire!";
        item.assetBundleName = "accessories02.assetBundle";
        item.assetItemIconRef = "accessories02.png";
        item.categories.Add("accessories");
        item.cost = 90;
        items.Add(item);

        item = new NUItem();
        item.id = "accessories07";
        item.name = "Fire Axe";
        item.description = "Sharp...cuts things with fire!";
        item.assetBundleName = "accessories02.assetBundle";
        item.assetItemIconRef = "accessories02.png";
        item.categories.Add("accessories");
        item.cost = 90;
        items.Add(item);

        item = new NUItem();
        item.id = "accessories08";
        item.name = "Fire Axe";
        item.description = "Sharp...cuts things with fire!";
        item.assetBundleName = "accessories02.assetBundle";
        item.assetItemIconRef = "accessories02.png";
        item.categories.Add("accessories");
        item.cost = 90;
        items.Add(item);

        item = new NUItem();
        item.id = "accessories09";
        item.name = "Fire Axe";
        item.description = "Sharp...cuts things with fire!";
        item.assetBundleName = "accessories02.assetBundle";
        item.assetItemIconRef = "accessories02.png";
        item.categories.Add("accessories");
        item.cost = 90;
        items.Add(item);

        item = new NUItem();
        item.id = "accessories10";
        item.name = "Fire Axe";
        item.description = "Sharp...cuts things with fire!";
        item.assetBundleName = "accessories02.assetBundle";
        item.assetItemIconRef = "accessories02.png";
        item.categories.Add("accessories");
        item.cost = 90;
        items.Add(item);

        item = new NUItem();
        item.id = "accessories11";
        item.name = "Fire Axe";
        item.description = "Sharp...cuts things with fire!";
        item.assetBundleName = "accessories02.assetBundle";
        item.assetItemIconRef = "accessories02.png";
        item.categories.Add("accessories");
        item.cost = 90;
        items.Add(item);

    }

    /// <summary>
    /// Adds an item once per matching entry in its categories list, so an item listing the same
    /// category twice appears twice; an unknown category gives an empty list, never null. Matching
    /// is exact, case-sensitive string equality.
    /// </summary>
    public List<NUItem> GetItemsByCategory(string category)
    {
        List<NUItem> retItems = new List<NUItem>();

        foreach(NUItem item in items)
        {
            foreach (string cat in item.categories)
            {
                if (category == cat)
                    retItems.Add(item);
            }
        }

        return retItems;
    }

    /// <summary>
    /// An item is added once for each pair of a matching category entry and a matching tag entry.
    /// The test set here adds no tags, so until NUItemInventory's setup tags items this returns an
    /// empty list; after it, ("food", "restaurant") returns food01 to food06.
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
    /// Returns the first item whose id equals the argument, or null when none does, so callers must
    /// check the result before using it.
    /// </summary>
    public NUItem GetItemById(string id)
    {
        foreach (NUItem item in items)
        {
            if (item.id == id)
                return item;
        }

        return null;

    }

    /// <summary>
    /// Appends without checking the id; a second item with an existing id still appears in category
    /// queries but GetItemById keeps returning the earlier one.
    /// </summary>
    public void AddItemToDB(NUItem item)
    {
        items.Add(item);
    }

    /// <summary>
    /// Removes only the first item with this id. When no item matches, GetItemById gives null and
    /// List.Remove(null) removes nothing unless a null was added through AddItemToDB.
    /// </summary>
    public void RemoveItemById(string id)
    {
        NUItem item = GetItemById(id);
        items.Remove(item);
    }
}
