using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class Downloader : MonoBehaviour 
{
	/// <summary>
	/// Callbacks receive these values cast to int.
	/// </summary>
	public enum DownloadMessages
	{
		NoIssues,
		DownloadingError,
		LoadingError
	}

	private bool isInhouse = false;

	private string inhousePath = "/dltest/";
	private string inhouseHost = "files.example";

	private string amazonHost = "cdn.example";
	private string amazonPath = "/";
	private WWW downloadStream = null;
	/// <summary>
	/// While true, DownloadRegion and DownloadSkin return at once without storing or invoking their
	/// callback.
	/// </summary>
	private bool isDownloading = false;
	/// <summary>
	/// Holds the WWW progress from 0 to 1; it is only updated while a download is pending and is
	/// not reset between downloads.
	/// </summary>
	private float currentDownloadProgress = 0.0f;

	/// <summary>
	/// Ends with "/" so file names can be appended directly. It stays null when external storage is
	/// not mounted, so each call tries to resolve it again.
	/// </summary>
	private string diskLocation = string.Empty;

	/// <summary>
	/// Keyed by file name. A second callback for a name that is already pending is ignored.
	/// </summary>
	private Dictionary<string, Action<int, UnityEngine.Object[]>> callbacks = new Dictionary<string, Action<int, UnityEngine.Object[]>> ();

	/// <summary>
	/// Holds the name last passed to SetupDownload; UpdateDownloadStream and FetchAndLoadFile match
	/// completions against it.
	/// </summary>
	private string fileToDownload = string.Empty;

	private const string Environment_MEDIA_MOUNTED = "mounted";

	private static Downloader instance = null;
	public static Downloader Instance
	{
		get
		{
			// The Android Environment class is only created on handheld devices, because only that
			// branch of GetExpansionFilePath uses it.
			if(instance == null)
			{
				GameObject container = new GameObject("Downloader");
				instance = container.AddComponent<Downloader>();
				if (SystemInfo.deviceType == DeviceType.Handheld)
				{
					Environment = new AndroidJavaClass("android.os.Environment");
				}
			}
			return instance;
		}
	}

	private static string obb_package;
	/// <summary>
	/// A value of 0 means the package data has not been read yet.
	/// </summary>
	private static int obb_version;
	
	private static AndroidJavaClass Environment;
	
	/// <summary>
	/// On handheld devices it returns "&lt;external storage&gt;/Android/obb/&lt;package&gt;/", or
	/// null if getExternalStorageState is not "mounted". Otherwise it returns persistentDataPath
	/// plus a slash.
	/// </summary>
	public static string GetExpansionFilePath()
	{
		if(SystemInfo.deviceType == DeviceType.Handheld)
		{
			populateOBBData();
			if (Environment.CallStatic<string>("getExternalStorageState") != Environment_MEDIA_MOUNTED)
				return null;
			
			using (AndroidJavaObject externalStorageDirectory = Environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
			{
				string externalStorageDirectoryPath = externalStorageDirectory.Call<string>("getPath");
				return string.Format("{0}/{1}/{2}/", externalStorageDirectoryPath, "Android/obb", obb_package);
			}
		} 
		else 
		{
			return Application.persistentDataPath + "/";
		}
	}
	
	/// <summary>
	/// Reads the package name and versionCode from the current activity's PackageManager once, then
	/// keeps them cached.
	/// </summary>
	private static void populateOBBData()
	{
		if (obb_version != 0)
			return;
		
		using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
			obb_package = currentActivity.Call<string>("getPackageName");
			
			AndroidJavaObject info = currentActivity.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getPackageInfo", obb_package, 0);
			obb_version = info.Get<int>("versionCode");
		}
	}

	public float CurrentDownloadProgress
	{
		get
		{
			return currentDownloadProgress;
		}
	}
	
	void Update () 
	{
		// Polls the single pending download once per frame.
		UpdateDownloadStream ();
	}

	/// <summary>
	/// Loads possible given region trough loading a file from disk. 
	/// /!\ This does not do a web download. Use the DownLoadRegion function for this.
	/// </summary>	
	public void LoadRegionIfAvailable(string regionFileName, Action<int, UnityEngine.Object[]> callback)
	{			
		if(string.IsNullOrEmpty(diskLocation))
		{
			diskLocation = GetExpansionFilePath ();
		}
		
		// Check if Expansion folder is already structured. If no, create a base for the files to store.
		if(diskLocation != null && !Directory.Exists(diskLocation))
		{
			Directory.CreateDirectory(diskLocation);
			Debug.Log ("Creating folder structure for expansion files (Downloader.cs)");
		}
		
		if(CheckIfFileIsOnDisk(regionFileName))
		{
			// The callback must be stored before the coroutine starts, because FetchAndLoadFile
			// takes it out by file name.
			EnqueueCallback(regionFileName, callback);
			StartCoroutine (FetchAndLoadFile(regionFileName, "file://" + diskLocation + regionFileName));
		}
		else
		{
			// A missing file is reported synchronously, and nothing is stored for it.
			callback.Invoke((int)DownloadMessages.LoadingError, null);	// The files was not available on disk.
		}
	}

	/// <summary>
	/// Starts a background download of the given region file.
	/// </summary>
	public void DownloadRegion(string regionFileName, Action<int, UnityEngine.Object[]> callback)
	{
		if(isDownloading)
		{
			return;
		}
		EnqueueCallback (regionFileName, callback);
		SetupDownload (regionFileName);
	}

	/// <summary>
	/// Checks if there is already a skin file on disk. This is true in cases were a new skin version has not been uploaded yet or there was a interruption in the 
	/// download of new files.
	/// </summary>
	/// <param name="skinFileName">Skin file name.</param>
	/// <param name="callback">Callback.</param>
	public void LoadSkinIfAvailable(string skinFileName, Action<int, UnityEngine.Object[]> callback)
	{			
		if(string.IsNullOrEmpty(diskLocation))
		{
			diskLocation = GetExpansionFilePath ();
		}
		
		// Check if Expansion folder is already structured. If no, create a base for the files to store.
		if(diskLocation != null && !Directory.Exists(diskLocation))
		{
			Directory.CreateDirectory(diskLocation);
			Debug.Log ("Creating folder structure for expansion files (Downloader.cs)");
		}

		if(CheckIfFileIsOnDisk(skinFileName))
		{
			EnqueueCallback(skinFileName, callback);
			StartCoroutine (FetchAndLoadFile(skinFileName, "file://" + diskLocation + skinFileName));
		}
		else
		{
			Debug.Log ("Could not find skin files on disk: " + skinFileName);
			callback.Invoke((int)DownloadMessages.LoadingError, null);	// The files was not available on disk.
		}
	}

	public void DownloadSkin(string skinFileName, Action<int, UnityEngine.Object[]> callback)
	{
		if(isDownloading)
		{
			return;
		}
		EnqueueCallback (skinFileName, callback);
		SetupDownload (skinFileName);
	}

	/// <summary>
	/// Deletes each .unity file in diskLocation unless its name is in filesToSave or contains
	/// "SkinPack_". For example, Expansion_3_26.unity is removed when filesToSave holds
	/// Expansion_3_27.unity. If the lookup throws, the error is logged and nothing is deleted.
	/// </summary>
	public void CleanUpDefaultDirectory(string[] filesToSave)
	{
		if(string.IsNullOrEmpty(diskLocation))
		{
			diskLocation = GetExpansionFilePath ();
		}
		
		DirectoryInfo dir = null;
		FileInfo[] files = null;
		
		try
		{
			dir = new DirectoryInfo(diskLocation);
			files = dir.GetFiles("*.unity");
		}
		catch(Exception e)
		{
			Debug.Log ("Error while looking up Expansion directory: " + diskLocation + " Error: " + e.ToString() + " (Downloader.cs)");
			return;
		}
		
		for(int i = 0; i < files.Length; i++)
		{
			if (files[i] != null && File.Exists(files[i].FullName))
			{				
				bool compare = files[i].Name.Contains("SkinPack_");
				for(int j = 0; j < filesToSave.Length; j++)
				{
					if(files[i].Name == filesToSave[j])
					{
						compare = true;
						break;
					}
				}
				if(!compare)
				{
					Debug.Log ("Removing file: " + files[i].Name + " (Downloader.cs)");
					files[i].Delete();
				}
			}
		}
	}

	/// <summary>
	/// Aborts the download in case there is one active.
	/// </summary>
	public void AbortDownload()
	{
		if(downloadStream == null)
		{
			return;
		}
		Debug.Log ("Aborting download of " + downloadStream.url);
		// The callback stored for fileToDownload remains in the dictionary, so a later request for
		// the same name keeps that earlier callback.
		downloadStream.Dispose();
		downloadStream = null;
		isDownloading = false;
	}

	public bool CheckIfFileIsOnDisk(string fileName)
	{
		if(string.IsNullOrEmpty(diskLocation))
		{
			diskLocation = GetExpansionFilePath ();
		}
		// This is plain concatenation, so it relies on diskLocation ending in a slash.
		return File.Exists(diskLocation + fileName);
	}

	private  void SetupDownload(string fileName)
	{
		fileToDownload = fileName;

		if(string.IsNullOrEmpty(diskLocation))
		{
			diskLocation = GetExpansionFilePath ();
		}
		
		// A file that is already on disk is loaded directly, and isDownloading stays unchanged.
		if(CheckIfFileIsOnDisk(fileToDownload))
		{
			StartCoroutine (FetchAndLoadFile(fileName, "file://" + diskLocation + fileToDownload));
		}
		else
		{
			string url;
			if(isInhouse)
			{
				url = "https://" + inhouseHost + inhousePath + fileToDownload;
			}
			else
			{
				url = "https://" + amazonHost + amazonPath + fileToDownload;
			}
			Debug.Log ("Start to download. URI: " + url);
			
			downloadStream = new WWW (url);
			// This stays true after a successful download until FetchAndLoadFile finishes for the
			// same name, so no second download can start while the bundle is loading.
			isDownloading = true;
		}
	}

	private void UpdateDownloadStream()
	{
		if(isDownloading == false || downloadStream == null)
		{
			return;
		}
		
		if(downloadStream.isDone)
		{
			if(!String.IsNullOrEmpty(downloadStream.error))
			{
				Debug.Log ("Downloading error when dowloading: " + downloadStream.url + " Error: " + downloadStream.error);
				// On error the flag is cleared here, because no load follows. The file's callback
				// receives DownloadingError.
				isDownloading = false;
				
				Action<int, UnityEngine.Object[]> callback = DequeueCallback(fileToDownload);
				if(callback != null)
				{
					callback.Invoke((int)DownloadMessages.DownloadingError, null);
				}
			}
			else 
			{
				Debug.Log (fileToDownload + " has been downloaded (" + downloadStream.bytes.Length + " bytes) - Downloader.cs");
				
				// Store data to disk and load the file.
				using (FileStream file = new FileStream(diskLocation + fileToDownload, FileMode.Create)) 
				{
					// FileMode.Create overwrites any earlier copy with the whole response body.
					file.Write (downloadStream.bytes, 0, downloadStream.bytes.Length);
					file.Flush ();
					file.Close();
				}
				Debug.Log (fileToDownload + " has been stored to disk at location: " + diskLocation);

				StartCoroutine (FetchAndLoadFile(fileToDownload, "file://" + diskLocation + fileToDownload));
			}
			// The WWW is released after both outcomes. The null reference makes later Update calls
			// return early.
			downloadStream.Dispose();
			downloadStream = null;
		}
		else 
		{
			// This only runs while the request is still in progress.
			currentDownloadProgress = downloadStream.progress;
		}
	}

	private IEnumerator FetchAndLoadFile(string fileId, string fileName)
	{
		Debug.Log ("Starting to load file: " + fileName + " - Downloader.cs");
		// The cache version is fixed at 1.
		WWW file = WWW.LoadFromCacheOrDownload(fileName, 1);
		yield return file;
		
		// A request without an error that yields no asset bundle is also reported as LoadingError.
		if(!String.IsNullOrEmpty(file.error) || file.assetBundle == null)
		{
			Debug.Log ("Loading error when loading file: " + fileName + " Error: " + file.error);
			
			Action<int, UnityEngine.Object[]> callback = DequeueCallback(fileId);
			if(callback != null)
			{
				callback.Invoke((int)DownloadMessages.LoadingError, null);
			}
		} 
		else 
		{
			UnityEngine.Object[] data = file.assetBundle.LoadAll();
			
			Action<int, UnityEngine.Object[]> callback = DequeueCallback(fileId);
			if(callback != null)
			{
				callback.Invoke((int)DownloadMessages.NoIssues, data);
			}
			Debug.Log (fileName + " has been successfully been loaded to the memory.");
		}
		file.Dispose();
		// Only a load that matches the pending download clears the flag. Disk loads of other names
		// leave it unchanged.
		if(fileId == fileToDownload)
			isDownloading = false;
	}

	private void EnqueueCallback(string id, Action<int, UnityEngine.Object[]> callback)
	{
		if(callbacks.ContainsKey(id))
		{
			return;
		}
		callbacks.Add (id, callback);
	}

	/// <summary>
	/// Returns null when no callback is stored for the name, so every caller checks for null before
	/// invoking.
	/// </summary>
	private Action<int, UnityEngine.Object[]> DequeueCallback(string id)
	{
		if(callbacks.ContainsKey(id))
		{
			Action<int, UnityEngine.Object[]> callback = callbacks[id];
			callbacks.Remove(id);
			return callback;
		}
		return null;
	}
}
