/*
 * Skips the player ahead by forcing island completions one at a time. Init records how many
 * islands are complete and clears every projectile. Each UpdatePowerup call then waits out a
 * one-second gap and asks the level manager to force the next island. IsComplete turns true after
 * three forced islands, so the caller must keep updating until then.
 */
using UnityEngine;

public class PowerupHeadStart : Powerup
{
    private int m_islandCount; //Current Island working on
    private int m_startIslandCount; //Island player started at.
    private LevelManagerScript level;
    private GameManager game;

    private float delay;

    public PowerupHeadStart()
        : base()
    {
        
    }

    public override void Init(int index)
    {
        Flurry.Instance.LogEventWithValue("PowerupUsed", "Fast Forward");
        level = GameObject.FindObjectOfType<LevelManagerScript>();
        game = GameObject.FindObjectOfType<GameManager>();
        m_islandCount = game.GetNumberOfCompleteIslands();
        m_startIslandCount = m_islandCount;

        Projectile[] p = GameObject.FindObjectsOfType<Projectile>();
        foreach (Projectile pro in p)
        {
            GameObject.Destroy(pro.gameObject);
        }

        Vector3 pos = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        pos = pos + Camera.main.transform.forward * 1.5f;
        pos = pos + Camera.main.transform.up * 0.15f;

        GameObject go = new GameObject();
        go.transform.parent = Camera.main.transform;
        go.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        go.AddComponent<HitSprite>();
        go.GetComponent<HitSprite>().Configure("Textures/Menu/indicator-pwr-FastForward", pos, this.displayTime);

        AwardTracker.Instance.LogEvent("POWERUP_HEADSTART");
    }

    public override void UpdatePowerup(float deltatime)
    {
        if (delay > 0)
        {
            // The gap counts down with Time.deltaTime, not the deltatime argument.
            delay -= Time.deltaTime;
            return;
        }

        // Forcing waits until the game's count matches the island being worked on. If
        // ForceIslandComplete returns false, nothing changes and the next update retries.
        if (game.GetNumberOfCompleteIslands() == m_islandCount && level.ForceIslandComplete())
        {
            m_islandCount++;
            // Pitch rises with each forced island: 0.9, then 1.0, then 1.1.
            SoundManager.Instance.Play("Audio/SFX/sfxHeadStart", 0.8f + 0.1f * (m_islandCount-m_startIslandCount));
            delay = 1.0f;
        }
    }

    public override bool IsComplete()
    {
        if (m_islandCount > (m_startIslandCount+2))
        {
            return true;
        }

        return false;
    }
}
