// Stand-in for UnityEngine.Events: the events that buttons and scroll views raise.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>Base of the events; Instantiate gives a copy a new, empty event.</summary>
	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action call) => listeners.Add(call);

		public void RemoveAllListeners() => listeners.Clear();

		public void Invoke()
		{
			foreach (var call in listeners.ToArray())
				call();
		}
	}

	public class UnityEvent<T> : UnityEventBase
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> call) => listeners.Add(call);

		public void RemoveAllListeners() => listeners.Clear();

		public void Invoke(T arg)
		{
			foreach (var call in listeners.ToArray())
				call(arg);
		}
	}
}

namespace UnityEngine.EventSystems
{
}
