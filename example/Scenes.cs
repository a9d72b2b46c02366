using System;
using System.Reflection;
using UnityEngine;

// The scenes and prefabs the game loads, built as the Unity editor would have laid them out:
// each script on the object it belongs to, with the children and fields it looks up.
public static partial class Scenes
{
	public static void Register()
	{
		Engine.Scene("MainMenu", MainMenu);
		Engine.Scene("Transition", Transition);
		Engine.Scene(GameLevel, Level);
		// Every static non-public field of StageLib is scanned. Fields that are not string[], or
		// are null, fall back to an empty array and add no scenes.
		foreach (FieldInfo field in typeof(StageLib).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
		{
			foreach (string level in field.GetValue(null) as string[] ?? new string[0])
			{
				// Each level name becomes a scene that builds an island from that name.
				Engine.Scene(level, () => Island(level));
			}
		}
		// Fills the static enemy and projectile fields that Island reads.
		Prefabs();
	}

	static GameObject Node(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		// A null parent leaves the object at the scene root.
		go.transform.parent = parent;
		return go;
	}

	static GameObject Label(string name, Transform parent, string text)
	{
		GameObject go = Node(name, parent, typeof(UILabel));
		go.GetComponent<UILabel>().text = text;
		return go;
	}

	// An NGUI button: a sprite with a collider to take touches, and its caption if it has one.
	static GameObject Button(string name, Transform parent, string caption)
	{
		GameObject go = Node(name, parent, typeof(UISprite), typeof(BoxCollider), typeof(UIButton));
		// Without a caption the button has no Label child, as with the powerup slots.
		if (caption != null)
		{
			Label("Label", go.transform, caption);
		}
		return go;
	}

	// The award banner: AchievementsDisplay shows the award's name and picture on it.
	static void Banner(Transform parent)
	{
		AchievementsDisplay display = Node("AwardBanner", parent, typeof(UISprite), typeof(AchievementsDisplay)).GetComponent<AchievementsDisplay>();
		display.awardName = Label("AwardName", display.transform, "").GetComponent<UILabel>();
		display.awardPicture = Node("AwardPicture", display.transform, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
	}

	static void OnClick(GameObject button, MonoBehaviour target, string method)
	{
		button.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
	}

	static GameObject MainCamera(Vector3 position)
	{
		GameObject camera = Node("Main Camera", null, typeof(Camera), typeof(AudioListener));
		// The "MainCamera" tag is what Camera.main looks for.
		camera.tag = "MainCamera";
		camera.transform.position = position;
		return camera;
	}
}
