using UnityEngine;

public class NUSingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_instance;

	// The live one, else a new object kept from scene to scene that holds it.
	public static T Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = (T)FindObjectOfType(typeof(T));
			}
			if (s_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<T>();
			}
			return s_instance;
		}
	}

	public virtual void Awake()
	{
		if (s_instance == null)
		{
			s_instance = this as T;
		}
	}
}
