// The host: plays Unity's part for the game. It sets the device up, registers the scenes, starts boot scene 0,
// runs frames of a fixed length and carries out the typed commands (wait, click, send, key, drag, fire, show).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace ZombieSnipe.Example
{
	public class Host
	{
		/// <summary>
		/// Every wait is a whole number of frames of this length: 1.6 s is 48 frames, 0.1 s is 3.
		/// </summary>
		public const float FrameLength = 1f / 30;

		public Host(string dataPath, bool offline = false, bool handheld = false, bool devMode = false, int seed = 1)
		{
			Engine.Reset(dataPath);
			Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			SystemInfo.deviceType = handheld ? DeviceType.Handheld : DeviceType.Desktop;
			Application.platform = handheld ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
			Settings.DevMode = devMode;
			UnityEngine.Random.seed = seed;
			// Scenes 0 to 102 get names; only the first 13 count as built in.
			Engine.SceneNames = Enumerable.Range(0, 103).Select(SceneInfo.GetSceneName).ToArray();
			Engine.BuiltInScenes.Clear();
			Engine.BuiltInScenes.UnionWith(Engine.SceneNames.Take(13));
			Engine.SceneBuilder = Scenes.Load;
			Assets.Create();
			// Scene 0 is loaded last, once the scene builder and the assets are set.
			Engine.LoadScene(0);
		}

		public bool Quit { get { return Engine.QuitRequested; } }

		public void Wait(float seconds)
		{
			// At least one frame always runs, so "wait 0" still advances time; the loop stops
			// early once the game asks to quit. 0.5 s rounds to 15 frames.
			for (int i = Math.Max(1, (int)Math.Round(seconds / FrameLength)); i > 0 && !Quit; i--) Engine.Frame(FrameLength);
		}

		/// <summary>Carries out one typed command; returns what it shows (empty for all but `show` and errors).</summary>
		public string Execute(string line)
		{
			// A null separator splits on any whitespace; blank lines and lines starting with # do
			// nothing.
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return "";
			try
			{
				switch (words[0])
				{
					// A missing argument throws IndexOutOfRangeException and a bad number throws
					// FormatException; both come back as "bad command".
					case "wait": Wait(Number(words[1])); return "";
					case "click": return Click(words[1], words[2], words.Length > 3 ? Number(words[3]) : (float?)null);
					case "send": return Send(words[1], words[2], words.Length > 3 ? words[3] : null);
					// Key names are matched ignoring case; an unknown name throws
					// ArgumentException.
					case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Wait(2 * FrameLength); return "";
					case "drag": Drag(Number(words[1]), Number(words[2])); return "";
					case "fire": return Fire();
					case "show": return Show();
					default: return "unknown command: " + words[0] + "\n";
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				return "bad command: " + line + " (" + e.Message + ")\n";
			}
		}

		/// <summary>
		/// Invariant culture, so "1.5" reads as one and a half whatever the machine's locale.
		/// </summary>
		static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

		/// <summary>The active object of that name, or whose path ends with it ("Shop/OnPressingClose" style paths).</summary>
		public static GameObject Find(string name)
		{
			// The first match in SceneObjects order wins; the "/" keeps "Close" from matching a
			// path that ends in "OnPressingClose".
			return Engine.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && (go.name == name || Path(go).EndsWith("/" + name)));
		}

		static string Path(GameObject go) { return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name; }

		/// <summary>An NGUI click: what was hit, the toggle or slider, then the handler sent upwards from the object.</summary>
		public string Click(string name, string method, float? value = null)
		{
			GameObject go = Find(name);
			if (go == null) return "no active object " + name + "\n";
			UIImageButton button = go.GetComponent<UIImageButton>();
			// A disabled button stops here, before any toggle, slider or handler is touched.
			if (button != null && !button.isEnabled) return name + " is disabled\n";
			// This is set before the handler runs, so a handler that reads UICamera.lastHit sees
			// this object's collider.
			UICamera.lastHit = new RaycastHit { collider = go.GetComponent<Collider>() };
			UIToggle toggle = go.GetComponent<UIToggle>();
			// The toggle flips before its handler is sent, and UIToggle.current names it for that
			// handler.
			if (toggle != null) { toggle.value = !toggle.value; UIToggle.current = toggle; }
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			// Without a value the slider keeps its own; it still becomes UIProgressBar.current.
			if (bar != null) { if (value.HasValue) bar.value = value.Value; UIProgressBar.current = bar; }
			// With DontRequireReceiver, a method that no component has is ignored rather than
			// reported.
			go.SendMessageUpwards(method, null, SendMessageOptions.DontRequireReceiver);
			Wait(FrameLength);
			return "";
		}

		public string Send(string name, string method, string arg = null)
		{
			GameObject go = Find(name);
			if (go == null) return "no active object " + name + "\n";
			int i; float f;
			// The argument is an int if it reads as one, else a float, else the string: "100"
			// gives int 100, "100.0" gives float 100, "on" stays a string.
			object value = arg == null ? null : int.TryParse(arg, out i) ? i : float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? (object)f : arg;
			go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
			Wait(FrameLength);
			return "";
		}

		/// <summary>A finger moving the scope by (dx, dy) screen pixels, then lifted.</summary>
		public void Drag(float dx, float dy)
		{
			// The finger goes down at the screen centre and moves in five equal steps, one frame
			// each: "drag 300 0" puts it at +60, +120 ... +300 px.
			var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Input.touches = new[] { new Touch(0, start, TouchPhase.Began) };
			Wait(FrameLength);
			for (int i = 1; i <= 5; i++)
			{
				Input.touches = new[] { new Touch(0, new Vector2(start.x + dx * i / 5, start.y + dy * i / 5), TouchPhase.Moved) };
				Wait(FrameLength);
			}
			// An empty touch array is the lift; half a second then passes before the next command.
			Input.touches = new Touch[0];
			Wait(0.5f);
		}

		/// <summary>A press and release on the game view: NGUI hands it to UICamera.fallThrough.</summary>
		public string Fire()
		{
			if (UICamera.fallThrough == null) return "nothing takes presses here\n";
			// Press and release go out in the same frame, with no frame between them.
			UICamera.fallThrough.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			UICamera.fallThrough.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			Wait(FrameLength);
			return "";
		}

		/// <summary>The screen as text: the scene, open windows, labels, toggles, named sprites, disabled buttons,
		/// and in a level the drag that puts the scope on each zombie's head and body. The editor's gizmos are drawn here.</summary>
		public string Show()
		{
			var text = new StringBuilder();
			text.AppendFormat(CultureInfo.InvariantCulture, "scene {0} ({1}), time {2:0.0}\n", Application.loadedLevel, Application.loadedLevelName, Time.time);
			text.Append("open: " + string.Join(", ", Scenes.Windows.Where(w => w != null && w.activeInHierarchy).Select(w => w.name)) + "\n");
			var widgets = UnityEngine.Object.FindObjectsOfType<UIWidget>().Where(w => w.enabled && OnScreen(w.transform))
				.Select(w => new { w.gameObject, value = w is UILabel label ? label.text : (w as UISprite)?.spriteName })
				.Where(w => !string.IsNullOrEmpty(w.value));
			// Trailing digits are cut from the key, so Star1 and Star2 showing the same sprite
			// print as one line with (x2).
			foreach (var same in widgets.GroupBy(w => Path(w.gameObject).TrimEnd("0123456789".ToCharArray()) + ": " + w.value))
				text.Append("  " + Path(same.First().gameObject).Replace("GUI/", "") + (same.Count() > 1 ? " (x" + same.Count() + ")" : "")
					+ ": " + same.First().value.Replace("\n", " ") + "\n");
			UIAnchor[] anchors = UnityEngine.Object.FindObjectsOfType<UIAnchor>();
			if (anchors.Length > 0) text.Append("anchors: " + string.Join(", ", anchors.Select(a => a.name + " " + a.relativeOffset.x.ToString("0.0", CultureInfo.InvariantCulture))) + "\n");
			foreach (UIToggle toggle in UnityEngine.Object.FindObjectsOfType<UIToggle>())
				text.Append("  [" + (toggle.value ? "x" : " ") + "] " + toggle.name + "\n");
			string[] buttons = Engine.SceneObjects().Where(go => go.activeInHierarchy && (go.name.EndsWith("Btn") || go.name.EndsWith("Button"))).Select(go => go.name).ToArray();
			if (buttons.Length > 0) text.Append("buttons: " + string.Join(", ", buttons) + "\n");
			string[] disabled = UnityEngine.Object.FindObjectsOfType<UIImageButton>().Where(b => !b.isEnabled).Select(b => b.name).ToArray();
			if (disabled.Length > 0) text.Append("disabled: " + string.Join(", ", disabled) + "\n");
			// Drags are listed only while a scope exists; 1.7 and 0.9 are the heights above the
			// zombie's position taken for head and body.
			if (ScopeMovement.Instance != null)
				foreach (Character zombie in UnityEngine.Object.FindObjectsOfType<Character>().Where(c => c.IsAlive))
					text.Append("zombie " + zombie.name + ": head " + Aim(zombie, 1.7f) + ", body " + Aim(zombie, 0.9f) + "\n");
			foreach (SphereGizmo gizmo in UnityEngine.Object.FindObjectsOfType<SphereGizmo>()) gizmo.SendMessage("OnDrawGizmos");
			return text.ToString();
		}

		/// <summary>Off screen: under a menu anchor slid aside.</summary>
		static bool OnScreen(Transform t)
		{
			// Any ancestor anchor slid more than 0.75 sideways hides the widget: an offset of 1
			// hides it, 0.5 does not.
			for (; t != null; t = t.parent)
				if (t.GetComponent<UIAnchor>() != null && Math.Abs(t.GetComponent<UIAnchor>().relativeOffset.x) > 0.75f) return false;
			return true;
		}

		/// <summary>The drag (at the current scope speed) that moves the scope onto a point that high above the zombie.</summary>
		static string Aim(Character zombie, float height)
		{
			Vector2 drag = DragOnto(zombie.transform.position + Vector3.up * height);
			return string.Format(CultureInfo.InvariantCulture, "{0:0} {1:0}", drag.x, drag.y);
		}

		/// <summary>The drag (at the current scope speed) that moves the scope onto a point of the world.</summary>
		public static Vector2 DragOnto(Vector3 point)
		{
			Transform camera = Camera.main.transform;
			// The point in the camera's own axes, so z is its distance straight ahead.
			Vector3 local = Quaternion.Inverse(camera.rotation) * (point - camera.position);
			float tan = (float)Math.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
			// Perspective projection to pixels: local.x / local.z over tan(fov/2) times the aspect
			// gives -1..1 across the view, which maps to 0..width. A point straight ahead lands at
			// width / 2.
			float x = (local.x / local.z / (tan * Screen.width / Screen.height) + 1) / 2 * Screen.width;
			float y = (local.y / local.z / tan + 1) / 2 * Screen.height;
			Vector3 scope = ScopeMovement.Instance.ScopePanel.transform.localPosition;
			// The drag is the pixel distance from the scope panel's position divided by DragSpeed:
			// 200 px at speed 2 is a drag of 100.
			return new Vector2((x - scope.x) / ScopeMovement.DragSpeed, (y - scope.y) / ScopeMovement.DragSpeed);
		}
	}
}
