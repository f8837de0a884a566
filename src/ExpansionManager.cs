using UnityEngine;
using System;

public static class ExpansionManager 
{
	public class RewardData
	{
		public RewardTypes RewardType;
		public SkinManager.Skins Skin;
		public int Stars;
		
		public RewardData(RewardTypes rewardType, SkinManager.Skins skin)
		{
			RewardType = rewardType;
			Skin = skin;
		}
		
		public RewardData(RewardTypes rewardType, int stars)
		{
			RewardType = rewardType;
			Stars = stars;
		}
	}

	public enum RewardTypes
	{
		Skin,
		Stars
	}

	/// <summary>
	/// Must match the length of rewardData and the indexes 0 to 9 handled by
	/// GetRegionVersionNumber.
	/// </summary>
	public static readonly int RegionCount = 10;

	/// <summary>
	/// These variables indicate the current version of the expansion files. 
	/// These three values are important in order
	/// 1. To check if we are newer than the app store version of the expansion file (to auto-update the expansion file).
	/// 2. To check if an expansion file is already prestaged on disk (in the default directory for expansion files).
	/// 3. To build the filename of an expansion file to download after the callback has returned with a downloadingError
	/// Any inconsistency here will lead to recurring downloads even though your expansion file is already loaded!
	/// </summary>
	public static readonly int RegionOneVersion = 27;
	public static readonly int RegionTwoVersion = 27;
	public static readonly int RegionThreeVersion = 27;
	public static readonly int RegionFourVersion = 27;
	public static readonly int RegionFiveVersion = 27;
	public static readonly int RegionSixVersion = 27;
	public static readonly int RegionSevenVersion = 27;
	public static readonly int RegionEightVersion = 27;
	public static readonly int RegionNineVersion = 27;
	public static readonly int RegionTenVersion = 27;

	private static int regionsLoaded = 0;

	static Action<int> callersCallback;
	
	/// <summary>
	/// This rewardData array contains data about the rewards the player gets after entering a new area. 
	/// </summary>
	static readonly RewardData[] rewardData = new RewardData[]
	{
		new RewardData(RewardTypes.Skin, SkinManager.Skins.Default),
		new RewardData(RewardTypes.Skin, SkinManager.Skins.Medical),
		new RewardData(RewardTypes.Stars, 10),
		new RewardData(RewardTypes.Stars, 15),
		new RewardData(RewardTypes.Stars, 20),
		new RewardData(RewardTypes.Skin, SkinManager.Skins.FiftyLevels),
		new RewardData(RewardTypes.Stars, 25),
		new RewardData(RewardTypes.Stars, 30),
		new RewardData(RewardTypes.Stars, 35),
		new RewardData(RewardTypes.Stars, 50)
	};

	public static bool IsRegionAvailable(int region)
	{
		// Region 2 checks scene index 24.
		return Application.CanStreamedLevelBeLoaded(SceneInfo.GetSceneName(region * 10 + 4));
	}
	
	/// <summary>
	/// Loads the region bundles of possible expansion files from disk. No downloads will take place in this method.
	/// Use the file DownloadRegion for the download part.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void LoadRegionBundlesIfAvailable(Action<int> callback)
	{
		string[] currentRegionFiles = new string[RegionCount];
		for(int i = 0; i < currentRegionFiles.Length; i++)
		{
			// Region 3 at version 27 gives "Expansion_3_27.unity".
			currentRegionFiles[i] = string.Format(
				"Expansion_{0}_{1}.unity",
				i,
				GetRegionVersionNumber(i));
		}
		
		// Clean up the folder with the default expansion files. We will not want multiple region bundles floating around on the device.
		// Please note that a clean up has to be made BEFORE the download of files are processed. There is a good risk that we wipe out
		// files that has just been downloaded!
		Downloader.Instance.CleanUpDefaultDirectory(currentRegionFiles);
		
		// Reset before the loads start, because missing files call back immediately inside the
		// loop.
		regionsLoaded = 0;
		// Shared with DownloadRegion, so whichever method is called last receives both kinds of
		// result.
		callersCallback = callback;
		
		// Region 1 is the first playable area and is stored as an internal file to the build 
		for (int i = 1; i < currentRegionFiles.Length; i++)
		{
			// The counter reaches its target only if every one of these nine requests reports
			// back.
			Downloader.Instance.LoadRegionIfAvailable(
				currentRegionFiles[i], 
				OnLoadedRegionBundleComplete);
		}
	}
	
	public static void DownloadRegion(int region, Action<int> callback)
	{
		// Store a local member for the callback in the class
		callersCallback = callback;
		
		// Start download of the given region
		Downloader.Instance.DownloadRegion(
			string.Format ("Expansion_{0}_{1}.unity", region, GetRegionVersionNumber(region)),
			OnDownloadComplete);
	}
	
	public static void AbortDownload()
	{
		Downloader.Instance.AbortDownload();
	}

	/// <summary>
	/// Returns null for an area of 10 or more. A negative area throws.
	/// </summary>
	public static RewardData GetRewardData(int area)
	{
		if(area < rewardData.Length)
		{
			return rewardData[area];
		}
		return null;
	}

	private static int GetRegionVersionNumber(int region)
	{
		if(region == 0)
		{
			return RegionOneVersion;
		}
		if(region == 1)
		{
			return RegionTwoVersion;
		}
		if(region == 2)
		{
			return RegionThreeVersion;
		}
		if(region == 3)
		{
			return RegionFourVersion;
		}
		if(region == 4)
		{
			return RegionFiveVersion;
		}
		if(region == 5)
		{
			return RegionSixVersion;
		}
		if(region == 6)
		{
			return RegionSevenVersion;
		}
		if(region == 7)
		{
			return RegionEightVersion;
		}
		if(region == 8)
		{
			return RegionNineVersion;
		}
		if(region == 9)
		{
			return RegionTenVersion;
		}

		// Unknown regions get version 0, producing names such as "Expansion_12_0.unity".
		return 0;
	}
	
	/// <summary>
	/// callersCallback must have been set by DownloadRegion or LoadRegionBundlesIfAvailable before
	/// this runs.
	/// </summary>
	private static void OnDownloadComplete(int downloadMessage, UnityEngine.Object[] data)
	{
		// Just resend the callback to whoever wanted to know when it would happen to 
		// unclutter the interface.
		callersCallback.Invoke(downloadMessage);
	}
	
	private static void OnLoadedRegionBundleComplete(int loadMessage, UnityEngine.Object[] data)
	{
		regionsLoaded ++;
		
		// Only do the callback when we are at the end of the loading commands.
		// Important: The region index within the load region worker has been offsetted by one. That means that 
		// -1 is the last region asset bundle that need to be processed by this worker. 
		if(regionsLoaded == (RegionCount - 1))
		{
			// Only the message of the last load to finish is passed on. Earlier failures are not
			// reported.
			callersCallback.Invoke(loadMessage);
		}
	}
}
