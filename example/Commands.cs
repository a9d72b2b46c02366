using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The host's commands: wait S, click/press/release NAME, touch X Y, move X Y, lift, tap NAME,
// swipe NAME NAME..., key NAME, show, items (the item database's and inventory's own tests),
// quit. NAME is an object's name or the end of its path ("Dialog/OK"); the newest active one is
// used.
public static class Commands
{
	public const float FrameTime = 1.0f / 30.0f;

	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}
		Engine.Print(">", line.Trim());
		switch (words[0])
		{
			case "wait":
				Engine.Run(Number(words[1]), FrameTime);
				break;
			case "click":
			case "press":
			case "release":
				GameObject button = Find(words[1], true);
				if (button != null)
				{
					if (words[0] == "click")
					{
						UICamera.Click(button);
					}
					else
					{
						UICamera.Press(button, words[0] == "press");
					}
				}
				Engine.Step(FrameTime);
				break;
			case "touch":
			case "move":
				Finger(true, new Vector3(Number(words[1]), Number(words[2]), 0));
				break;
			case "lift":
				Finger(false, Input.mousePosition);
				break;
			case "tap":
			case "swipe":
				List<GameObject> touched = new List<GameObject>();
				for (int i = 1; i < words.Length; i++)
				{
					GameObject target = Find(words[i], false, touched);
					if (target != null && Camera.main != null)
					{
						touched.Add(target);
						Finger(true, Camera.main.WorldToScreenPoint(Centre(target)));
					}
				}
				Finger(false, Input.mousePosition);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Engine.Step(FrameTime);
				break;
			case "show":
				Show();
				break;
			case "items":
				NUItemDatabase.Instance.RunUnitTest();
				NUItemInventory.Instance.RunUnitTest();
				break;
			case "quit":
				return false;
			default:
				Engine.Print("host", "unknown command: " + words[0]);
				break;
		}
		return true;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Finger(bool down, Vector3 position)
	{
		Input.SetMouse(down, position);
		Engine.Step(FrameTime);
	}

	static Vector3 Centre(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		return c != null ? c.bounds.center : go.transform.position;
	}

	public static GameObject Find(string name, bool button)
	{
		return Find(name, button, new List<GameObject>());
	}

	// The newest active object with that name (or path end), other than those passed over; a
	// button needs an enabled collider.
	static GameObject Find(string name, bool button, List<GameObject> passOver)
	{
		List<GameObject> all = Engine.SceneObjects();
		for (int i = all.Count - 1; i >= 0; i--)
		{
			GameObject go = all[i];
			if (go.activeInHierarchy && !passOver.Contains(go) && Matches(go.transform, name.Split('/'), name.Split('/').Length - 1))
			{
				Collider c = go.GetComponent<Collider>();
				if (!button || (c != null && c.enabled))
				{
					return go;
				}
			}
		}
		Engine.Print("host", "no " + (button ? "button" : "object") + " " + name);
		return null;
	}

	// Names match with or without the "(Clone)" that Instantiate adds.
	static bool Matches(Transform t, string[] path, int last)
	{
		return last < 0 || (t != null && t.name.Replace("(Clone)", "") == path[last].Replace("(Clone)", "") && Matches(t.parent, path, last - 1));
	}

	public static void Show()
	{
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			if (label.enabled)
			{
				Engine.Print("label", Path(label.transform) + " = " + label.text);
			}
		}
	}

	static string Path(Transform t)
	{
		string path = t.name;
		for (int i = 0; i < 2 && t.parent != null; i++)
		{
			t = t.parent;
			path = t.name + "/" + path;
		}
		return path;
	}
}
