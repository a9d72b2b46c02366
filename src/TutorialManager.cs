/*
 * Drives a demo finger sprite that shows how to tap an enemy and swipe across the screen, feeding
 * fake touches into PlayerInput. ShowTap and ShowSwipe stop any running demo and start a
 * coroutine, unless a real touch has already occurred. The coroutines only toggle bTapDown and
 * move targetScreenPos; Update turns changes in bTapDown into demo touch-down, move and touch-up
 * calls and places the sprite.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour, IslandTriggerInterface
{
	PlayerInput	input;

	SpriteRenderer	renderer;
	public Sprite	m_finger;
	bool			bTapDown = false;
	bool			bWasTapDown = false;

	Vector2		renderOffset	= new Vector2(-0.04f,-0.045f);
	Vector2		targetScreenPos = new Vector2(0,0);
	float		m_scale = 0.06f;
	Vector3		currentRot	= new Vector3(0.0f,0.0f,0.0f);
	Vector3		tapRot		= new Vector3(30.0f,0.0f,5.0f);
	
	/// <summary>
	/// The sprite is drawn this far beyond the camera's near clip plane.
	/// </summary>
	float		PlaneOffset = 0.3f;

	void Start()
	{
		input = GameObject.FindObjectOfType<PlayerInput>();

		gameObject.AddComponent<SpriteRenderer>();
		renderer = gameObject.GetComponent<SpriteRenderer>();

		renderer.sprite = m_finger;
		gameObject.transform.localScale = new Vector3(1,1,1) * m_scale;
		gameObject.transform.rotation = Camera.main.transform.localRotation;		

		renderer.enabled = false;

		targetScreenPos = new Vector2(Camera.main.pixelWidth*0.50f,Camera.main.pixelHeight*0.50f);
	}

	void Update()
	{
		Vector3 wPos = Camera.main.ScreenToWorldPoint(new Vector3(targetScreenPos.x,targetScreenPos.y,Camera.main.nearClipPlane+PlaneOffset));
	    
		if ( !renderer.enabled ) { return; }

	    gameObject.transform.position	= wPos;
		gameObject.transform.rotation	= Camera.main.transform.localRotation;

		// The current and previous bTapDown are compared. A rising edge sends touch-down, a held
		// press sends a move every frame including the first, and a falling edge sends touch-up.
		if ( !bWasTapDown && bTapDown ) 
		{
			input.DoDemoTouchDown(targetScreenPos);
		}

		if ( bTapDown )
		{
			input.DoDemoMove(targetScreenPos);
		}

		if ( bWasTapDown && !bTapDown )
		{
			input.DoDemoTouchUp();
		}

		if ( bTapDown )
		{
			bWasTapDown = true;
		
			// The rotation is reset to the camera's each frame, then tilted by currentRot.
			// currentRot grows by tapRot times 10 per second until x reaches 30, which takes about
			// 6 frames at 60 fps.
			if ( currentRot.x < tapRot.x ) { currentRot += tapRot*Time.deltaTime*10; }

			gameObject.transform.Rotate(currentRot.x,currentRot.y,currentRot.z);
		}
		else
		{
			currentRot	= new Vector3(0.0f,0.0f,0.0f);
			bWasTapDown = false;
		}
	}

	// the tutorial island's messages show the finger
	public void TriggerMessage(string message)
	{
		if ( message == "ShowTap" ) { ShowTap(); }
		else if ( message == "ShowSwipe" ) { ShowSwipe(); }
	}

	public void ShowTap()
	{
		Stop();

		EnemyScript enemy = FindObjectOfType<EnemyScript>();

		if ( enemy != null && !input.m_bRealTouchOccured )
		{
			Vector3 wVec = enemy.transform.position;
			wVec.y+=1.0f;
			// The target is one unit above the enemy, projected to screen pixels.
			targetScreenPos = Camera.main.WorldToScreenPoint(wVec);

			StartCoroutine("Tap");
		}
	}


	public void ShowSwipe()
	{
		Stop();

		if ( !input.m_bRealTouchOccured )
		{
			StartCoroutine("Swipe");
		}
	}


	public void Stop()
	{
		// A held demo touch is released before the coroutines are stopped.
		if ( bWasTapDown ) { input.DoDemoTouchUp(); }

		bWasTapDown = false;
		bTapDown	=false;
		renderer.enabled = false;

		// This also stops any running FadeFinger; the renderer is already disabled just above.
		StopAllCoroutines();
	}


	IEnumerator Swipe()
	{
		int loopCount = 2;

		// StartCoroutine runs FadeFinger up to its first yield at once, so the renderer is enabled
		// before Swipe continues.
		StartCoroutine( FadeFinger(true) );	

		float startX = 100.0f;
		// The y at mid-screen minus 10 is used only when no enemy is found; x is set to startX
		// either way.
		targetScreenPos.y = Camera.main.pixelHeight*0.50f-10.0f;

		EnemyScript enemy = FindObjectOfType<EnemyScript>();

		if ( enemy != null && !input.m_bRealTouchOccured )
		{
			Vector3 wVec = enemy.transform.position;
			wVec.y+=1.0f;
			targetScreenPos = Camera.main.WorldToScreenPoint(wVec);
		}

		targetScreenPos.x = startX;

		yield return new WaitForSeconds(0.1f);
		
		while ( loopCount > 0 )
		{	
			loopCount--;

			float dist = 0;
			targetScreenPos.x = startX;
			
			yield return new WaitForSeconds(0.35f);

			bTapDown = true;
			
			yield return new WaitForSeconds(0.25f);
			
			// The finger moves at 75% of screen width per second, from x=100 until 100 pixels from
			// the right edge. On an 800-pixel screen that covers 600 pixels in one second.
			while ( dist + startX < Camera.main.pixelWidth-100.0f )
			{
				yield return new WaitForEndOfFrame();
				dist += Time.deltaTime*Camera.main.pixelWidth*0.75f;
				targetScreenPos.x = startX + dist;
			}

			bTapDown = false;

			yield return new WaitForSeconds(0.5f);
		}

		StartCoroutine( FadeFinger(false) );	
	}


	IEnumerator FadeFinger( bool fadeIn )
	{
		if ( fadeIn ) { renderer.enabled = true; }
		
		float value = fadeIn ? 0.0f : 1.0f;
		float speed = fadeIn ? 10.0f : -10.0f;
		
		// Alpha changes by 10 per second, so a fade takes about 0.1 s, and the last step may
		// overshoot past 1 or below 0.
		while ( fadeIn && value < 1.0f || !fadeIn && value > 0.0f )
		{
			value += Time.deltaTime*speed;
			Color col = renderer.material.GetColor("_Color");
			col.a = value;
			renderer.material.SetColor("_Color",col);
			yield return null;
		}

		// Disabling the renderer after fading out also makes Update return early.
		if ( !fadeIn ) { renderer.enabled = false; }
	}


	IEnumerator Tap()
	{
		int loopCount = 3;

		renderer.enabled = true;

		StartCoroutine( FadeFinger(true) );	

		yield return new WaitForSeconds(0.1f);
		
		// Three presses, each held 0.5 s and released for 0.5 s.
		while ( loopCount > 0 )
		{	
			loopCount--;
		
			gameObject.transform.rotation	= Camera.main.transform.localRotation;

			bTapDown = true;
			
			yield return new WaitForSeconds(0.5f);

			bTapDown = false;
			
			yield return new WaitForSeconds(0.5f);
		}

		StartCoroutine( FadeFinger(false) );		
	}
}
