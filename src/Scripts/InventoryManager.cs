/*
 * Keeps the game's store catalogue and the player's saved purchases and credits. Two tables built
 * in Awake map each inventory item to names, prefab and sprite paths, a type, one product per
 * level and a price per level, and map each product to the key it is saved under. A GameData store
 * opened as "inventory" holds a credit total under "Credits" and a count per product key. A
 * product counts as bought when its key has a non-empty value. Buying runs in two steps:
 * PurchaseProduct checks and deducts credits and remembers the product, and CompletePurchase later
 * adds one to that product's count.
 */
using UnityEngine;
using System;

/// <summary>
/// One catalogue row per inventory item; level1 to level3 and price to price3 give the product and
/// price for purchase levels 1 to 3. Characters and powerups repeat one product at all three
/// levels.
/// </summary>
struct InventoryDataStruct
{
	public string name;
	public string path;
	public string static_prefab;
	public string sprite;
	public string sprite_sm;
	public eInventoryType type;
	public eProducts level1;
	public eProducts level2;
	public eProducts level3;
	public int  price;
	public int  price2;
	public int  price3;

	public InventoryDataStruct(string name, string path, string staticPrefab, string sprite, string spriteSmall, eInventoryType type, eProducts level1, eProducts level2, eProducts level3, int price, int price2, int price3)
	{
		this.name = name;
		this.path = path;
		static_prefab = staticPrefab;
		this.sprite = sprite;
		sprite_sm = spriteSmall;
		this.type = type;
		this.level1 = level1;
		this.level2 = level2;
		this.level3 = level3;
		this.price = price;
		this.price2 = price2;
		this.price3 = price3;
	}
}

/// <summary>
/// Pairs a product's save key (name) with a product id; ProductToProductId returns the id.
/// </summary>
struct ProductIdStruct
{
	public string name;
	public string id;

	public ProductIdStruct(string name, string id)
	{
		this.name = name;
		this.id = id;
	}
}

public class InventoryManager : NUSingletonMonoBehaviour<InventoryManager>
{    
	/// <summary>
	/// Created in Awake as a component on this object, so it lives as long as the manager does.
	/// </summary>
	private GameData local;
	
	private InventoryDataStruct[] inventoryData;
	private ProductIdStruct[] productId;

	/// <summary>
	/// Product picked by the last PurchaseProduct; CompletePurchase adds one to its count and
	/// resets it to INV_NONE.
	/// </summary>
	private eProducts currentPurchase = eProducts.INV_NONE;
	/// <summary>
	/// Outcome of the last credit check in PurchaseProduct, returned by DidPurchaseSucceed. It
	/// starts true, so that method reports success before any purchase is made.
	/// </summary>
	private bool purchaseHack = true;

