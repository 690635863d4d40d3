// Stand-in for the Unity engine's components and values that the game's scripts use: each keeps
// what it was given, so that the start program can show it.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
		}

		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green { get { return new Color(0, 1, 0, 1); } }

		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 toTarget = worldPosition - position;
			forward = toTarget * (1 / toTarget.magnitude);
		}
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Velocity is only stored here: no frame moves the object by it, unlike Unity, whose
		/// physics moves a body by its velocity each step.
		/// </summary>
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Transform transform;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true for good in this stub, unlike Unity, where it turns false when the
		/// clip ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Animator : Behaviour
	{
		public System.Collections.Generic.SortedDictionary<string, object> parameters = new System.Collections.Generic.SortedDictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
	}

	// Keeps the clip last played or faded to, and the time of that call.
	public class Animation : Behaviour
	{
		public string clip;
		public float playedAt;

		public void Play(string animation)
		{
			clip = animation;
			playedAt = Time.time;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;

		public float fillAmount
		{
			get { return fill; }
			set { fill = System.Math.Clamp(value, 0, 1); }
		}
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
