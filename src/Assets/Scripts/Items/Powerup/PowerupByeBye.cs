/*
 * Fires a one-shot effect: Init hits every enemy the level manager currently lists, shows an
 * indicator sprite ahead of the camera and logs analytics and award events. UpdatePowerup does
 * nothing and IsComplete always returns true, so the powerup is finished as soon as Init has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerupByeBye : Powerup
{
    public PowerupByeBye()
        :base()
    {

    }

    public override void Init(int index)
    {
        SoundManager.Instance.Play("Audio/SFX/sfxEnergyDrop");
        Flurry.Instance.LogEventWithValue("PowerupUsed", "Bye Bye Brainlings");
        LevelManagerScript level = GameObject.FindObjectOfType<LevelManagerScript>();
        List<EnemyScript> enemies = level.GetCurrentEnemies();

        foreach (EnemyScript e in enemies)
        {
            e.NotifyShot(3, 1);
        }

        // The sprite sits 1.5 units along the camera's forward axis and 0.15 units along its up
        // axis, just ahead of and above the view centre.
        Vector3 pos = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,Camera.main.transform.position.z);
        pos = pos + Camera.main.transform.forward * 1.5f;
        pos = pos + Camera.main.transform.up * 0.15f;

        GameObject go = new GameObject();
        go.AddComponent<HitSprite>();
        go.transform.parent = Camera.main.transform;
        go.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        go.GetComponent<HitSprite>().Configure("Textures/Menu/indicator-pwr-ByeByeBrainling", pos, this.displayTime);

        AwardTracker.Instance.LogEvent("POWERUP_BYEBYE");
    }

    public override void UpdatePowerup(float deltatime)
    {
    }

    public override bool  IsComplete()
    {
        return true;
    }
}