	public override void Awake()
	{
		// Indexed by (int)eInventoryItem everywhere, so row order must follow that enum's order:
		// characters, then weapons, then powerups.
		inventoryData = new InventoryDataStruct[]
		{
			new InventoryDataStruct("Nate" , "Prefabs/NatePrefab" , "", "Textures/Menu/playerSelect-nate", "Textures/Menu/ars-player-nate", eInventoryType.TYPE_CHARACTER, eProducts.INV_NATE, eProducts.INV_NATE, eProducts.INV_NATE, 1000,1000,1000),
			new InventoryDataStruct("Jumbo Ninja" , "Prefabs/JumboPrefab" , "", "Textures/Menu/playerSelect-jumboNinja", "Textures/Menu/ars-player-jumboninja", eInventoryType.TYPE_CHARACTER, eProducts.INV_JUMBO_NINJA, eProducts.INV_JUMBO_NINJA, eProducts.INV_JUMBO_NINJA, 3000,1000,1000),
			new InventoryDataStruct("Turret" , "Prefabs/TurretPrefab" , "", "Textures/Menu/playerSelect-turret", "Textures/Menu/ars-player-turret", eInventoryType.TYPE_CHARACTER, eProducts.INV_TURRET, eProducts.INV_TURRET, eProducts.INV_TURRET, 0,1000,1000),
			new InventoryDataStruct("Lily" , "Prefabs/TurretPrefab" , "", "Textures/Menu/playerSelect-nate", "Textures/Menu/ars-player-nate", eInventoryType.TYPE_CHARACTER, eProducts.INV_LILY, eProducts.INV_LILY, eProducts.INV_LILY, 1000,1000,1000),
			
            new InventoryDataStruct("Blaster", "Prefabs/Weapons/HypnoBlaster", "Prefabs/Weapons/StaticBlaster", "Textures/Menu/blaster_Ageifier_l", "Textures/Menu/03_popUpInfo_info_turretBlaster", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_TURRET_1, eProducts.INV_GUN_TURRET_2, eProducts.INV_GUN_TURRET_3, 0, 500, 2000),
			new InventoryDataStruct("Water Gun" , "Prefabs/Weapons/WaterBlasterRed" , "Prefabs/Weapons/StaticRedWaterBlaster" , "Textures/Menu/blaster_water_l", "Textures/Menu/03_popUpInfo_info_waterBlaster", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_WATER_1, eProducts.INV_GUN_WATER_2, eProducts.INV_GUN_WATER_3, 1000,1000,2000),
			new InventoryDataStruct("Sniper" , "Prefabs/Weapons/SniperBlaster" , "Prefabs/Weapons/StaticSniper" , "Textures/Menu/03_popUpInfo_info_sniperBlaster", "Textures/Menu/03_popUpInfo_info_sniperBlaster", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_SNIPER_1, eProducts.INV_GUN_SNIPER_2, eProducts.INV_GUN_SNIPER_3, 2000,1000,2000),
			new InventoryDataStruct("Whipcream Blaster" , "Prefabs/Weapons/WhipCreamBlaster" , "Prefabs/Weapons/StaticWhipCreamBlaster" , "Textures/Menu/03_popUpInfo_info_whipCreamBlaster", "Textures/Menu/03_popUpInfo_info_whipCreamBlaster", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_WHIPCREAM_1, eProducts.INV_GUN_WHIPCREAM_2, eProducts.INV_GUN_WHIPCREAM_3, 1500, 1000, 2000),
			new InventoryDataStruct("Meatball Blaster" , "Prefabs/Weapons/MeatballGun" , "Prefabs/Weapons/StaticMeatballGun" , "Textures/Menu/blaster_meatball_l", "Textures/Menu/03_popUpInfo_info_meatballGun", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_MEATBALL_1, eProducts.INV_GUN_MEATBALL_2, eProducts.INV_GUN_MEATBALL_3, 1000,1000,2000),
			new InventoryDataStruct("Rope Gun" , "Prefabs/Weapons/turret_megazooka" , "Prefabs/Weapons/StaticBlaster" , "Textures/Menu/03_popUpInfo_info_ropeGun", "Textures/Menu/blaster_megazooka_l", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_ROPE_1, eProducts.INV_GUN_ROPE_2, eProducts.INV_GUN_ROPE_3, 1000,5000,2000),
			new InventoryDataStruct("Megazooka" , "Prefabs/Weapons/turret_megazooka" , "Prefabs/Weapons/StaticMegazooka" , "Textures/Menu/blaster_megazooka_l", "Textures/Menu/03_popUpInfo_info_Megazooka", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_MEGAZOOKA_1, eProducts.INV_GUN_MEGAZOOKA_2, eProducts.INV_GUN_MEGAZOOKA_3, 500,1000,2000),
			new InventoryDataStruct("Slime Blaster" , "Prefabs/Weapons/WaterBlasterGreen" , "Prefabs/Weapons/StaticGreenWaterblaster" , "Textures/Menu/03_popUpInfo_info_plasmaBlaster", "Textures/Menu/blaster_laser02", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_PLASMA_1, eProducts.INV_GUN_PLASMA_2, eProducts.INV_GUN_PLASMA_3, 1000,1000,2000),
			new InventoryDataStruct("Plunger Blaster" , "Prefabs/Weapons/turret_megazooka" , "Prefabs/Weapons/StaticBlaster" , "Textures/Menu/03_popUpInfo_info_plungerGun", "Textures/Menu/blaster_burp_l", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_PLUNGER_1, eProducts.INV_GUN_PLUNGER_2, eProducts.INV_GUN_PLUNGER_3, 1000,5000,2000),
			new InventoryDataStruct("Hypno Blaster" , "Prefabs/Weapons/turret_megazooka" , "Prefabs/Weapons/StaticBlaster" , "Textures/Menu/03_popUpInfo_info_hypnoGun", "Textures/Menu/blaster_burp_l", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_HYPNO_1, eProducts.INV_GUN_HYPNO_2, eProducts.INV_GUN_HYPNO_3, 1000,5000,2000),
			new InventoryDataStruct("Plasma Blaster" , "Prefabs/Weapons/LargePlasmaBlaster" , "Prefabs/Weapons/StaticLargePlasmaBlaster" , "Textures/Menu/blaster_laser_l", "Textures/Menu/03_popUpInfo_info_laserBlaster", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_LASER_1, eProducts.INV_GUN_LASER_2, eProducts.INV_GUN_LASER_3, 1500, 1000, 2000),
			new InventoryDataStruct("Water Blaster" , "Prefabs/Weapons/WaterBlasterSingle" , "Prefabs/Weapons/StaticWaterBlaster" , "Textures/Menu/blaster_water_l", "Textures/Menu/03_popUpInfo_info_waterBlaster", eInventoryType.TYPE_WEAPON, eProducts.INV_GUN_TENNISBALL_1, eProducts.INV_GUN_TENNISBALL_2, eProducts.INV_GUN_TENNISBALL_3, 1000, 1000, 2000),
			
			new InventoryDataStruct("Bye Bye Brainlings" , "", "", "Textures/Menu/pwr-ByeByeBrainling", "Textures/Menu/ars-pwr-ByeByeBrainling", eInventoryType.TYPE_POWERUP, eProducts.INV_POWERUP_BYE_BYE_BRAINLING, eProducts.INV_POWERUP_BYE_BYE_BRAINLING, eProducts.INV_POWERUP_BYE_BYE_BRAINLING, 250,250,250),
			new InventoryDataStruct("Brain Freeze" , "", "", "Textures/Menu/pwr-BrainFreeze", "Textures/Menu/ars-pwr-BrainFreeze", eInventoryType.TYPE_POWERUP, eProducts.INV_POWERUP_CANDY_FLARE, eProducts.INV_POWERUP_CANDY_FLARE, eProducts.INV_POWERUP_CANDY_FLARE, 150, 150, 150),
			new InventoryDataStruct("Fast Forward" , "", "", "Textures/Menu/pwr-FastForward", "Textures/Menu/ars-pwr-FastForward", eInventoryType.TYPE_POWERUP, eProducts.INV_POWERUP_HEADSTART, eProducts.INV_POWERUP_HEADSTART, eProducts.INV_POWERUP_HEADSTART, 300,300,300),
			new InventoryDataStruct("Invincible" , "", "", "Textures/Menu/pwr-Invincible", "Textures/Menu/ars-pwr-Invincible", eInventoryType.TYPE_POWERUP,  eProducts.INV_POWERUP_INVINCIBLE, eProducts.INV_POWERUP_INVINCIBLE, eProducts.INV_POWERUP_INVINCIBLE, 250,250,250),
			new InventoryDataStruct("Pocket Protector" , "", "", "Textures/Menu/pwr-Pocketprotector", "Textures/Menu/ars-pwr-Pocketprotector", eInventoryType.TYPE_POWERUP,  eProducts.INV_POWERUP_POCKET_PROTECTOR, eProducts.INV_POWERUP_POCKET_PROTECTOR, eProducts.INV_POWERUP_POCKET_PROTECTOR, 500,500,500),
			new InventoryDataStruct("Slowmo" , "", "", "Textures/Menu/pwr-SlowMo", "Textures/Menu/ars-pwr-SlowMo", eInventoryType.TYPE_POWERUP, eProducts.INV_POWERUP_SLOWMO, eProducts.INV_POWERUP_SLOWMO, eProducts.INV_POWERUP_SLOWMO, 100,100,100)
		};
		
		// Indexed by (int)eProducts in ProductToProductName and ProductToProductId, so entries
		// must follow that enum's order. The name field is the key used in the saved store.
		productId = new ProductIdStruct[]
		{
			new ProductIdStruct("INV_NATE", "531f0b3dd987d75f7e0000c2"),
			new ProductIdStruct("INV_JUMBO_NINJA", "531f0b92d987d75f800000b9"),
			new ProductIdStruct("INV_TURRET", "531f0bc3d987d75f7e0000c4"),
			new ProductIdStruct("INV_LILY", "532841e8d987d7488800000a"),
			
			new ProductIdStruct("INV_GUN_TURRET_1", "53230638d987d74882000008"),
			new ProductIdStruct("INV_GUN_TURRET_2", "5323066bd987d74890000012"),
			new ProductIdStruct("INV_GUN_TURRET_3", "53230722d987d7488200000a"),
			new ProductIdStruct("INV_GUN_WATER_1", "53284231d987d7488800000c"),
			new ProductIdStruct("INV_GUN_WATER_2", "53284263d987d74884000012"),
			new ProductIdStruct("INV_GUN_WATER_3", "53284275d987d74890000014"),
			new ProductIdStruct("INV_GUN_SNIPER_1", "532b2679d987d74884000014"),
			new ProductIdStruct("INV_GUN_SNIPER_2", "532b2688d987d7488200000c"),
			new ProductIdStruct("INV_GUN_SNIPER_3", "532b2693d987d74884000016"),
			new ProductIdStruct("INV_GUN_WHIPCREAM_1", "532b26f0d987d7488800000e"),
			new ProductIdStruct("INV_GUN_WHIPCREAM_2", "532b2704d987d74888000010"),
			new ProductIdStruct("INV_GUN_WHIPCREAM_3", "532b270fd987d74888000012"),
			new ProductIdStruct("INV_GUN_MEATBALL_1", "532b2765d987d7488200000e"),
			new ProductIdStruct("INV_GUN_MEATBALL_2", "532b2770d987d74890000016"),
			new ProductIdStruct("INV_GUN_MEATBALL_3", "532b277bd987d7488400001a"),
			new ProductIdStruct("INV_GUN_ROPE_1", "532b2b00d987d74882000010"),
			new ProductIdStruct("INV_GUN_ROPE_2", "532b2b1dd987d74888000014"),
			new ProductIdStruct("INV_GUN_ROPE_3", "532b2b28d987d74882000012"),
			new ProductIdStruct("INV_GUN_MEGAZOOKA_1", "532b2b4cd987d74890000018"),
			new ProductIdStruct("INV_GUN_MEGAZOOKA_2", "532b2b68d987d74882000014"),
			new ProductIdStruct("INV_GUN_MEGAZOOKA_3", "532b2b71d987d7489000001a"),
			new ProductIdStruct("INV_GUN_PLASMA_1", "532b2ba5d987d7489000001c"),
			new ProductIdStruct("INV_GUN_PLASMA_2", "532b2bb0d987d74882000016"),
			new ProductIdStruct("INV_GUN_PLASMA_3", "532b2bbbd987d74888000016"),
			new ProductIdStruct("INV_GUN_PLUNGER_1", "532b2befd987d74882000018"),
			new ProductIdStruct("INV_GUN_PLUNGER_2", "532b2c0cd987d7488200001c"),
			new ProductIdStruct("INV_GUN_PLUNGER_3", "532b2c0cd987d7489000001e"),
			new ProductIdStruct("INV_GUN_HYPNO_1", "532b2c36d987d74888000018"),
			new ProductIdStruct("INV_GUN_HYPNO_2", "532b2c41d987d7488400001c"),
			new ProductIdStruct("INV_GUN_HYPNO_3", "532b2c4cd987d7488200001e"),
			new ProductIdStruct("INV_GUN_LASER_1", "532b2c7ad987d74882000020"),
			new ProductIdStruct("INV_GUN_LASER_2", "532b2c85d987d7488800001a"),
			new ProductIdStruct("INV_GUN_LASER_3", "532b2c90d987d7488400001e"),
			new ProductIdStruct("INV_GUN_TENNISBALL_1", "532b2d27d987d74890000020"),
			new ProductIdStruct("INV_GUN_TENNISBALL_2", "532b2d31d987d74884000020"),
			new ProductIdStruct("INV_GUN_TENNISBALL_3", "532b2d3cd987d74882000022"),
			
			new ProductIdStruct("INV_POWERUP_BYE_BYE_BRAINLING", "532b302bd987d7488800001c"),
			new ProductIdStruct("INV_POWERUP_CANDY_FLARE", "533d7233d987d76bd2000008"),
			new ProductIdStruct("INV_POWERUP_HEADSTART", "532b3080d987d74884000028"),
			new ProductIdStruct("INV_POWERUP_INVINCIBLE", "532b3048d987d74882000026"),
			new ProductIdStruct("INV_POWERUP_POCKET_PROTECTOR", "532b2fffd987d74882000024"),
			new ProductIdStruct("INV_POWERUP_SLOWMO", "533d7252d987d76bd200000a")
		};

		local = gameObject.AddComponent<GameData>();
		local.Open("inventory");

		base.Awake();
	}

