/*
 * Shows a floating sprite that rises at a set speed and fades out linearly over its lifetime, then
 * destroys its GameObject. Configure must run first to build the sprite.
 */
using UnityEngine;

public class HitSprite : MonoBehaviour {

	float m_speed;
	float lifeTime          = 2;
	float originalLifetime  = 2;
	
	public void Configure(string name, Vector3 pos)
	{
		Configure(name, pos, .5f, 2.0f);
	}
	public void Configure(string name, Vector3 pos, float duration)
	{
		Configure(name, pos, duration, 2.0f);
	}

	public void Configure(string name, Vector3 pos, float duration, float speed)
    {
		lifeTime = duration;
		originalLifetime = lifeTime;
		gameObject.AddComponent<SpriteRenderer>();
		m_speed = speed;

		Texture2D texture = (Texture2D)Resources.Load(name);
        // The fixed 256 by 128 rect means the loaded texture must be at least that size.
        Sprite sprite = Sprite.Create(texture, new Rect(0,0,256,128), new Vector2(0.5f,0.5f));

		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = sprite;
		
        gameObject.transform.position = pos;
        gameObject.transform.rotation = Camera.main.transform.localRotation;
    }

    void Update()
    {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + Time.deltaTime*m_speed, gameObject.transform.position.z);
        Color tempCol = this.renderer.material.color;
        // Alpha is remaining life over total life: with a duration of 0.5, alpha is 0.5 after 0.25
        // seconds.
        this.renderer.material.color = new Color(tempCol.r, tempCol.g, tempCol.b, lifeTime / originalLifetime);
		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0)
			Destroy(gameObject);
    }
}
