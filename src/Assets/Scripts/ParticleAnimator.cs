/*
 * Advances the sibling ParticleSystem by hand every frame using real elapsed time, so the effect
 * keeps playing even while Time.timeScale slows or stops game time.
 */
using UnityEngine;

public class ParticleAnimator : MonoBehaviour
{
    double lastTime;
    ParticleSystem particle;

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    // Use this for initialization
    void Start () {
        lastTime=Time.realtimeSinceStartup; 
    }
    
    
    // Update is called once per frame
    void Update () {
        
        float deltaTime = (Time.realtimeSinceStartup-(float)lastTime);

        particle.Simulate(deltaTime, true, false);

        lastTime=Time.realtimeSinceStartup;
    }
}