	/// <summary>
	/// Only runs the credit step. The result is read through DidPurchaseSucceed, and the count is
	/// only recorded when CompletePurchase runs.
	/// </summary>
	public void PurchaseInventory(eInventoryItem name, int level)
	{
		PurchaseProduct(name, level);
	}

	/// <summary>
	/// Returns the highest bought level by checking level 3 first. A weapon with its level 1 and 2
	/// products saved gives 2. For a character or powerup, any saved purchase gives 3, since all
	/// three levels name one product. Nothing saved gives 0.
	/// </summary>
	public int IsInventoryPurchased(eInventoryItem name)
	{
		if (IsProductPurchased(inventoryData[(int)name].level3)) return 3;
		if (IsProductPurchased(inventoryData[(int)name].level2)) return 2;
		if (IsProductPurchased(inventoryData[(int)name].level1)) return 1;

		return 0;
	}

	/// <summary>
	/// Reads the count saved under the level 1 product key, which for characters and powerups is
	/// their only product.
	/// </summary>
	public int GetInventoryCount(eInventoryItem name)
	{
		string productName = ProductToProductName(inventoryData[(int)name].level1);
		return local.GetValueAsInt(productName);
	}

	/// <summary>
	/// Takes one from that count and saves at once, e.g. 2 becomes 1 and true is returned. A count
	/// of 0 or less is left as is and false is returned.
	/// </summary>
	public bool ConsumeInventory(eInventoryItem name)
	{
		string productName = ProductToProductName(inventoryData[(int)name].level1);
		int count = local.GetValueAsInt(productName);
		if (count > 0)
		{
			local.SetValue(productName, (count - 1).ToString());
			local.Save();
			return true;
		}

		return false;
	}

