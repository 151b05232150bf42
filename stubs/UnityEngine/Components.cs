// Stand-in for Unity's rendering and sound components. Nothing is drawn or played: each keeps what
// the game sets and reads. A sound played is written to the host's log ("sound NAME volume V pitch P",
// V the volume heard: the clip's volume times AudioListener.volume),
// and OnBecameInvisible is sent when a renderer's object leaves the main camera's view.
// Left out: materials, meshes, particle simulation, audio mixing, every member the game does not call.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Engine.log.Add(string.Format(CultureInfo.InvariantCulture, "sound {0} volume {1:0.00} pitch {2:0.00}", clip == null ? "none" : clip.name, volumeScale * AudioListener.volume, pitch));
		}
	}

	public class Renderer : Component
	{
		internal static readonly Dictionary<Renderer, bool> visible = new Dictionary<Renderer, bool>();
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		internal static void CheckVisibility()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			Vector3 c = cam.transform.position;
			float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
			foreach (GameObject go in Engine.objects.ToArray())
				foreach (Component comp in go.components.ToArray())
				{
					Renderer r = comp as Renderer;
					if (r == null || r.destroyed) continue;
					Vector3 p = go.transform.position;
					bool now = r.enabled && go.activeInHierarchy && p.x > c.x - w && p.x < c.x + w && p.y > c.y - h && p.y < c.y + h;
					bool was;
					visible.TryGetValue(r, out was);
					visible[r] = now;
					if (was && !now) Engine.SendMessage(go, "OnBecameInvisible", null);
				}
			foreach (Renderer r in new List<Renderer>(visible.Keys)) if (r.destroyed) visible.Remove(r);
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
		public Vector3[] points = new Vector3[0];
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetVertexCount(int count) { System.Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		[System.NonSerialized] readonly double born = Engine.time;
		public bool IsAlive() { return Engine.time - born < duration; }
	}

	public class CanvasRenderer : Component { }

	public static class Screen
	{
		public const int width = 1280, height = 720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled) return cam;
					}
				return null;
			}
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			Vector3 c = cam.transform.position;
			float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
			return new Vector2((worldPoint.x - c.x + w) / (2 * w) * Screen.width, (worldPoint.y - c.y + h) / (2 * h) * Screen.height);
		}
	}
}
