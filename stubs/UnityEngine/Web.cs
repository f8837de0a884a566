// Stand-in for Unity's WWW and AssetBundle, and for AndroidJavaClass / AndroidJavaObject (the device's Java side).
// WWW: file:// reads the file; any other URL is served from the cdn/ folder beside this assembly (the replacement
// of the game's download server, see stubs/cdn/README.md) by the URL's file name. A transfer takes a few frames.
// An asset bundle here is text, one entry a line: "scene NAME" or "prefab NAME"; '#' starts a comment line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		const int Frames = 20;	// frames a transfer takes
		readonly int startFrame = Time.frameCount;
		readonly string failure;
		byte[] data;
		AssetBundle bundle;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			bool local = url.StartsWith("file://");
			string path = local ? url.Substring(7) : Path.Combine(AppContext.BaseDirectory, "cdn", url.Substring(url.LastIndexOf('/') + 1));
			if (!local && Application.internetReachability == NetworkReachability.NotReachable) failure = "Cannot connect to destination host";
			else if (File.Exists(path)) data = File.ReadAllBytes(path);
			else failure = local ? "Couldn't open file " + path : "404 Not Found";
		}

		// No cache here: the file is fetched as by new WWW.
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		float Elapsed { get { return Mathf.Clamp01((Time.frameCount - startFrame) / (float)Frames); } }
		public bool isDone { get { return Elapsed >= 1f; } }
		// A failing connection makes no progress.
		public float progress { get { return failure == null || isDone ? Elapsed : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return data; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && isDone && data != null) bundle = AssetBundle.FromText(Encoding.UTF8.GetString(data));
				return bundle;
			}
		}

		public void Dispose() { data = null; }
	}

	public class AssetBundle : Object
	{
		/// <summary>The host's placeholder maker for a bundle's prefab (called with Engine.MakingAssets on); unset: a blank GameObject.</summary>
		public static Func<string, GameObject> PrefabMaker;
		Object[] assets;

		// Loading a bundle makes its scenes loadable and its prefabs (assets, no lifecycle) available to LoadAll.
		internal static AssetBundle FromText(string text)
		{
			string[][] entries = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && l[0] != '#')
				.Select(l => l.Split(new[] { ' ' }, 2)).ToArray();
			if (entries.Any(e => e.Length < 2 || (e[0] != "scene" && e[0] != "prefab")))
			{
				Debug.LogError("The file is not an asset bundle");
				return null;
			}
			var prefabs = new List<Object>();
			bool making = Engine.MakingAssets;
			Engine.MakingAssets = true;
			foreach (string[] e in entries)
			{
				string name = e[1].Trim();
				if (e[0] == "scene") Engine.BundleScenes.Add(name);
				else prefabs.Add(PrefabMaker != null ? PrefabMaker(name) : new GameObject(name));
			}
			Engine.MakingAssets = making;
			return new AssetBundle { assets = prefabs.ToArray() };
		}

		public Object[] LoadAll() { return assets; }
	}

	// The device: external storage "mounted" at persistentDataPath, the game's package name and version code.
	// Each call and field is answered by its Java name.
	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { }

		static object Answer(string member)
		{
			switch (member)
			{
				case "getExternalStorageState": return "mounted";
				case "getExternalStorageDirectory": case "currentActivity": case "getPackageManager": case "getPackageInfo":
					return new AndroidJavaObject();
				case "getPath": return Application.persistentDataPath;
				case "getPackageName": return "com.example.game";
				case "versionCode": return 1;
			}
			throw new Exception("AndroidJavaException: java.lang.NoSuchMethodError: " + member);
		}

		public T Call<T>(string methodName, params object[] args) { return (T)Answer(methodName); }
		public T Get<T>(string fieldName) { return (T)Answer(fieldName); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Answer(methodName); }
		public T GetStatic<T>(string fieldName) { return (T)Answer(fieldName); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
