/*
 * A static message bus keyed by message name. Each closed T has its own table, which keeps one
 * combined multicast delegate per name, and Broadcast invokes every handler on it with the
 * argument.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public delegate void Callback<T>(T arg1);

public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER
}

public static class NUBroadcastMessenger<T>
{
	private static Dictionary<string, Delegate> m_listeners = new Dictionary<string, Delegate>();

	public static void AddListener(string message, Callback<T> handler)
	{
		Delegate current;
		// For a new name, TryGetValue leaves current null, and Delegate.Combine(null, handler)
		// yields just the handler.
		m_listeners.TryGetValue(message, out current);
		m_listeners[message] = Delegate.Combine(current, handler);
	}

	public static void RemoveListener(string message, Callback<T> handler)
	{
		Delegate current;
		if (m_listeners.TryGetValue(message, out current))
		{
			current = Delegate.Remove(current, handler);
			// Delegate.Remove returns null once the last handler is gone. Dropping the key then
			// makes a later Broadcast take the no-listener branch.
			if (current == null)
			{
				m_listeners.Remove(message);
			}
			else
			{
				m_listeners[message] = current;
			}
		}
	}

	public static void Broadcast(string message, T arg)
	{
		// The default mode logs an error when no one listens.
		Broadcast(message, arg, MessengerMode.REQUIRE_LISTENER);
	}

	public static void Broadcast(string message, T arg, MessengerMode mode)
	{
		Delegate current;
		if (message != null && m_listeners.TryGetValue(message, out current))
		{
			((Callback<T>)current)(arg);
		}
		else if (mode == MessengerMode.REQUIRE_LISTENER)
		{
			Debug.LogError("Broadcasting message \"" + message + "\" but no listener found.");
		}
	}
}
