// Stand-in for Unity's runtime services (UnityEngine): Time, Debug, Screen, Input, Application,
// Resources and the asset types (TextAsset, Sprite, Texture2D, AudioClip, Material). Art and
// sounds are not here: Resources gives a blank placeholder for them. Not Unity's code: written
// from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1.0f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			deltaTime = 0;
			unscaledDeltaTime = 0;
			time = 0;
			realtimeSinceStartup = 0;
			timeScale = 1.0f;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("log", message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Engine.Print("warning", message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Engine.Print("error", message == null ? "Null" : message.ToString());
		}

		/// <summary>
		/// Empty here; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}

		public static void DebugBreak()
		{
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size here, where Unity reports the real screen.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}

	public enum KeyCode
	{
		Escape,
		A,
		C,
		W
	}

	// Input as the host sets it: the mouse (the finger) and keys pressed for one frame.
	public static class Input
	{
		static bool s_mouse;
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }

		public static void SetMouse(bool down, Vector3 position)
		{
			mousePosition = position;
			s_mouse = down;
		}

		public static void PressKey(KeyCode key)
		{
			s_keys.Add(key);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_mouse;
		}

		public static bool GetKey(KeyCode key)
		{
			return s_keys.Contains(key);
		}

		/// <summary>
		/// Gives the same answer as GetKey: a pressed key counts only until EndFrame, whereas
		/// Unity's GetKey stays true while the key is held and GetKeyDown is true only on the first
		/// frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return s_keys.Contains(key);
		}

		internal static void EndFrame()
		{
			s_keys.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			s_mouse = false;
			mousePosition = Vector3.zero;
		}
	}

	public enum RuntimePlatform
	{
		IPhonePlayer,
		Android
	}

	public static class SystemInfo
	{
		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			// Always Android here, unlike Unity, which reports the platform the game runs on.
			get { return RuntimePlatform.Android; }
		}

		public static string persistentDataPath
		{
			get { return Engine.PersistentDataPath; }
		}

		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static void LoadLevel(string name)
		{
			Engine.QueueLoad(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Engine.QueueLoad(name, true);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			return Engine.QueueLoad(name, true);
		}

		public static void Quit()
		{
			Engine.Print("app", "Quit");
			Engine.QuitRequested = true;
		}
	}

	// Loads what the host registered as a prefab, else a .xml/.txt file under the Resources
	// folder, else (art and sound) a blank placeholder of the asked type.
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			Object prefab = Engine.FindPrefab(path);
			if (prefab != null)
			{
				if (typeof(Component).IsAssignableFrom(type))
				{
					return ((GameObject)prefab).GetComponent(type);
				}
				return type.IsInstanceOfType(prefab) ? prefab : null;
			}
			if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
			{
				return null;
			}
			string key = path + ":" + type.Name;
			Object asset;
			if (s_loaded.TryGetValue(key, out asset))
			{
				return asset;
			}
			foreach (string ext in new string[] { ".xml", ".txt" })
			{
				string file = Path.Combine(Engine.ResourcesPath, path + ext);
				if (File.Exists(file) && type.IsAssignableFrom(typeof(TextAsset)))
				{
					asset = new TextAsset(File.ReadAllText(file));
				}
			}
			// When no prefab or text file matches, a blank placeholder is made, where Unity would
			// return null for a missing asset.
			if (asset == null)
			{
				asset = Placeholder(type);
			}
			if (asset != null)
			{
				asset.name = Path.GetFileName(path);
				s_loaded[key] = asset;
			}
			return asset;
		}

		static Object Placeholder(Type type)
		{
			if (type == typeof(Sprite))
			{
				return Sprite.Create(new Texture2D(), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f));
			}
			if (type == typeof(AudioClip))
			{
				return new AudioClip();
			}
			if (type == typeof(Material))
			{
				return new Material(Color.white);
			}
			if (type == typeof(Texture2D) || type == typeof(Object))
			{
				return new Texture2D();
			}
			return null;
		}

		internal static void Clear()
		{
			s_loaded.Clear();
		}
	}

	public class TextAsset : Object
	{
		readonly string m_text;

		public TextAsset(string text)
		{
			m_text = text;
		}

		public string text
		{
			get { return m_text; }
		}
	}

	public class Texture2D : Object
	{
	}

	public class Sprite : Object
	{
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.rect = rect;
			s.name = texture == null ? "Sprite" : texture.name;
			return s;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Fixed at one second here; in Unity the clip's length comes from its audio data.
		/// </summary>
		public float length = 1.0f;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public Material(Color color)
		{
			this.color = color;
		}

		public Material(Material source)
		{
			m_colors = new Dictionary<string, Color>(source.m_colors);
			name = source.name;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return m_colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color)
		{
			m_colors[propertyName] = color;
		}
	}
}
