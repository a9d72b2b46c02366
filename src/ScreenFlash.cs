/*
 * Builds a white sprite two units in front of the main camera, parented to it and kept across
 * scene loads. When FlashScreen is called, the sprite fades from opaque to transparent over
 * FLASHTIME seconds. Init runs at Awake and again from FlashScreen if no flash object exists yet,
 * for example when there was no main camera at Awake.
 */
using System.Collections;
using UnityEngine;

public class ScreenFlash : MonoBehaviour
{
    public const float FLASHTIME = 0.1f;

    public GameObject screenFlash;

    public void Awake()
    {
        Init();
    }

    public void Init()
    {
        // Without a main camera nothing is built and screenFlash stays null, so FlashScreen then
        // does nothing.
        if (Camera.main == null)
        {
            return;
        }

        Vector3 position = Camera.main.transform.position + Camera.main.transform.forward * 2;

        Texture2D texture = (Texture2D)Resources.Load("Materials/screenflash");
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f));

        screenFlash = new GameObject("ScreenFlash", new System.Type[] { typeof(SpriteRenderer) });
        SpriteRenderer spriteRenderer = screenFlash.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = sprite;

        screenFlash.transform.parent = Camera.main.transform;
        screenFlash.transform.position = position;
        screenFlash.transform.rotation = Camera.main.transform.rotation;

        screenFlash.renderer.material.color = new Color(1, 1, 1, 0);
        // Scaled 20 times, the 32-pixel sprite becomes 6.4 units wide at Sprite.Create's default
        // of 100 pixels per unit.
        screenFlash.transform.localScale = new Vector3(20, 20, 20);

        DontDestroyOnLoad(screenFlash);
    }

    public void FlashScreen()
    {
        if (screenFlash == null)
        {
            Init();
        }

        if (screenFlash != null)
        {
            screenFlash.renderer.material.color = new Color(1, 1, 1, 1);
            // The coroutine is started by name, so it must keep the name ContinueFlash.
            StartCoroutine("ContinueFlash");
        }
    }

    IEnumerator ContinueFlash()
    {
        float flashTime = FLASHTIME;
        Color originalColour = screenFlash.renderer.material.color;
        while (flashTime > 0)
        {
            // Alpha falls linearly with the remaining time, so halfway through FLASHTIME it is
            // 0.5.
            screenFlash.renderer.material.color = new Color(originalColour.r, originalColour.g, originalColour.b, flashTime / FLASHTIME);
            flashTime -= Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        // Setting alpha to zero after the loop ensures the flash ends fully transparent even if
        // the last step left some alpha.
        screenFlash.renderer.material.color = new Color(originalColour.r, originalColour.g, originalColour.b, 0);
    }
}
