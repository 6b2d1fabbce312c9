// Stand-in for Unity's built-in components and assets that the game's scripts touch (Camera,
// Collider, GUITexture, GUIText, Animation, AudioSource, Animator, ...). No renderer, no audio:
// each keeps what was done to it, and sounds and animations are reported to the log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
			}
		}

		/// <summary>
		/// The ray starts at the camera's position here, whereas Unity starts it on the near clip
		/// plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			var h = Mathf.Clamp(fieldOfView, 1, 179) * Mathf.Deg2Rad / 2;
			var tan = (float)System.Math.Tan(h);
			var nx = position.x / Screen.width * 2 - 1;
			var ny = position.y / Screen.height * 2 - 1;
			var local = new Vector3(nx * tan * Screen.width / Screen.height, ny * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	// A box of the given size around its transform's position, aligned with the world axes.
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		public Bounds bounds { get { return new Bounds(transform.position, size); } }

		internal float Intersect(Ray ray)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			var c = transform.position;
			float[] lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			for (var i = 0; i < 3; i++)
			{
				if (System.Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			return near <= far && far >= 0 ? System.Math.Max(near, 0) : -1;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (var c in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList())
			{
				var t = c.enabled ? c.Intersect(ray) : -1;
				if (t < 0 || t > distance || (hitInfo.collider && t >= hitInfo.distance)) continue;
				hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
			}
			return hitInfo.collider;
		}
	}

	public class GUIElement : Behaviour
	{
		// The rect is transform.position (0..1 of the screen) plus pixelInset.
		public bool HitTest(Vector3 screenPosition)
		{
			var p = transform.position;
			// A GUIText reaching this cast throws here, unlike Unity, whose HitTest works for any
			// GUIElement.
			var inset = ((GUITexture)this).pixelInset;
			return new Rect(p.x * Screen.width + inset.x, p.y * Screen.height + inset.y, inset.width, inset.height).Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class AnimationClip : Object { }

	public class AudioClip : Object { }

	public class Material : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool isPlaying { get; private set; }
		string playing;

		public bool Play() { return Play(clip ? clip.name : ""); }
		public bool Play(string animation)
		{
			isPlaying = true;
			playing = animation;
			Debug.Log("Animation " + name + (animation.Length > 0 ? " plays " + animation : " plays"));
			// Always true in this stub; Unity returns false when the named animation cannot play.
			return true;
		}

		public bool IsPlaying(string name) { return isPlaying && playing == name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// Unity plays nothing from a source that is off or on an inactive object.
			if (!enabled || !gameObject.activeInHierarchy) return;
			isPlaying = true;
			Debug.Log("Sound " + name + " plays" + (clip ? " " + clip.name : ""));
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("Sound " + name + " stops");
		}

		public void PlayOneShot(AudioClip clip) { Debug.Log("Sound " + name + " plays once " + (clip ? clip.name : "nothing")); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// Any name is stored here; Unity warns when the Animator has no such parameter.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}

	public class Light : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		// Host side: seconds simulated so far.
		public float simulated;
		public void Simulate(float deltaTime) { simulated += deltaTime; }
	}

	public class InteractiveCloth : Component
	{
		// Host side: the forces added so far.
		public readonly List<Vector3> forces = new List<Vector3>();
		/// <summary>
		/// Position and radius are ignored in this stub; Unity applies the force around that point.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, float radius) { forces.Add(force); }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), label = new GUIStyle();
	}
}
