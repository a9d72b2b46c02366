/*
 * Plays the promo video through the shared video player when clicked.
 */
using UnityEngine;

public class PlayMovie : MonoBehaviour {

    public void OnClick()
    {
        VideoPlayer.Instance.Play("Promo.mp4");
    }
}
