/*
 * Maps inventory item values to powerups in two forms. Spawn creates a fresh ScriptableObject
 * instance of the matching Powerup subclass, which the caller then drives through Init,
 * UpdatePowerup and IsComplete. SpawnPickup instantiates the matching prefab from a Resources path
 * into the scene. Both return null for any value outside their six branches.
 */
using UnityEngine;

public class PowerupLib 
{

    /// <summary>
    /// Each call creates a new instance, so per-use state such as timers and flags starts from its
    /// initial values.
    /// </summary>
    public static Powerup Spawn(eInventoryItem name)
    {
        if (name == eInventoryItem.INV_POWERUP_BYE_BYE_BRAINLING)
        {
            // CreateInstance requires a ScriptableObject type, so every Powerup subclass is
            // created this way rather than with new.
            return ScriptableObject.CreateInstance<PowerupByeBye>();
        }
        else if (name == eInventoryItem.INV_POWERUP_CANDY_FLARE)
        {
            return ScriptableObject.CreateInstance<PowerupCandyFlare>();
        }
        else if (name == eInventoryItem.INV_POWERUP_HEADSTART)
        {
            return ScriptableObject.CreateInstance<PowerupHeadStart>();
        }
        else if (name == eInventoryItem.INV_POWERUP_INVINCIBLE)
        {
            return ScriptableObject.CreateInstance<PowerupInvincible>();
        }
        else if (name == eInventoryItem.INV_POWERUP_POCKET_PROTECTOR)
        {
            return ScriptableObject.CreateInstance<PowerupPocket>();
        }
        else if (name == eInventoryItem.INV_POWERUP_SLOWMO)
        {
            return ScriptableObject.CreateInstance<PowerupSlomo>();
        }

        return null;
    }

    /// <summary>
    /// Each call loads the prefab by path and returns a new scene copy. The loaded asset itself is
    /// never placed in the scene.
    /// </summary>
    public static GameObject SpawnPickup(eInventoryItem name)
    {
        if (name == eInventoryItem.INV_POWERUP_BYE_BYE_BRAINLING)
        {
            GameObject go = Resources.Load("Prefabs/Powerups/PowerupByeByeBrainling") as GameObject;
            return (GameObject)GameObject.Instantiate(go);
        }
        else if (name == eInventoryItem.INV_POWERUP_CANDY_FLARE)
        {

            GameObject go = Resources.Load("Prefabs/Powerups/PowerupCandyFlare") as GameObject;
            return (GameObject)GameObject.Instantiate(go);
        }
        else if (name == eInventoryItem.INV_POWERUP_HEADSTART)
        {

            GameObject go = Resources.Load("Prefabs/Powerups/PowerupHeadStart") as GameObject;
            return (GameObject)GameObject.Instantiate(go);
        }
        else if (name == eInventoryItem.INV_POWERUP_INVINCIBLE)
        {
            GameObject go = Resources.Load("Prefabs/Powerups/PowerupInvincible") as GameObject;
            return (GameObject)GameObject.Instantiate(go);
        }
        else if (name == eInventoryItem.INV_POWERUP_POCKET_PROTECTOR)
        {
            GameObject go = Resources.Load("Prefabs/Powerups/PowerupPocketProtector") as GameObject;
            return (GameObject)GameObject.Instantiate(go);
        }
        else if (name == eInventoryItem.INV_POWERUP_SLOWMO)
        {
            GameObject go = Resources.Load("Prefabs/Powerups/PowerupSlowMo") as GameObject;
            return (GameObject)GameObject.Instantiate(go);
        }

        return null;
    }
}
