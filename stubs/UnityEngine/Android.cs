// Stand-in for Unity's Java bridge (UnityEngine AndroidJavaClass, AndroidJavaObject, AndroidJNI,
// AndroidJNIHelper): there is no phone here, so each call the game makes into the phone SDKs is
// printed as one line. A java.util.HashMap keeps what is put into it, so a call that passes it
// prints its contents. Not Unity's code: written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct jvalue
	{
		public IntPtr l;
	}

	public class AndroidJavaObject : IDisposable
	{
		static readonly List<AndroidJavaObject> s_handles = new List<AndroidJavaObject>();
		readonly string m_className;
		readonly object[] m_args;
		internal readonly Dictionary<string, string> m_map = new Dictionary<string, string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			m_className = className;
			m_args = args;
		}

		internal string className
		{
			get { return m_className; }
		}

		public override string ToString()
		{
			if (m_className == "java.lang.String" && m_args.Length > 0)
			{
				return Convert.ToString(m_args[0]);
			}
			if (m_className == "java.util.HashMap")
			{
				List<string> pairs = new List<string>();
				foreach (KeyValuePair<string, string> p in m_map)
				{
					pairs.Add(p.Key + "=" + p.Value);
				}
				return "{" + string.Join(", ", pairs) + "}";
			}
			return m_className;
		}

		internal static string Describe(object[] args)
		{
			List<string> parts = new List<string>();
			foreach (object a in args)
			{
				parts.Add(Convert.ToString(a));
			}
			return "(" + string.Join(", ", parts) + ")";
		}

		internal static IntPtr Handle(AndroidJavaObject o)
		{
			s_handles.Add(o);
			return new IntPtr(s_handles.Count);
		}

		internal static AndroidJavaObject FromHandle(IntPtr handle)
		{
			int i = handle.ToInt32() - 1;
			return i >= 0 && i < s_handles.Count ? s_handles[i] : null;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Engine.Print("java", m_className + "." + methodName + Describe(args));
			return Result<T>(m_className + "." + methodName + "()");
		}

		internal static T Result<T>(string name)
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
			{
				return (T)(object)new AndroidJavaObject(name);
			}
			return default(T);
		}

		/// <summary>
		/// Returns a new index into s_handles on each call, not a JNI pointer as in Unity.
		/// </summary>
		public IntPtr GetRawObject()
		{
			return Handle(this);
		}

		public IntPtr GetRawClass()
		{
			return Handle(this);
		}

		/// <summary>
		/// Does nothing; Unity's Dispose releases the held Java reference.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Engine.Print("java", className + "." + methodName + Describe(args));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			return Result<T>(className + "." + methodName + "()");
		}

		public T GetStatic<T>(string fieldName)
		{
			return Result<T>(fieldName);
		}
	}

	public static class AndroidJNIHelper
	{
		static readonly List<string> s_methods = new List<string>();

		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
		{
			s_methods.Add(methodName);
			return new IntPtr(s_methods.Count);
		}

		internal static string MethodName(IntPtr methodID)
		{
			int i = methodID.ToInt32() - 1;
			return i >= 0 && i < s_methods.Count ? s_methods[i] : "?";
		}

		/// <summary>
		/// Wraps non-AndroidJavaObject arguments, numbers included, as java.lang.String objects;
		/// Unity passes primitives as primitive jvalues.
		/// </summary>
		public static jvalue[] CreateJNIArgArray(object[] args)
		{
			jvalue[] values = new jvalue[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				AndroidJavaObject o = args[i] as AndroidJavaObject ?? new AndroidJavaObject("java.lang.String", args[i]);
				values[i].l = AndroidJavaObject.Handle(o);
			}
			return values;
		}
	}

	public static class AndroidJNI
	{
		/// <summary>
		/// Prints the call and records HashMap.put pairs but always returns IntPtr.Zero, where
		/// Unity returns the Java method's result.
		/// </summary>
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			AndroidJavaObject target = AndroidJavaObject.FromHandle(obj);
			string method = AndroidJNIHelper.MethodName(methodID);
			List<object> values = new List<object>();
			foreach (jvalue v in args)
			{
				values.Add(AndroidJavaObject.FromHandle(v.l));
			}
			Engine.Print("java", (target == null ? "?" : target.className) + "." + method + AndroidJavaObject.Describe(values.ToArray()));
			if (target != null && target.className == "java.util.HashMap" && method == "put" && values.Count == 2)
			{
				target.m_map[Convert.ToString(values[0])] = Convert.ToString(values[1]);
			}
			return IntPtr.Zero;
		}
	}
}
