using UnityEngine;

/// <summary>
/// Scenes of the build: 0 Loading, 1 MainMenu, 2 Story, then Level1..Level100.
/// </summary>
public static class SceneInfo
{
	public static int GetCurrentLevelId()
	{
		return Application.loadedLevel;
	}

	public static int SceneCount()
	{
		return Application.levelCount;
	}

	public static string GetSceneName(int scene)
	{
		if (scene == 0)
		{
			return "Loading";
		}
		if (scene == 1)
		{
			return "MainMenu";
		}
		if (scene == 2)
		{
			return "Story";
		}
		return "Level" + (scene - 2);
	}
}
