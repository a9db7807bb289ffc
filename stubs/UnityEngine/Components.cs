// Plain stand-in for the game engine (see Host.cs): the physics, camera, rendering, sound and UI parts
// that the scripts call. No pixels are drawn and no sound is made; the state is kept and read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, drag, mass = 1;
		internal Vector2 force;

		public void AddForce(Vector2 f) { force += f; }
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal Vector2 center { get { return transform.TransformPoint(offset); } }
		internal Vector2 scale { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		internal Rigidbody2D body { get { for (Transform t = transform; t; t = t.parent) if (t.GetComponent<Rigidbody2D>()) return t.GetComponent<Rigidbody2D>(); return null; } }

		// The point of this shape nearest to p: p itself when it lies inside.
		internal abstract Vector2 Closest(Vector2 p);

		// The distance along the ray (direction of length 1) to this shape, or none within maxDistance.
		internal abstract float? Cast(Vector2 origin, Vector2 direction, float maxDistance);

		internal bool Overlaps(Collider2D other)
		{
			CircleCollider2D circle = this as CircleCollider2D ?? other as CircleCollider2D;
			if (circle)
			{
				Collider2D rest = circle == this ? other : this;
				return (rest.Closest(circle.center) - circle.center).magnitude <= circle.worldRadius;
			}
			Vector2 p = other.Closest(center);
			return (Closest(p) - p).sqrMagnitude < 1e-8f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float worldRadius { get { return radius * Mathf.Max(scale.x, scale.y); } }

		internal override Vector2 Closest(Vector2 p)
		{
			Vector2 d = p - center;
			return d.magnitude <= worldRadius ? p : center + d.normalized * worldRadius;
		}

		internal override float? Cast(Vector2 origin, Vector2 direction, float maxDistance)
		{
			Vector2 m = origin - center;
			float b = Vector2.Dot(m, direction), c = m.sqrMagnitude - worldRadius * worldRadius;
			if (c <= 0)
				return 0;
			float t = -b - Mathf.Sqrt(b * b - c);
			return b < 0 && b * b >= c && t <= maxDistance ? t : (float?)null;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal Vector2 half { get { return new Vector2(size.x * scale.x, size.y * scale.y) / 2; } }

		internal override Vector2 Closest(Vector2 p)
		{
			Vector2 c = center;
			return new Vector2(Mathf.Clamp(p.x, c.x - half.x, c.x + half.x), Mathf.Clamp(p.y, c.y - half.y, c.y + half.y));
		}

		internal override float? Cast(Vector2 origin, Vector2 direction, float maxDistance)
		{
			Vector2 c = center, h = half;
			return Host.Slab(new[] { origin.x, origin.y }, new[] { direction.x, direction.y }, new[] { c.x - h.x, c.y - h.y }, new[] { c.x + h.x, c.y + h.y }, maxDistance);
		}
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		Vector2 Point(int i) { return transform.TransformPoint(points[i] + offset); }

		internal override Vector2 Closest(Vector2 p)
		{
			Vector2 best = center;
			for (int i = 1; i < points.Length; i++)
			{
				Vector2 a = Point(i - 1), b = Point(i);
				float t = (b - a).sqrMagnitude < 1e-10f ? 0 : Mathf.Clamp01(Vector2.Dot(p - a, b - a) / (b - a).sqrMagnitude);
				Vector2 q = a + (b - a) * t;
				if (i == 1 || (q - p).sqrMagnitude < (best - p).sqrMagnitude)
					best = q;
			}
			return best;
		}

		// The nearest crossing of the ray with a segment, where o + t d = a + s (b - a).
		internal override float? Cast(Vector2 origin, Vector2 direction, float maxDistance)
		{
			float? nearest = null;
			for (int i = 1; i < points.Length; i++)
			{
				Vector2 a = Point(i - 1), e = Point(i) - a, w = a - origin;
				float cross = direction.x * e.y - direction.y * e.x;
				if (Mathf.Abs(cross) < 1e-8f)
					continue;
				float t = (w.x * e.y - w.y * e.x) / cross, s = (w.x * direction.y - w.y * direction.x) / cross;
				if (t >= 0 && t <= maxDistance && s >= 0 && s <= 1 && (nearest == null || t < nearest))
					nearest = t;
			}
			return nearest;
		}
	}

	public class Collision2D
	{
		public Vector2 relativeVelocity;
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Collider2D collider;
	}

	public static class LayerMask
	{
		public static int NameToLayer(string name) { return Host.layers.ContainsKey(name) ? Host.layers[name] : -1; }
	}

	public static class Physics2D
	{
		// The nearest collider on the mask's layers along the ray.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = distance;
			direction = direction.normalized;
			foreach (Collider2D collider in Host.Live().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
			{
				float? t = collider.Cast(origin, direction, nearest);
				if (t.HasValue)
				{
					nearest = t.Value;
					hit = new RaycastHit2D { point = origin + direction * nearest, collider = collider };
				}
			}
			return hit;
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = Mathf.Infinity;
			foreach (BoxCollider box in Host.Live().SelectMany(g => g.GetComponents<BoxCollider>()))
			{
				Vector3 c = box.transform.TransformPoint(box.center), h = Vector3.Scale(box.size, box.transform.lossyScale) / 2;
				h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
				float? t = Host.Slab(new[] { ray.origin.x, ray.origin.y, ray.origin.z }, new[] { ray.direction.x, ray.direction.y, ray.direction.z },
					new[] { c.x - h.x, c.y - h.y, c.z - h.z }, new[] { c.x + h.x, c.y + h.y, c.z + h.z }, nearest);
				if (t.HasValue)
				{
					nearest = t.Value;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main { get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }

		internal Vector2 halfView { get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfView.x, c.y + (p.y / Screen.height * 2 - 1) * halfView.y, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward); }
	}

	public static class Screen
	{
		public static int width = 800, height = 600, sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Behaviour
	{
		Material own;
		internal bool visible;

		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	// isPlaying: a played clip until it is stopped, or a one-shot for its length.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		bool playing;
		float oneShotEnd = -1;

		public bool isPlaying { get { return playing || Time.time < oneShotEnd; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip shot) { oneShotEnd = Mathf.Max(oneShotEnd, Time.time + shot.length); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}
}

namespace UnityEngine.UI
{
	// CrossFadeAlpha moves the colour's alpha to the target over the duration.
	public class Graphic : Behaviour
	{
		Color baseColor = Color.white;
		float fadeFrom, fadeTo, fadeStart, fadeDuration = -1;

		public Color color
		{
			get
			{
				Color c = baseColor;
				if (fadeDuration >= 0)
					c.a = fadeDuration == 0 ? fadeTo : Mathf.Lerp(fadeFrom, fadeTo, (Time.time - fadeStart) / fadeDuration);
				return c;
			}
			set { baseColor = value; fadeDuration = -1; }
		}

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			fadeFrom = color.a;
			fadeTo = alpha;
			fadeStart = Time.time;
			fadeDuration = duration;
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
