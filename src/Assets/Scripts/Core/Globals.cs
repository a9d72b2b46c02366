/*
 * Holds game-wide static state: layer indices, pause and effect time scales, difficulty, camera
 * shake values and flags. Init creates two objects that survive scene loads, one that flashes the
 * screen and one that holds saved stats. GetStats and FlashScreen reach those objects, so Init
 * must run before either of them is called.
 */
using UnityEngine;

public class Globals : MonoBehaviour {

	public const int LAYER_ENEMY    = 8;
	public const int LAYER_GUI      = 9;
	public const int LAYER_MAINMENU = 10;
	public const int LAYER_OBSTACLE = 11;

	public static  bool   gTestLevel               = true;
	public static float    m_pauseTimeScale           = 1.0f;
	public static float    m_fxTimeScale              = 1.0f;
	public static float    ENEMY_PROJECTILE_SPEED     = 0.15f;
	public static float    m_fDifficulty              = 1.0f;
	public static float    gCameraShakeMag            = 0.2f;
	public static GameObject g_screenFlash;
	public static bool g_firstIsland = true;
	public static int lastDeath;
	public static int lastAttack;
	public static bool g_useProjectors = true;
	public static GameObject g_stats;
	public static Vector3 gCameraShake;
	public static float gFCameraShakeTime;
	public static bool g_mute = false;
	public static bool g_bGameCircle;

	/// <summary>
	/// Pausing is expressed through the time scale, so any value of zero or below counts as paused.
	/// </summary>
	public static bool IsPaused() {
		return m_pauseTimeScale <= 0.0f;
	}

	public static void Init() {
		//This is stuff that carries from scene to scene
		if (g_screenFlash == null)
		{
			g_screenFlash = new GameObject();
			g_screenFlash.name = "ScreenFlash";
			g_screenFlash.AddComponent<ScreenFlash>();
			GameObject.DontDestroyOnLoad(g_screenFlash); 
		}
		
		if (g_stats == null)
		{
			g_stats = new GameObject();
			g_stats.name = "Stats";
			GameObject.DontDestroyOnLoad(g_stats);
			g_stats.AddComponent<GameData>();
			
			//Load and Save stats
			g_stats.GetComponent<GameData>().Open("stats");
			
		}
		
	}
	public static GameData GetStats()
	{
		return g_stats.GetComponent<GameData>();
	}
	
	public static void FlashScreen()
	{
		g_screenFlash.GetComponent<ScreenFlash>().FlashScreen();
		
	}
	
}
