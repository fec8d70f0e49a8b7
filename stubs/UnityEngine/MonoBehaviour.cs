// Stand-in for the Unity engine (not the engine itself): behaviours, their messages and invokes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		class Call
		{
			public MonoBehaviour target;
			public string name;
			public float time;
			public float rate;
		}

		static List<Call> calls = new List<Call>();
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			calls.Add(new Call { target = this, name = methodName, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			calls.RemoveAll(c => ReferenceEquals(c.target, this) && c.name == methodName);
		}

		internal static void InvokeDue()
		{
			calls.RemoveAll(c => c.target.destroyed);
			foreach (Call c in calls.Where(c => c.time <= Time.time + Time.deltaTime / 2).ToArray())
			{
				if (calls.Contains(c))
				{
					c.time += c.rate;
					if (c.rate <= 0)
					{
						calls.Remove(c);
					}
					c.target.Send(c.name);
				}
			}
		}

		// Calls the method of that name, public or private, on the most derived class that declares it.
		internal void Send(string message, params object[] args)
		{
			Type[] types = args.Select(a => a.GetType()).ToArray();
			for (Type t = GetType(); t != typeof(MonoBehaviour) && !destroyed; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(message, declared, null, types, null);
				if (m != null)
				{
					m.Invoke(this, args);
					return;
				}
			}
		}
	}
}
