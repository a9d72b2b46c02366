// Stand-in for the Unity engine's player loop (UnityEngine): the scene of objects, the script
// lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), Instantiate,
// Destroy, coroutines, Invoke, scene loading and the frame. Not Unity's code: written from the
// game's calls. The class Engine is the host's side: register scene builders and prefabs, load a
// scene, run frames, set input, read what was printed, reset the world between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a simulated Unity scene for a host: scene builders and prefabs are registered by name,
	/// LoadLevel builds a scene, and each Step advances time and then, in order, calls Start, runs
	/// pending SDK answers, steps physics, calls Update, fires Invoke timers, resumes coroutines,
	/// advances Animators, calls LateUpdate, resumes end-of-frame coroutines, applies queued
	/// destroys and runs queued scene loads. Scripts are found and called by name through
	/// reflection, with a cache per type, method name and argument count. Objects built inside
	/// Asset are flagged as assets and get no lifecycle calls. Scripts created while a scene builds
	/// get Awake and OnEnable only after the builder returns. Reset destroys root objects over up
	/// to ten passes, then clears every queue and the shared static state.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> s_prefabs = new Dictionary<string, Object>();
		static readonly List<MonoBehaviour> s_pending = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, AsyncOperation>> s_loads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly List<Action> s_answers = new List<Action>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		static int s_buildDepth;
		static int s_assetDepth;
		static int s_frame;

		// Every line the host sees, in order; Output prints each one (the console by default).
		public static readonly List<string> Lines = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		public static int Exceptions;
		public static string PersistentDataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "save");
		public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
		public static bool QuitRequested;
		// With RealTime, Run paces frames by the wall clock, as a phone runs them.
		public static bool RealTime;

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float rate;
		}

		public static void Print(string kind, string text)
		{
			string line = kind + ": " + (text ?? "Null").Replace("\r", "").Replace("\n", " / ");
			Lines.Add(line);
			if (Output != null)
			{
				Output(line);
			}
		}

		// ---- the host's calls ----

		public static void Scene(string name, Action build)
		{
			s_scenes[name] = build;
		}

		// Builds objects as an asset (a prefab): it is outside the scene and never runs.
		public static GameObject Asset(Func<GameObject> build)
		{
			s_assetDepth++;
			try
			{
				return build();
			}
			finally
			{
				s_assetDepth--;
			}
		}

		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			GameObject go = Asset(build);
			s_prefabs[path] = go;
			return go;
		}

		internal static Object FindPrefab(string path)
		{
			Object o;
			return s_prefabs.TryGetValue(path, out o) ? o : null;
		}

		public static void LoadLevel(string name)
		{
			DoLoad(name, false, null);
		}

		public static void Step(float dt)
		{
			s_frame++;
			Time.Advance(dt);
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
			{
				if (Alive(b) && !b.m_started)
				{
					b.m_started = true;
					IEnumerator routine = Invoke(b, "Start", new object[0]) as IEnumerator;
					if (routine != null)
					{
						StartCoroutine(b, routine);
					}
				}
			}
			RunAnswers();
			Physics.Step(Time.deltaTime);
			Each(behaviours, "Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (Animator a in FindObjects(typeof(Animator)))
			{
				a.Advance(Time.deltaTime);
			}
			Each(behaviours, "LateUpdate");
			RunCoroutines(true);
			FlushDestroys();
			RunLoads();
			Input.EndFrame();
		}

		public static void Run(float seconds, float dt = 1.0f / 30.0f)
		{
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			for (float t = 0; t < seconds - 0.0001f; t += dt)
			{
				if (RealTime && clock.Elapsed.TotalSeconds < t)
				{
					System.Threading.Thread.Sleep(TimeSpan.FromSeconds(t - clock.Elapsed.TotalSeconds));
				}
				Step(dt);
				if (QuitRequested)
				{
					return;
				}
			}
		}

		// Sends a message (such as OnApplicationQuit) to every running script.
		public static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Alive(b))
				{
					Call(b, message);
				}
			}
		}

		// Destroys every object, kept ones too, and forgets scenes, prefabs, time and input.
		public static void Reset()
		{
			for (int pass = 0; pass < 10 && SceneObjects().Count > 0; pass++)
			{
				foreach (GameObject go in SceneObjects())
				{
					if (ReferenceEquals(go.transform.m_parent, null))
					{
						DestroyNow(go);
					}
				}
			}
			s_objects.Clear();
			s_scenes.Clear();
			s_prefabs.Clear();
			s_pending.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroyQueue.Clear();
			s_loads.Clear();
			s_answers.Clear();
			Resources.Clear();
			Physics.Clear();
			Time.Reset();
			Input.Reset();
			Application.loadedLevelName = string.Empty;
			Social.Active = null;
			Lines.Clear();
			Exceptions = 0;
			QuitRequested = false;
			PhonePlatform.Reset();
		}

		// ---- objects ----

		internal static void Register(GameObject go)
		{
			if (s_assetDepth > 0)
			{
				go.m_asset = true;
			}
			else
			{
				s_objects.Add(go);
			}
		}

		public static List<GameObject> SceneObjects()
		{
			return s_objects.FindAll(go => !go.m_destroyed);
		}

		internal static List<GameObject> Hierarchy(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			AddTree(root.transform, list);
			return list;
		}

		static void AddTree(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform child in t.m_children.ToArray())
			{
				AddTree(child, list);
			}
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					yield return go;
				}
				foreach (Component c in go.m_components.ToArray())
				{
					if (!c.m_destroyed && type.IsInstanceOfType(c))
					{
						yield return c;
					}
				}
			}
		}

		internal static bool MatchesPath(GameObject go, string path)
		{
			string[] parts = path.Trim('/').Split('/');
			Transform t = go.transform;
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (ReferenceEquals(t, null) || t.name != parts[i])
				{
					return false;
				}
				t = t.m_parent;
			}
			return !path.StartsWith("/") || ReferenceEquals(t, null);
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (s_types.TryGetValue(name, out found))
			{
				return found;
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type t in a.GetTypes())
				{
					if (t.Name == name || t.FullName == name)
					{
						s_types[name] = t;
						return t;
					}
				}
			}
			throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");
		}

		// ---- lifecycle ----

		static bool Alive(MonoBehaviour b)
		{
			return !b.m_destroyed && b.m_enabled && !b.gameObject.m_destroyed && b.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
			{
				foreach (Component c in go.m_components)
				{
					if (c is MonoBehaviour b && b.m_awoken)
					{
						list.Add(b);
					}
				}
			}
			return list;
		}

		static void Each(List<MonoBehaviour> behaviours, string message)
		{
			foreach (MonoBehaviour b in behaviours)
			{
				if (Alive(b) && b.m_started)
				{
					Call(b, message);
				}
			}
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.gameObject.m_asset)
			{
				return;
			}
			if (s_buildDepth > 0)
			{
				s_pending.Add(b);
			}
			else if (c.gameObject.activeInHierarchy)
			{
				Awaken(b);
			}
		}

		static void Awaken(MonoBehaviour b)
		{
			if (b.m_awoken || b.m_destroyed)
			{
				return;
			}
			b.m_awoken = true;
			Call(b, "Awake");
			if (b.m_enabled && !b.m_destroyed && b.gameObject.activeInHierarchy)
			{
				Call(b, "OnEnable");
			}
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || go.m_asset || s_buildDepth > 0)
			{
				return;
			}
			Activate(go.transform, now, true);
		}

		static void Activate(Transform t, bool active, bool first)
		{
			GameObject go = t.gameObject;
			if (!first && !go.m_activeSelf)
			{
				return;
			}
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_destroyed)
				{
					continue;
				}
				if (active)
				{
					if (!b.m_awoken)
					{
						Awaken(b);
					}
					else if (b.m_enabled)
					{
						Call(b, "OnEnable");
					}
				}
				else
				{
					if (b.m_awoken && b.m_enabled)
					{
						Call(b, "OnDisable");
					}
					StopCoroutines(b);
				}
			}
			foreach (Transform child in t.m_children.ToArray())
			{
				Activate(child, active, false);
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b == null || b.gameObject.m_asset || s_buildDepth > 0 || !b.gameObject.activeInHierarchy)
			{
				return;
			}
			if (!b.m_awoken)
			{
				Awaken(b);
			}
			else
			{
				Call(b, b.m_enabled ? "OnEnable" : "OnDisable");
			}
		}

		// ---- calling scripts by name ----

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found))
			{
				return found;
			}
			MethodInfo fallback = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name)
					{
						continue;
					}
					int count = m.GetParameters().Length;
					if (count == argCount && found == null)
					{
						found = m;
					}
					else if (count == 0 && fallback == null)
					{
						fallback = m;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			found = found ?? fallback;
			s_methods[key] = found;
			return found;
		}

		public static bool Call(Object target, string method, params object[] args)
		{
			bool found;
			Invoke(target, method, args, out found);
			return found;
		}

		internal static object Invoke(Object target, string method, object[] args)
		{
			bool found;
			return Invoke(target, method, args, out found);
		}

		static object Invoke(Object target, string method, object[] args, out bool found)
		{
			MethodInfo m = FindMethod(target.GetType(), method, args.Length);
			found = m != null;
			if (m == null)
			{
				return null;
			}
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, target.GetType().Name + "." + method);
				return null;
			}
		}

		internal static void Report(Exception e, string where)
		{
			Exceptions++;
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Print("exception", e.GetType().Name + " in " + where + ": " + e.Message + " " + at);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(source, null, map, pairs);
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			clone.transform.m_localPosition = position ?? source.transform.position;
			clone.transform.m_localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				ComponentAdded(pair.Value);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject d = new GameObject(s.name);
			d.m_activeSelf = s.m_activeSelf;
			d.tag = s.tag;
			map[s] = d;
			map[s.transform] = d.transform;
			d.transform.m_localPosition = s.transform.m_localPosition;
			d.transform.m_localRotation = s.transform.m_localRotation;
			d.transform.m_localScale = s.transform.m_localScale;
			if (!ReferenceEquals(parent, null))
			{
				d.transform.m_parent = parent;
				parent.m_children.Add(d.transform);
			}
			foreach (Component c in s.m_components)
			{
				if (c is Transform || c.m_destroyed)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = d;
				d.m_components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in s.transform.m_children)
			{
				CloneTree(child.gameObject, d.transform, map, pairs);
			}
			return d;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool builtIn = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || !(builtIn || Serialized(f)))
					{
						continue;
					}
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
			if (source is Behaviour b)
			{
				((Behaviour)target).m_enabled = b.m_enabled;
			}
		}

		// The fields that Unity's serialization keeps for a script: the public ones.
		static bool Serialized(FieldInfo f)
		{
			// Unlike Unity, this stub does not copy a private field marked SerializeField, because
			// only public fields pass this test.
			return !f.IsNotSerialized && !f.IsInitOnly && f.IsPublic && SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return SerializableType(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return SerializableType(t.GetGenericArguments()[0]);
			}
			return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null)
			{
				return null;
			}
			if (v is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Delegate)
			{
				return v is Delegate ? null : v;
			}
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					copy.SetValue(CopyValue(a.GetValue(i), map), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					copy.Add(CopyValue(e, map));
				}
				return copy;
			}
			if (v is ICollection)
			{
				// A public Dictionary field passes SerializableType and is copied here through its
				// collection constructor, so the clone gets the same entries. Unity does not
				// serialize dictionaries, so it leaves them out.
				return Activator.CreateInstance(t, v);
			}
			if (t.IsSerializable && t.Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj, float delay)
		{
			// Destroying an asset is silently ignored in this stub. Unity instead logs an error
			// saying that destroying assets is not permitted.
			if (obj == null || (obj is GameObject go && go.m_asset) || (obj is Component c && c.gameObject.m_asset))
			{
				return;
			}
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void FlushDestroys()
		{
			foreach (KeyValuePair<Object, float> entry in s_destroyQueue.ToArray())
			{
				if (entry.Value <= Time.time)
				{
					s_destroyQueue.Remove(entry);
					DestroyNow(entry.Key);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				List<GameObject> tree = Hierarchy(go);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_components.ToArray())
					{
						Retire(c);
					}
				}
				foreach (GameObject g in tree)
				{
					g.m_destroyed = true;
					s_objects.Remove(g);
				}
				Transform parent = go.transform.m_parent;
				if (!ReferenceEquals(parent, null))
				{
					parent.m_children.Remove(go.transform);
				}
			}
			else if (obj is Component c && !(obj is Transform))
			{
				Retire(c);
				c.gameObject.m_components.Remove(c);
			}
			else
			{
				// Here a Transform is only marked destroyed, with no message. Unity refuses to
				// destroy a Transform and logs an error that points to destroying the GameObject
				// instead.
				obj.m_destroyed = true;
			}
		}

		static void Retire(Component c)
		{
			if (c.m_destroyed)
			{
				return;
			}
			if (c is MonoBehaviour b && b.m_awoken)
			{
				if (b.m_enabled && b.gameObject.activeInHierarchy)
				{
					Call(b, "OnDisable");
				}
				Call(b, "OnDestroy");
				StopCoroutines(b);
				CancelInvoke(b, null);
			}
			c.m_destroyed = true;
		}

		// ---- scenes ----

		internal static AsyncOperation QueueLoad(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			op.additive = additive;
			s_loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		static void RunLoads()
		{
			while (s_loads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> load = s_loads[0];
				s_loads.RemoveAt(0);
				DoLoad(load.Key, load.Value.additive, load.Value);
			}
		}

		static void DoLoad(string name, bool additive, AsyncOperation op)
		{
			Action build;
			if (!s_scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in SceneObjects())
				{
					if (ReferenceEquals(go.transform.m_parent, null) && !go.m_kept)
					{
						DestroyNow(go);
					}
				}
				s_destroyQueue.Clear();
				Application.loadedLevelName = name;
			}
			Print("scene", name + (additive ? " (additive)" : ""));
			s_buildDepth++;
			try
			{
				build();
			}
			finally
			{
				s_buildDepth--;
			}
			List<MonoBehaviour> pending = new List<MonoBehaviour>(s_pending);
			s_pending.Clear();
			foreach (MonoBehaviour b in pending)
			{
				if (!b.m_destroyed && b.gameObject.activeInHierarchy)
				{
					Awaken(b);
				}
			}
			if (op != null)
			{
				op.isDone = true;
			}
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			// This stub starts a coroutine even when its owner's GameObject is inactive: the first
			// step runs at once, and RunCoroutines then ends it. Unity logs an error and does not
			// start it.
			Coroutine c = new Coroutine(owner, routine);
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_coroutines)
			{
				if (ReferenceEquals(c.owner, owner))
				{
					c.done = true;
				}
			}
		}

		static void Advance(Coroutine c)
		{
			c.waitFrame = -1;
			c.waitTime = -1;
			c.waitEndOfFrame = false;
			c.waitFor = null;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e, c.owner.GetType().Name + " coroutine");
					c.done = true;
					break;
				}
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.done = true;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				if (current is WaitForSeconds w)
				{
					c.waitTime = Time.time + w.m_Seconds;
				}
				else if (current is WaitForEndOfFrame)
				{
					c.waitEndOfFrame = true;
				}
				else if (current is Coroutine || current is AsyncOperation)
				{
					c.waitFor = current;
				}
				else
				{
					c.waitFrame = s_frame + 1;
				}
				break;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.done || c.owner.m_destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				bool ready;
				if (endOfFrame)
				{
					ready = c.waitEndOfFrame;
				}
				else if (c.waitFor is Coroutine other)
				{
					ready = other.done;
				}
				else if (c.waitFor is AsyncOperation op)
				{
					ready = op.isDone;
				}
				else if (c.waitTime >= 0)
				{
					ready = Time.time >= c.waitTime;
				}
				else
				{
					ready = c.waitFrame >= 0 && s_frame >= c.waitFrame;
				}
				if (ready)
				{
					Advance(c);
				}
			}
			s_coroutines.RemoveAll(c => c.done);
		}

		// An SDK's answer (such as a sign-in's) comes on the next frame, as a phone's does.
		internal static void NextFrame(Action answer)
		{
			s_answers.Add(answer);
		}

		static void RunAnswers()
		{
			List<Action> answers = new List<Action>(s_answers);
			s_answers.Clear();
			foreach (Action answer in answers)
			{
				try
				{
					answer();
				}
				catch (Exception e)
				{
					Report(e, "callback");
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.method = method;
			e.time = Time.time + delay;
			e.rate = rate;
			s_invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			List<InvokeEntry> due = s_invokes.FindAll(e => e.time <= Time.time);
			due.Sort((a, b) => a.time.CompareTo(b.time));
			foreach (InvokeEntry e in due)
			{
				if (!s_invokes.Contains(e))
				{
					continue;
				}
				if (e.owner.m_destroyed)
				{
					s_invokes.Remove(e);
					continue;
				}
				if (e.rate > 0)
				{
					e.time += e.rate;
				}
				else
				{
					s_invokes.Remove(e);
				}
				// If the method does not exist, Call returns false and nothing is logged in this
				// stub. Unity logs an error that the invoked method couldn't be called.
				Call(e.owner, e.method);
			}
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int waitFrame;
		internal float waitTime;
		internal bool waitEndOfFrame;
		internal object waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool additive;

		public bool isDone { get; internal set; }
	}
}