	public string GetInventoryPath(eInventoryItem name)
	{
		return inventoryData[(int)name].path;
	}

	public string GetStaticInventoryPath(eInventoryItem name)
	{
		return inventoryData[(int)name].static_prefab;
	}

	public string GetInventoryName(eInventoryItem name)
	{
		// INV_NONE gets a fixed label instead of a table lookup.
		if (name == eInventoryItem.INV_NONE) return "None";

		return inventoryData[(int)name].name;
	}

	public string GetInventoryID(eInventoryItem name)
	{
		// Gives the save key of the highest bought level. With nothing bought the level is 0,
		// InvToProduct returns INV_NONE, and the result is an empty string.
		return ProductToProductName(InvToProduct(name, IsInventoryPurchased(name)));
	}

	public string GetSmallSpritePath(eInventoryItem name)
	{
		return inventoryData[(int)name].sprite_sm;
	}

	public string GetSpritePath(eInventoryItem name)
	{
		return inventoryData[(int)name].sprite;
	}

	/// <summary>
	/// Allows every purchase; the credit check happens in PurchaseProduct.
	/// </summary>
	public bool CanPurchase(eInventoryItem name)
	{
		return true;
	}

	public void AddCredits(int credits)
	{
		// Adds a signed amount, so PurchaseProduct passes a negative price to spend credits; the
		// new total is saved at once.
		int c = local.GetValueAsInt("Credits");

		local.SetValue("Credits", Convert.ToString (c + credits));
		local.Save();
	}

