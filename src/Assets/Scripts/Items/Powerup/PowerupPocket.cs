/*
 * Init plays a sound, adds a shield to the player through AddShield, shows an indicator sprite
 * ahead of the camera and logs analytics and award events. UpdatePowerup is empty and IsComplete
 * always returns true, so any lasting effect rests with the shield on the player.
 */
using UnityEngine;

public class PowerupPocket : Powerup
{
    public PowerupPocket()
        :base()
    {
    }

    public override void Init(int index)
    {
        SoundManager.Instance.Play("Audio/SFX/sfxPocketProtectorOn");
        GameObject.FindObjectOfType<PlayerCharacter>().AddShield();
        Flurry.Instance.LogEventWithValue("PowerupUsed", "Pocket Protector");

        Vector3 pos = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        pos = pos + Camera.main.transform.forward * 1.5f;
        pos = pos + Camera.main.transform.up * 0.15f;

        GameObject go = new GameObject();
        go.transform.parent = Camera.main.transform;
        go.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        go.AddComponent<HitSprite>();
        go.GetComponent<HitSprite>().Configure("Textures/Menu/indicator-pwr-PocketProtector", pos, this.displayTime);

        AwardTracker.Instance.LogEvent("POWERUP_POCKET");
    }

    public override void UpdatePowerup(float deltatime)
    {
    }

    public override bool  IsComplete()
    {
        return true;
    }
}
