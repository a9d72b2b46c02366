/*
 * Halves the shared effect time scale for 7 seconds of accumulated update time. Init sets
 * Globals.m_fxTimeScale to 0.5 and starts the loop sound. UpdatePowerup plays the outro once past
 * 6.8 seconds and marks expiry past 7. IsComplete stops the loop and restores the scale to 1.0
 * once expired, so it must be polled for the effect to end.
 */
using UnityEngine;

public class PowerupSlomo : Powerup
{
    private const float RUNTIME = 7.0f;
    private float time = 0;

    private bool m_expired = false;
    private bool m_outro = false;
    public PowerupSlomo()
        : base()
    {
    }

    public override void Init(int index)
    {
        Flurry.Instance.LogEventWithValue("PowerupUsed", "Slowmo");
        SoundManager.Instance.Play("Audio/SFX/sfxSlomoIntro");
        SoundManager.Instance.StartLoop("Audio/SFX/sfxSlomoLoop");

        Globals.m_fxTimeScale = 0.5f;

        Vector3 pos = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        pos = pos + Camera.main.transform.forward * 1.5f;
        pos = pos + Camera.main.transform.up * 0.15f;

        GameObject go = new GameObject();
        go.transform.parent = Camera.main.transform;
        go.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        go.AddComponent<HitSprite>();
        go.GetComponent<HitSprite>().Configure("Textures/Menu/indicator-pwr-SlowMo", pos, this.displayTime);

        AwardTracker.Instance.LogEvent("POWERUP_SLOMO");
    }

    public override void UpdatePowerup(float deltatime)
    {
        time += deltatime;

        // The outro starts 0.2 seconds before expiry, at 6.8 seconds, so it overlaps the last
        // moment of slow motion. The flag keeps it from replaying on later updates.
        if (time > (RUNTIME-0.2f) && !m_outro)
        {
            m_outro = true;
            SoundManager.Instance.Play("Audio/SFX/sfxSlomoOutro");
        }

        if (time > RUNTIME)
        {
            m_expired = true;
        }
    }

    public override bool IsComplete()
    {
        if (m_expired)
        {
            SoundManager.Instance.StopLoop("Audio/SFX/sfxSlomoLoop");

            Globals.m_fxTimeScale = 1.0f;
        }
        return m_expired;
    }
}
