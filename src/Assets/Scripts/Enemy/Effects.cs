using UnityEngine;

public class Billboard : MonoBehaviour
{
		private Camera cam;
		void Start ()
		{
				cam = Camera.main;
		}

		void Update ()
		{
				//use the current transform position and the cameras current rotation(where its facing)
				//to create a position in world space to rotate to
				Vector3 rotateTo = transform.position + (cam.transform.rotation * Vector3.forward);
				
				//next get the rotated up vector
				Vector3 rotatedUp = (cam.transform.rotation * Vector3.up);
				
				transform.LookAt (rotateTo, rotatedUp);
		}
}

public class PulseColour : MonoBehaviour
{
		public Color pulseColour;
		public AnimationCurve fade;

		void Start ()
		{
	
		}

		void Update ()
		{		
				// Sampled at absolute game time, so all instances pulse in step.
				float pulseValue = fade.Evaluate (Time.time);
				this.renderer.material.color = Color.Lerp(Color.black, pulseColour, pulseValue);
		}
}

public class Faller : MonoBehaviour
{
		public Vector3 velocity;
		public float y_offset = 0.0f;
		public bool m_Falling = true;

		void Start ()
		{
	
		}

		public void SetFalling()
		{
			m_Falling =true;
			//incase there is no rigidbody, add one
			if(GetComponentsInChildren<Rigidbody>().Length == 0)
			{
				// OnTriggerEnter needs a Rigidbody on one side; gravity is off because Update
				// drives the fall.
				Rigidbody r = gameObject.AddComponent<Rigidbody>();
				r.useGravity =false;
			}
		}

		// Update is called once per frame
		void Update ()
		{
			// Speed drops 0.5 per frame, not per second; from rest it takes 40 frames to reach
			// -20.
			if (velocity.y > -20 && m_Falling) {
					velocity.y -= 0.5f;
					transform.position += velocity * Time.deltaTime;
			}
				
		}
	
		void OnTriggerEnter (Collider other)
		{
			// Only lands while moving down, so rising through a floor does not snap onto it.
			if (velocity.y < 0 && other.gameObject.tag == "Floor" && m_Falling) {
				
					transform.position = new Vector3 (transform.position.x, other.transform.position.y + y_offset, transform.position.z);
		
					velocity.y = 0;
					m_Falling = false;
					// Freezes the animation once landed.
					if(GetComponentInChildren<Animator>() != null)
						GetComponentInChildren<Animator>().speed = 0;
			}
		}
}
