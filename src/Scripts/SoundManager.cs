/*
 * Plays audio clips, loaded from Resources by path, through AudioSource components added to this
 * object. One-shot sources are pooled, so the pool grows only to the most sounds playing at once.
 * Each looping path gets its own source, which is kept by path until StopLoop stops and destroys
 * it; SetLoopPitch adjusts that source in place.
 */
using UnityEngine;
using System.Collections.Generic;

// Plays the clips under Resources through AudioSources on its object: one-shots on a free
// source, loops on a source of their own until stopped.
public class SoundManager : NUSingletonMonoBehaviour<SoundManager>
{
	private List<AudioSource> m_sources = new List<AudioSource>();
	private Dictionary<string, AudioSource> m_loops = new Dictionary<string, AudioSource>();

	public void Play(string path)
	{
		Play(path, 1.0f);
	}

	public void Play(string path, float pitch)
	{
		AudioSource source = null;
		foreach (AudioSource s in m_sources)
		{
			if (!s.isPlaying)
			{
				source = s;
				break;
			}
		}
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			m_sources.Add(source);
		}
		// Loop and pitch are set on every play because a reused source keeps the pitch of its last
		// sound.
		source.clip = Resources.Load<AudioClip>(path);
		source.loop = false;
		source.pitch = pitch;
		source.Play();
	}

	public void StartLoop(string path)
	{
		// A second StartLoop for a path already looping is ignored, so a single StopLoop ends it.
		if (m_loops.ContainsKey(path))
		{
			return;
		}
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>(path);
		source.loop = true;
		source.Play();
		m_loops[path] = source;
	}

	public void StopLoop(string path)
	{
		AudioSource source;
		if (m_loops.TryGetValue(path, out source))
		{
			m_loops.Remove(path);
			source.Stop();
			Destroy(source);
		}
	}

	/// <summary>
	/// Does nothing for a path that is not looping.
	/// </summary>
	public void SetLoopPitch(string path, float pitch)
	{
		AudioSource source;
		if (m_loops.TryGetValue(path, out source))
		{
			source.pitch = pitch;
		}
	}
}
