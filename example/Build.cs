// The host's part of a scene: small helpers that make the objects a Unity scene would hold, and the one
// helper that fills unset widget and asset fields with blank ones (there is no art here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace ZombieSnipe.Example
{
	public static class Build
	{
		public static GameObject Make(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
			}
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
		{
			return Make(name, parent, active).AddComponent<T>();
		}

		/// <summary>An NGUI button: a widget with a collider, so a click has something to hit.</summary>
		public static GameObject Button(string name, Transform parent, bool active = true)
		{
			GameObject go = Make(name, parent, active);
			go.AddComponent<BoxCollider>();
			return go;
		}

		public static T[] Many<T>(string name, Transform parent, int count) where T : Component
		{
			return Enumerable.Range(0, count).Select(i => Add<T>(name + "_" + i, parent)).ToArray();
		}

		public static GameObject[] Objects(string name, Transform parent, int count, bool active = true)
		{
			return Enumerable.Range(0, count).Select(i => Make(name + "_" + i, parent, active)).ToArray();
		}

		public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }

		/// <summary>Fills each unset public field of a script that holds a widget, an object or an asset with a blank
		/// one: a child object of the field's name. Tweens start off, with the script's OnScalingDone as their end.</summary>
		public static T Fill<T>(T script) where T : MonoBehaviour
		{
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object value = f.GetValue(script);
				if (value is UnityEngine.Object o ? o != null : value != null) continue;
				object blank = Blank(f.FieldType, f.Name, script);
				if (blank != null) f.SetValue(script, blank);
			}
			return script;
		}

		static object Blank(Type type, string name, MonoBehaviour owner)
		{
			if (type == typeof(GameObject)) return Make(name, owner.transform);
			if (type == typeof(Transform)) return Make(name, owner.transform).transform;
			if (type == typeof(AudioClip)) return Clip(name);
			if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(1, 1) { name = name };
			if (type == typeof(Material)) return new Material((Shader)null) { name = name };
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (!typeof(Component).IsAssignableFrom(type) || type.Assembly == owner.GetType().Assembly) return null;
			GameObject go = Make(name, owner.transform);
			Component c = go.AddComponent(type);
			if (c is UIToggle || c is UIImageButton || c is UIProgressBar) go.AddComponent<BoxCollider>();
			if (c is UITweener tween)
			{
				tween.enabled = false;
				tween.onFinished.Add(new EventDelegate(owner, "OnScalingDone"));
			}
			return c;
		}

		/// <summary>Gives a tween an end: the method sent to the target when it is done.</summary>
		public static T OnDone<T>(T tween, MonoBehaviour target, string method) where T : UITweener
		{
			tween.onFinished.Add(new EventDelegate(target, method));
			return tween;
		}
	}
}
