/*
 * Makes the player invincible for 20 seconds of accumulated update time. Init switches
 * invincibility on. UpdatePowerup adds up deltatime, starts the shield loop after 1 second, plays
 * the power-down sound after 19 and marks expiry after 20. IsComplete stops the loop and turns
 * invincibility off once expired, so the caller must poll it for the effect to end.
 */
using UnityEngine;

public class PowerupInvincible : Powerup
{
    private const float RUNTIME = 20.0f;
    /// <summary>
    /// Seconds summed from UpdatePowerup's deltatime argument.
    /// </summary>
    private float time = 0;

    private bool m_expired = false;
    private bool bShutdownPlayed = false;
    private bool bLoopPlayed = false;
    public PowerupInvincible()
        :base()
    {

    }

    public override void Init(int index)
    {
        SoundManager.Instance.Play("Audio/SFX/sfxShieldPowerup");
        Flurry.Instance.LogEventWithValue("PowerupUsed", "Invincible");
        //Start a timer, and check regularly for expiry time.
        //turn on god mode
        GameObject.FindObjectOfType<PlayerCharacter>().SetInvincible(true);

        Vector3 pos = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        pos = pos + Camera.main.transform.forward * 1.5f;
        pos = pos + Camera.main.transform.up * 0.15f;

        GameObject go = new GameObject();
        go.transform.parent = Camera.main.transform;
        go.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        go.AddComponent<HitSprite>();
        go.GetComponent<HitSprite>().Configure("Textures/Menu/indicator-pwr-Invincible", pos, this.displayTime);

        AwardTracker.Instance.LogEvent("POWERUP_INVINCIBLE");
    }

    public override void UpdatePowerup(float deltatime)
    {
        time += deltatime;

        // Each flag makes its sound start only once; without it the sound would restart on every
        // later update.
        if (time > 1.0f && !bLoopPlayed)
        {
            bLoopPlayed = true;
            SoundManager.Instance.StartLoop("Audio/SFX/sfxShieldLoop");
        }

        if (time > 19.0f && !bShutdownPlayed)
        {
            bShutdownPlayed = true;
            SoundManager.Instance.Play("Audio/SFX/sfxShieldPowerdown");
        }

        if (time > RUNTIME)
        {
            m_expired = true;
        }
    }

    public override bool  IsComplete()
    {
        // This runs on every call after expiry, so repeated polling repeats StopLoop and
        // SetInvincible(false).
        if (m_expired)
        {
            SoundManager.Instance.StopLoop("Audio/SFX/sfxShieldLoop");
            GameObject.FindObjectOfType<PlayerCharacter>().SetInvincible(false);
        }

        return m_expired;
    }


}
