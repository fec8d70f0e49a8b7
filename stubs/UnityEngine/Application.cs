// Stand-in for the Unity engine (not the engine itself): the frame loop, levels, time, input and
// saved preferences. The host registers its level builders and runs the game for a given time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static Action[] levels;
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			GameObject.scene.ToList().ForEach(o => o.Remove());
			loadedLevel = index;
			levels[index]();
		}

		// Runs fixed frames of Time.deltaTime; the keys and touches handed in are seen by the first.
		public static void Run(float seconds)
		{
			for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
			{
				Time.time += Time.deltaTime;
				foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
				{
					b.started = true;
					b.Send("Start");
				}
				Send("FixedUpdate");
				foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
				{
					r.Step();
				}
				Collider.Overlap();
				Send("Update");
				MonoBehaviour.InvokeDue();
				Object.DestroyDue();
				Input.keys.Clear();
				Input.touches.Clear();
			}
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started))
			{
				b.Send(message);
			}
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static float time;
	}

	public enum KeyCode { Space, Escape, R }

	public enum TouchPhase { Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 rawPosition;
	}

	public static class Input
	{
		public static List<KeyCode> keys = new List<KeyCode>();
		public static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public static class Screen
	{
		public const int width = 800;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void Break()
		{
		}
	}

	// Kept in PlayerPrefs.txt in the working directory, one key=value a line.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Load()
		{
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static bool HasKey(string key)
		{
			return Load().ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return Load().GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
}
