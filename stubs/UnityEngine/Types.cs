// Stand-in for the Unity engine, not Unity itself: the value types, components and enums the
// scripts name, each doing only what the scripts ask of it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Value types, components and enums cut down to the fields and calls the scripts use; none of
	/// them draws, sounds or moves on its own.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
		{
			return from + (to - from) * Math.Clamp(t, 0, 1);
		}

		public override string ToString()
		{
			return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public enum KeyCode
	{
		Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, R,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3,
		Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7
	}

	public enum ForceMode
	{
		Force
	}

	public sealed class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName)
		{
		}
	}

	public sealed class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioListener : Component
	{
	}

	public class Camera : Component
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		internal Vector3 force;
		internal readonly HashSet<Collider> touching = new HashSet<Collider>();

		// Taken into the velocity at the next physics step.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			this.force += force;
		}
	}

	// Keeps what is set and whether it plays; no sound is made.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// This is only kept: nothing here starts playback when the source wakes, unlike Unity,
		/// where a source with a clip plays on awake while this is true.
		/// </summary>
		public bool playOnAwake = true;
		float mVolume = 1;

		public float volume
		{
			get { return mVolume; }
			set { mVolume = Math.Clamp(value, 0, 1); }
		}

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}
}