	public int GetCredits()
	{
		int cnt = local.GetValueAsInt("Credits");
		return cnt;
	}

	/// <summary>
	/// Levels outside 1 to 3 give -100 instead of a price.
	/// </summary>
	public int GetInventoryPriceAsInt(eInventoryItem name, int level)
	{
		if (level == 1) return inventoryData[(int)name].price;
		if (level == 2) return inventoryData[(int)name].price2;
		if (level == 3) return inventoryData[(int)name].price3; 

		return -100;
	}

	/// <summary>
	/// String form of GetInventoryPriceAsInt with the same level rule.
	/// </summary>
	public string GetInventoryPrice(eInventoryItem name, int level)
	{
		if (level == 1) return inventoryData[(int)name].price.ToString();
		if (level == 2) return inventoryData[(int)name].price2.ToString();
		if (level == 3) return inventoryData[(int)name].price3.ToString();

		return "-100";
	}

	public eInventoryType GetInventoryType(eInventoryItem name)
	{
		return inventoryData[(int)name].type;
	}

	public bool IsPurchaseComplete()
	{
		return true;
	}

	public bool DidPurchaseSucceed()
	{
		return purchaseHack;
	}

	public void CompletePurchase()
	{
		// Reads the count under the pending product's key, adds one and saves, so repeat buys of a
		// powerup accumulate; e.g. a count of 2 becomes 3.
		int	local_value = local.GetValueAsInt(ProductToProductName(currentPurchase));
		local.SetValue(ProductToProductName(currentPurchase) , (local_value+1).ToString());
		local.Save();

		// Cleared after saving so the pending product is counted once.
		currentPurchase = eProducts.INV_NONE;
	}

