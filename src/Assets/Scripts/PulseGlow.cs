/*
 * Drives a glow object's tint and size through three states. OnEnable fades its alpha in from
 * zero, Update then pulses colour and width along a curve, and DisableAndFade fades it out and
 * deactivates it. The FadeTo coroutine changes only alpha and then calls DoneFade, which picks the
 * next state from the one set before the fade began. The object spins 40 degrees per second about
 * Y in every state, and an optional glowMaterial copies the tint into its _Color.
 */
using UnityEngine;
using System.Collections;

public class PulseGlow : MonoBehaviour
{
	public GameObject glowObject;
	public Material glowMaterial;
	
    private Material mat;
    private enum StateEnum { FadeIn, FadeOut, Loop };
    private StateEnum state = StateEnum.Loop;
    private Vector3 scale = Vector3.one;
	
	private float pulseTime;
	public AnimationCurve pulseFade;
	
	public Color pulse1Color = Color.red;
	public Color pulse2Color = Color.green;
	private float pulseSpeed = 3.0f;
	
	// Use this for initialization
	void Start()
	{
		scale = glowObject.transform.localScale;
	}
	
	public void OnEnable()
	{
        state = StateEnum.FadeIn;
        Color color = pulse1Color;
        color.a = 0;
        // renderer.material gives this renderer its own material instance, so tint changes here
        // leave other objects that use the same asset untouched.
        mat = glowObject.renderer.material;
        mat.SetColor("_TintColor", color);

        if (glowMaterial != null)
        {
            glowMaterial.SetColor("_Color", Color.white);
        }

		StartCoroutine(FadeTo(pulse1Color.a, 0.5f));
	}
	
	public void OnDisable()
	{
        if (glowMaterial != null)
        {
            glowMaterial.SetColor("_Color", Color.white);
        }
	}
	
	public void DisableAndFade()
    {
        state = StateEnum.FadeOut;
        
        if(glowObject.activeSelf)
			StartCoroutine(FadeTo(0.0f, 0.15f));
    }

    IEnumerator FadeTo(float destAlpha, float duration)
    {
		Color originalColor = mat.GetColor("_TintColor");
		float startAlpha = originalColor.a;

		Color currentColor = originalColor;
		float startTime = Time.time;

		// SmoothStep clamps t to 0..1, so once duration has passed alpha equals destAlpha and the
		// loop ends; fading 0 to 1 over 0.5 s stops by the frame where 0.5 s has elapsed, or
		// sooner once alpha is within 0.05.
		while (Difference(destAlpha, currentColor.a) > 0.05f) 
		{
			float t = (Time.time - startTime) / duration;
			currentColor.a = Mathf.SmoothStep(startAlpha, destAlpha, t);

			mat.SetColor("_TintColor", currentColor);
			
            if (glowMaterial != null)
            {
                glowMaterial.SetColor("_Color", currentColor);
            }
            yield return null;
		}
		
        //hit dest?
        currentColor.a = destAlpha;
		mat.SetColor("_TintColor", currentColor);

        if (glowMaterial != null)
        {
            glowMaterial.SetColor("_Color", currentColor);
        }

        DoneFade();
    }

    private void DoneFade()
    {
        switch (state)
        {
            case StateEnum.FadeIn:
                state = StateEnum.Loop;
                break;
            case StateEnum.FadeOut:
                state = StateEnum.FadeIn;
                glowObject.SetActive(false);
                break;
        }
    }

	private float Difference( float a, float b )
	{
		if( a > b )
			return a - b;

		return b - a;
	}

    // Update is called once per frame
    void Update()
    {
        if (state == StateEnum.Loop)
        {
			pulseTime += Time.deltaTime * pulseSpeed;
			// At pulseSpeed 3 the time wraps every two thirds of a second, so the curve is only
			// sampled over 0..2.
			if( pulseTime > 2.0f )
				pulseTime -= 2.0f;
			
			float pulse = pulseFade.Evaluate( pulseTime );
			Color color = Color.Lerp( pulse1Color, pulse2Color, pulse );
			mat.SetColor("_TintColor", color );
			
			glowObject.transform.localScale = new Vector3( 
				scale.x + (pulse*0.5f), 
				scale.y, 
				scale.z + (pulse*0.5f) );

            if (glowMaterial != null)
            {
                glowMaterial.SetColor("_Color", color);
            }

			
        }

        glowObject.transform.Rotate(new Vector3(0, 40 * Time.deltaTime, 0));
    }

}
