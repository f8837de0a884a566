// Not Unity API: the small headless runtime behind the engine stand-in. It keeps the objects, runs the
// lifecycle (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, timers, Instantiate's copy
// and scene loading, and is driven frame by frame by the host (example/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int suspended;
		static int pendingLevel = -1;

		/// <summary>While true, new GameObjects are assets (prefabs, Resources): no lifecycle until instantiated.</summary>
		public static bool MakingAssets;
		/// <summary>The host's part of loading a scene: makes the objects scene N holds.</summary>
		public static Action<int> SceneBuilder;
		/// <summary>The scene names of the build, by index.</summary>
		public static string[] SceneNames = new string[0];
		/// <summary>Scenes loadable without an asset bundle.</summary>
		public static readonly HashSet<string> BuiltInScenes = new HashSet<string>();
		internal static readonly HashSet<string> BundleScenes = new HashSet<string>();
		/// <summary>Every exception a script threw (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested;
		/// <summary>Stand-ins that keep state of their own (sign-ins, ads) clear it here.</summary>
		internal static event Action Resetting;

		/// <summary>A fresh engine: every scene object destroyed (assets stay), time, input and prefs reset to the data folder.</summary>
		public static void Reset(string dataPath)
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null && !go.isAsset) DestroyNow(go);
			timers.Clear(); routines.Clear(); Errors.Clear(); BundleScenes.Clear();
			pendingLevel = -1; suspended = 0; QuitRequested = false; MakingAssets = false;
			Time.Reset(); Input.Reset();
			Resetting?.Invoke();
			Application.persistentDataPath = dataPath;
			Application.loadedLevel = 0;
			PlayerPrefs.Load();
		}

		/// <summary>Loads scene N now (the host's start).</summary>
		public static void LoadScene(int scene)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad && !go.isAsset) DestroyNow(go);
			Application.loadedLevel = scene;
			Time.levelLoadTime = Time.time;
			suspended++;
			try { SceneBuilder?.Invoke(scene); } finally { suspended--; }
			foreach (GameObject go in objects.ToArray()) SyncTree(go);
		}

		/// <summary>The game closes (Application.Quit, or the player closing it): OnApplicationQuit to every live script, then the scene is destroyed.</summary>
		public static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			foreach (MonoBehaviour mb in LiveBehaviours().Where(b => b.awoken).ToArray()) Call(mb, "OnApplicationQuit", null);
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null && !go.isAsset) DestroyNow(go);
		}

		/// <summary>Runs one frame of the given length (in unscaled seconds).</summary>
		public static void Frame(float seconds)
		{
			Time.Advance(seconds);
			foreach (MonoBehaviour mb in LiveBehaviours().Where(b => b.enabled && b.awoken && !b.started).ToArray())
				if (!mb.started && mb.enabled && mb.gameObject.Live) { mb.started = true; Call(mb, "Start", null); }
			Physics.Step();
			foreach (MonoBehaviour mb in LiveBehaviours().Where(b => b.started).ToArray())
				if (mb.enabled && mb.gameObject.Live) Call(mb, "Update", null);
			foreach (Coroutine co in routines.ToArray()) Resume(co);
			routines.RemoveAll(c => c.done);
			var due = timers.Where(t => t.Key <= Time.time).ToList();
			timers.RemoveAll(due.Contains);
			foreach (var t in due) t.Value();
			Input.EndFrame();
			if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadScene(level); }
		}

		/// <summary>The objects of the scene (not destroyed, not assets).</summary>
		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(go => !go.destroyed && !go.isAsset); }
		static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			return objects.Where(go => go.Live).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed);
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void RequestLevel(int level) { pendingLevel = level; }
		/// <summary>Runs the action after the given seconds of scaled time (at the end of that frame).</summary>
		public static void After(float seconds, Action action) { timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, action)); }

		#region lifecycle
		internal static void Awaken(Component c) { Sync(c); }
		internal static void EnabledChanged(Behaviour b) { Sync(b); }
		internal static void ActivityChanged(GameObject go, bool wasLive) { if (wasLive != go.Live) SyncTree(go); }
		static void SyncTree(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
				foreach (Component c in t.gameObject.components.ToArray()) Sync(c);
		}
		static void Sync(Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.destroyed || suspended > 0) return;
			if (c.gameObject.Live && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			bool on = !b.destroyed && b.awoken && b.enabled && c.gameObject.Live;
			if (on && !b.onEnableCalled) { b.onEnableCalled = true; Call(b, "OnEnable", null); }
			else if (!on && b.onEnableCalled)
			{
				b.onEnableCalled = false;
				Call(b, "OnDisable", null);
				if (!c.gameObject.Live && b is MonoBehaviour mb) StopCoroutines(mb);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t) { After(t, () => DestroyNow(obj)); }
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			Component[] parts = go != null
				? go.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components).ToArray()
				: new[] { (Component)obj };
			foreach (var b in parts.OfType<Behaviour>().Where(b => b.onEnableCalled))
			{
				b.onEnableCalled = false;
				Call(b, "OnDisable", null);
			}
			foreach (var b in parts.OfType<MonoBehaviour>().Where(b => b.awoken)) { Call(b, "OnDestroy", null); StopCoroutines(b); }
			foreach (Component c in parts) c.destroyed = true;
			if (go == null) { ((Component)obj).gameObject.components.Remove((Component)obj); return; }
			foreach (Transform t in go.transform.SelfAndDescendants()) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		/// <summary>Sends a message to one script by reflection (any access, 0 or 1 parameter); true if it has it.</summary>
		internal static bool Call(Behaviour target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				Type type = ps.Length == 0 ? null : ps[0].ParameterType;
				if (arg is IConvertible && type != null && type.IsPrimitive && !type.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, type);
				object[] args = ps.Length == 0 ? null : new[] { arg ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
				object result = m.Invoke(target, args);
				// Any message that returns an IEnumerator becomes a coroutine here, Update
				// included, which then starts a fresh one each frame; Unity runs only some
				// messages, such as Start, that way and refuses Update as a coroutine.
				if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}
		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[key] = found;
		}
		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
		#endregion

		#region coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			if (!owner.gameObject.Live) { Debug.LogError("Coroutine couldn't be started: " + owner.name + " is inactive"); co.done = true; return co; }
			owner.coroutines.Add(co);
			routines.Add(co);
			Step(co);
			return co;
		}
		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in mb.coroutines) co.done = true;
			mb.coroutines.Clear();
		}
		static void Resume(Coroutine co)
		{
			if (co.done) return;
			if (co.owner.destroyed || !co.owner.gameObject.Live) { co.done = true; return; }
			object w = co.waitingFor;
			if (w is WaitForSeconds && Time.time < co.waitUntil) return;
			if (w is WWW www && !www.isDone) return;
			if (w is Coroutine inner && !inner.done) return;
			Step(co);
		}
		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); more = false; co.stack.Clear(); }
				if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitingFor = y;
				if (y is WaitForSeconds ws) co.waitUntil = Time.time + ws.seconds;
				return;
			}
			co.done = true;
			co.owner.coroutines.Remove(co);
		}
		internal static void Invoke(MonoBehaviour mb, string name, float delay)
		{
			After(delay, () => { if (mb) Call(mb, name, null); });
		}
		#endregion

		#region Instantiate
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			suspended++;
			GameObject copy;
			try
			{
				copy = CloneTree(source.transform, null, map).gameObject;
				foreach (var pair in map.Where(p => p.Key is Component).ToArray()) CopyFields(pair.Key, pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position ?? source.transform.position;
				copy.transform.localRotation = rotation ?? source.transform.rotation;
			}
			finally { suspended--; }
			SyncTree(copy);
			return map[original];
		}
		static Transform CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.gameObject.name) { tag = source.gameObject.tag, layer = source.gameObject.layer };
			go.activeSelfFlag = source.gameObject.activeSelfFlag;
			map[source.gameObject] = go;
			map[source] = go.transform;
			foreach (Component c in source.gameObject.components.Skip(1))
			{
				var c2 = (Component)Activator.CreateInstance(c.GetType(), true);
				c2.gameObject = go;
				go.components.Add(c2);
				map[c] = c2;
			}
			if (parent != null) go.transform.SetParentKeepLocal(parent);
			foreach (Transform child in source.children.ToArray()) CloneTree(child, go.transform, map);
			return go.transform;
		}
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (TryCopy(f.GetValue(from), map, out object value)) f.SetValue(to, value);
				}
		}
		static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (value == null || value is string || value.GetType().IsValueType) return true;
			if (value is Object o) { if (map.TryGetValue(o, out Object mapped)) copy = mapped; return true; }
			Type type = value.GetType();
			if (value is Array array)
			{
				Array a = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < a.Length; i++) if (TryCopy(array.GetValue(i), map, out object e)) a.SetValue(e, i);
				copy = a; return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(TryCopy(item, map, out object e) ? e : null);
				copy = list; return true;
			}
			if (!type.IsSerializable || typeof(Delegate).IsAssignableFrom(type)) return false;
			copy = Activator.CreateInstance(type, true);
			CopyFields(value, copy, map);
			return true;
		}
		#endregion
	}
}