	string ProductToProductName(eProducts name)
	{
		// INV_NONE maps to an empty name without indexing productId.
		if (name == eProducts.INV_NONE) return string.Empty;
		return productId[(int)name].name;
	}

	eProducts InvToProduct(eInventoryItem name, int level)
	{
		// Picks the product for a level; any other level, including 0 from IsInventoryPurchased,
		// gives INV_NONE.
		if (level == 1) return inventoryData[(int)name].level1;
		if (level == 2) return inventoryData[(int)name].level2;
		if (level == 3) return inventoryData[(int)name].level3;

		return eProducts.INV_NONE;
	}

	string ProductToProductId(eProducts product)
	{
		return productId[(int)product].id;
	}

	void PurchaseProduct(eInventoryItem name, int level)
	{
		// Recorded before the credit check for CompletePurchase to use.
		currentPurchase = InvToProduct(name, level);

		int price = GetInventoryPriceAsInt(name, level);

		// Example: Blaster level 2 costs 500. With 800 credits the total drops to 300 and the
		// result is true. With 400 credits nothing is deducted and the result is false.
		if (GetCredits() >= price)
		{
			AddCredits(-price);
			purchaseHack = true;
		}
		else
		{
			purchaseHack = false;
		}
	}

	bool IsProductPurchased(eProducts	name)
	{
		// Any non-empty saved value counts as bought, so a powerup whose count was consumed down
		// to "0" still reads as bought.
		if (local.GetValue( ProductToProductName(name)) == string.Empty) 
			return false;
		return true;
	}		
}
