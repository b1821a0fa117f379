// Stand-in for the rest of the Unity engine API that the scripts call: maths, physics bodies without
// a simulation, sound without audio, time, input, scenes and a UI label. Not Unity; only these members.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this * (1 / m) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	}

	// A rotation held as the direction it faces; roll is not kept.
	public struct Quaternion
	{
		Vector3 facing;

		internal Vector3 forward { get { return facing.magnitude > 0 ? facing : Vector3.forward; } }

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) { return new Quaternion { facing = forward.normalized }; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public class HideInInspector : Attribute { }

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored: unlike Unity, adding a component here does not also add the one it
		/// requires.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		/// <summary>
		/// Moves at once; Unity applies MovePosition at the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class AudioClip
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1f;
		float playedAt = float.NegativeInfinity;

		/// <summary>
		/// Pitch is ignored here; in Unity a higher pitch plays the clip faster, so it stops
		/// sooner.
		/// </summary>
		public bool isPlaying { get { return clip != null && Engine.clock < playedAt + clip.length; } }

		public void Play() { playedAt = Engine.clock; }
	}

	public static class Physics
	{
		static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			// A pair is ignored either way round, so both orders are forgotten.
			if (ignore)
				ignored.Add(Tuple.Create(a, b));
			else
			{
				ignored.Remove(Tuple.Create(a, b));
				ignored.Remove(Tuple.Create(b, a));
			}
		}

		public static bool GetIgnoreCollision(Collider a, Collider b)
		{
			return ignored.Contains(Tuple.Create(a, b)) || ignored.Contains(Tuple.Create(b, a));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	// The host fills these sets before a frame; they are cleared after it.
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseButtonsUp.Contains(button); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		// Recorded for the host, which ends on it.
		public static bool quitRequested { get; internal set; }

		public static void Quit() { quitRequested = true; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		// Takes effect at the start of the next frame.
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			Engine.loads.Add(Tuple.Create(sceneBuildIndex, mode));
		}
	}
}
