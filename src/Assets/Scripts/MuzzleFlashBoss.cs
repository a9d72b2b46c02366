using UnityEngine;

public class MuzzleFlashBoss : MonoBehaviour
{
    private GameObject mesh;

	// Use this for initialization
	void Start()
	{
        // Find the GameObject that contains the mesh.
        Transform meshTrans = this.transform.FindChild("MuzzleFlash");		
        // Requires a direct child named MuzzleFlash. It stays hidden until ShootWeapon shows it
        // for 0.1 seconds.
        mesh = meshTrans.gameObject;
        mesh.SetActive(false);
	}

	public void ShootWeapon()
	{
        // Enable the MuzzleFlash object to show it.
        mesh.SetActive(true);
		
		// Show for a few frames
		Invoke("HideMuzzleFlash", 0.1f);
	}

    protected void HideMuzzleFlash()
    {
        // Disable the MuzzleFlash object to hide it.
        this.mesh.SetActive(false);
    }
}
