// Stand-in for SplineController (community code from the Unify wiki, not the project's): moves
// its object along a Catmull-Rom spline through the children of SplineRoot over Duration seconds.
// Not the maker's code: written from the game's calls.
using UnityEngine;

public enum eWrapMode
{
	ONCE,
	LOOP
}

public class SplineController : MonoBehaviour
{
	// A frame's time is a float a little off its true value: within this of the end is the end.
	const double EndTolerance = 1e-6;

	public GameObject SplineRoot;
	public float Duration = 10.0f;
	public eWrapMode WrapMode = eWrapMode.ONCE;
	public bool AutoStart = true;
	public bool AutoClose = true;
	public bool HideOnExecute = true;

	// The nodes as they were when the path started, as the original takes them.
	Vector3[] m_points;
	Quaternion[] m_rotations;
	bool m_closed;
	bool m_running;
	bool m_paused;
	// How far along the path, 0 to 1; a double, so that Duration seconds of frames add up to 1.
	double m_t;

	void Start()
	{
		if (AutoStart)
		{
			ForceStart();
		}
	}

	public void ForceStart()
	{
		if (SplineRoot == null || SplineRoot.transform.childCount == 0)
		{
			return;
		}
		Transform root = SplineRoot.transform;
		int count = root.childCount;
		m_points = new Vector3[count];
		m_rotations = new Quaternion[count];
		for (int i = 0; i < count; i++)
		{
			Transform node = root.GetChild(i);
			m_points[i] = node.position;
			m_rotations[i] = node.rotation;
			if (HideOnExecute)
			{
				foreach (Renderer r in node.GetComponentsInChildren<Renderer>(true))
				{
					r.enabled = false;
				}
			}
		}
		m_closed = AutoClose;
		m_t = 0;
		m_running = true;
		Place(0);
	}

	public bool IsInterpolating()
	{
		return m_running;
	}

	public void SetPaused(bool paused)
	{
		m_paused = paused;
	}

	public void Reset()
	{
		m_running = false;
		m_paused = false;
		m_t = 0;
		m_points = null;
		m_rotations = null;
	}

	void Update()
	{
		if (!m_running || m_paused)
		{
			return;
		}
		m_t += Duration > 0 ? Time.deltaTime / (double)Duration : 1.0;
		if (m_t >= 1.0 - EndTolerance)
		{
			if (WrapMode == eWrapMode.LOOP)
			{
				m_t = System.Math.Max(0.0, m_t - 1.0);
				m_t -= System.Math.Floor(m_t);
			}
			else
			{
				m_t = 1.0;
				m_running = false;
			}
		}
		Place((float)m_t);
	}

	// Puts the object at t (0 the first node, 1 the end of the path).
	void Place(float t)
	{
		int segments = m_closed ? m_points.Length : m_points.Length - 1;
		if (segments <= 0)
		{
			transform.position = m_points[0];
			transform.rotation = m_rotations[0];
			return;
		}
		float s = t * segments;
		int i = Mathf.Min(Mathf.FloorToInt(s), segments - 1);
		float u = s - i;
		Vector3 p0 = m_points[Index(i - 1)];
		Vector3 p1 = m_points[Index(i)];
		Vector3 p2 = m_points[Index(i + 1)];
		Vector3 p3 = m_points[Index(i + 2)];
		float u2 = u * u;
		float u3 = u2 * u;
		transform.position = 0.5f * (2.0f * p1 + (p2 - p0) * u + (2.0f * p0 - 5.0f * p1 + 4.0f * p2 - p3) * u2 + (3.0f * p1 - p0 - 3.0f * p2 + p3) * u3);
		transform.rotation = Quaternion.Slerp(m_rotations[Index(i)], m_rotations[Index(i + 1)], u);
	}

	// A closed path wraps round its nodes; an open one holds at its ends.
	int Index(int i)
	{
		int n = m_points.Length;
		if (m_closed)
		{
			return ((i % n) + n) % n;
		}
		return Mathf.Clamp(i, 0, n - 1);
	}
}
