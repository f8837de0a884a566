// Stand-ins for Unity's audio (AudioClip, AudioSource: playing for the clip's length in scaled time), Animator
// (parameters, and the events of its clips that the host gives it), Camera (perspective rays) and the renderer
// (Renderer, Material, Shader, textures, Graphics, Gizmos): nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		float startedAt = -1f;
		public float time { get { return startedAt < 0 ? 0 : Time.time - startedAt; } set { startedAt = Time.time - value; } }
		public bool isPlaying { get { return startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length); } }
		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1f; }
		/// <summary>
		/// Empty here: nothing plays and no state changes, while Unity plays the clip once, scaled
		/// by volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot) { }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
	}

	public class Animator : Behaviour
	{
		[Serializable] class ClipEvent { public string parameter, method; public int value; public float delay; }
		[SerializeField] List<ClipEvent> events = new List<ClipEvent>();

		/// <summary>Host: when parameter takes value (a trigger: any value), send method to this GameObject after delay.</summary>
		public void AddEvent(string parameter, int value, string method, float delay)
		{
			events.Add(new ClipEvent { parameter = parameter, value = value, method = method, delay = delay });
		}
		void Fire(string parameter, int value, bool trigger)
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			foreach (var e in events)
				if (e.parameter == parameter && (trigger || e.value == value))
				{
					string method = e.method; GameObject go = gameObject;
					Engine.After(e.delay, () => { if (go) go.SendMessage(method, null, SendMessageOptions.DontRequireReceiver); });
				}
		}
		public void SetTrigger(string name) { Fire(name, 0, true); }
		public void SetInteger(string name, int value) { Fire(name, value, false); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		/// <summary>
		/// Whether the Camera component is enabled is not checked here, while Unity returns only an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.camera != null) return go.camera;
				return null;
			}
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (position.x / Screen.width * 2f - 1f) * tan * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2f - 1f) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];
		public string sortingLayerName = "Default";
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always false here, whereas Unity reports whether the graphics hardware can run the
		/// shader.
		/// </summary>
		public bool isSupported { get { return false; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; foreach (var p in source.properties) properties[p.Key] = p.Value; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? (float)v : 0f; }
		public void SetVector(string propertyName, Vector4 vector) { properties[propertyName] = vector; }
		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum RenderTextureFormat { ARGB32, Default }

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class RenderTexture : Texture
	{
		public RenderTextureFormat format;
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			return new RenderTexture { width = width, height = height, format = format };
		}
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public static class Graphics
	{
		/// <summary>
		/// Both overloads are empty here, so dest is left unchanged, while Unity copies source into
		/// dest through the material.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
