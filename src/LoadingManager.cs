using UnityEngine;

/// <summary>
/// The start of the game (boot scene 0) and every scene change.
/// Scenes: 0 boot, 1 main menu, 2 story, 3 + n level n + 1.
/// </summary>
public class LoadingManager : MonoBehaviour
{
	#region Private Fields
	private static LoadingManager instance;
	#endregion

	#region Properties
	public static LoadingManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("LoadingManager");
				instance = go.AddComponent<LoadingManager>();
			}

			return instance;
		}
	}
	#endregion

	#region Unity Methods
	private void Awake()
	{
		// The boot scene may be loaded again; its copy boots and goes with the scene
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	private void Start()
	{
		if (Application.loadedLevel != 0)
		{
			return;
		}

		Translator.SetStartupLanguage();
		SkinManager.Initialize();
		FacebookWrap facebook = FacebookWrap.Instance;	// starts Facebook and the social network reporting

		// The region files load in Downloader's coroutines, which a scene change would stop
		ExpansionManager.LoadRegionBundlesIfAvailable(OnRegionBundlesLoaded);
	}
	#endregion

	#region Public Methods
	public void LoadLevel(int scene)
	{
		LoadLevel(scene, true);
	}

	public void LoadLevel(int scene, bool mayShowStory)
	{
		// The first level of an area not passed yet goes through the story, which comes back here
		if (mayShowStory && (scene - 3) % 10 == 0 && ProgressManager.GetProgress() == scene - 3)
		{
			StoryGui.LevelToLoad = scene;
			StoryGui.LastLevel = scene - 1;
			scene = 2;
		}

		Application.LoadLevel(scene);
	}

	public void GotoRegionWindowInMainMenu(bool gotoNextArea, bool hasFailed)
	{
		// MainMenu prompts the download of the next area after its last level; a lost level prompts none
		MainMenu.LastLevelId = hasFailed ? 0 : Application.loadedLevel;
		MainMenu.ShouldGotoRegionWindow = true;

		Application.LoadLevel(1);
	}
	#endregion

	#region Callbacks
	private void OnRegionBundlesLoaded(int loadMessage)
	{
		Application.LoadLevel(1);
	}
	#endregion
}
