// Stand-in for the Unity engine (not the engine itself): objects, the scene they live in, and the
// transform hierarchy. Only the angle about the vertical axis is kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();

		public static bool operator ==(Object a, Object b)
		{
			return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		/// <summary>
		/// Unity gives the clone the rotation passed in and the original's active state; this stub
		/// ignores the rotation and always makes the copy active.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, null, copies);
			// Fields that point at a part of the original point at the same part of the copy.
			foreach (Object o in copies.Values)
			{
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(declared))
					{
						if (f.GetValue(o) is Object value && copies.TryGetValue(value, out Object part))
						{
							f.SetValue(o, part);
						}
					}
				}
			}
			copy.active = true;
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.active = original.active;
			copy.transform.parent = parent;
			copy.transform.local = original.transform.local;
			copy.transform.angle = original.transform.angle;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)c.MemberwiseClone();
				copy.components.Add(clone);
				copies[c] = clone;
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Only GameObjects are removed here; a component passed to Destroy stays, unlike Unity,
		/// which removes that component from its object.
		/// </summary>
		internal static void DestroyDue()
		{
			foreach (var pair in doomed.Where(p => p.Value <= Time.time + Time.deltaTime / 2).ToArray())
			{
				doomed.Remove(pair);
				(pair.Key as GameObject)?.Remove();
			}
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return GameObject.scene.Where(o => o.live).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		internal bool live
		{
			get { return active && (transform.up is null || transform.up.gameObject.live); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		internal void Remove()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Remove();
			}
			transform.up?.children.Remove(transform);
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Searches inactive children too, unlike Unity's default, which skips them.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				found = found ?? child.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class Transform : Component
	{
		internal Vector3 local;
		internal float angle;
		internal Transform up;
		internal List<Transform> children = new List<Transform>();

		float yaw
		{
			get { return up is null ? angle : angle + up.yaw; }
		}

		public Vector3 position
		{
			get { return up is null ? local : up.position + Turn(local, up.yaw); }
			set { local = up is null ? value : Turn(value - up.position, -up.yaw); }
		}

		public Vector3 forward
		{
			get { return Turn(Vector3.forward, yaw); }
		}

		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 p = position;
				float a = yaw;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				angle = a - (up is null ? 0 : up.yaw);
			}
		}

		public void Rotate(Vector3 eulers)
		{
			angle += eulers.y;
		}

		// A positive angle turns +z toward +x.
		static Vector3 Turn(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180;
			float s = (float)Math.Sin(r), c = (float)Math.Cos(r);
			return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}
	}
}
