// Stand-in for the Unity engine (not the engine itself): plain physics, and components that only
// hold what the game sets on them (there is no renderer or sound device here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		Vector3 force;

		public void AddForce(Vector3 force)
		{
			this.force = this.force + force;
		}

		// Mass 1, no gravity.
		internal void Step()
		{
			velocity = (velocity + force * Time.deltaTime) * Math.Max(0, 1 - drag * Time.deltaTime);
			transform.position = transform.position + velocity * Time.deltaTime;
			force = Vector3.zero;
		}
	}

	// A sphere around its transform; overlaps are reported, never pushed apart.
	public class Collider : Component
	{
		public float radius;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Overlap()
		{
			Collider[] all = FindObjectsOfType<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						a.Enter(b);
						b.Enter(a);
					}
				}
			}
			touching = now;
		}

		void Enter(Collider other)
		{
			foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				b.Send("OnTriggerEnter", other);
			}
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Component
	{
	}
}
