/*
 * Settings popup with three panels, default, language and credits, of which SwitchWindowState
 * keeps exactly one container active. Enabling it refreshes the default panel, loads the saved
 * scope speed into the slider and picks online or offline versions of the achievement and
 * leaderboard buttons. Hiding from a sub-panel returns to the default panel. Hiding from the
 * default panel closes the window, writes the scope speed to PlayerPrefs and clears the static
 * IsActive flag.
 */
using UnityEngine;

public class ConfigureGuiWindow : PopInWindow
{
	private enum WindowStates { Default, Language, Credits }
	
	public GameObject DefaultContainer;
	public GameObject LanguageContainer;
	public GameObject CreditsContainer;
	public Transform CreditsLabel;
	
	public UISprite LanguageFlag;
	public UILabel LanguageLabel;
	public UISprite[] LanguageActiveSprite;
	public UIToggle[] QualityBtns;
	public UISlider ScopeSpeedSlider;
	
	public ShopGui ShopObj;
	
	public UISprite SkinSprite;
	public UILabel SkinBtnLabel;
	public GameObject[] LeaderboardBtnContainers;
	public GameObject[] AchievementBtnContainers;
	
	public UILabel VersionLabel;
	
	private WindowStates currentState;
	private float scrollBounds = 1500.0f;
	private float scrollSpeed = 50.0f;
	
	public static bool IsActive { get; set; }
	
	protected override void OnEnable()
	{
		base.OnEnable();
		UpdateDefault();
		InitScopeSlider();
		
		// Index 0 of each pair is shown offline and index 1 online.
		bool isConnected = NetworkTester.IsConnected();
		AchievementBtnContainers[0].SetActive(!isConnected);
		AchievementBtnContainers[1].SetActive(isConnected);
		LeaderboardBtnContainers[0].SetActive(!isConnected);
		LeaderboardBtnContainers[1].SetActive(isConnected);
		
		VersionLabel.text = "v." + Settings.VersionNumber;
		IsActive = true;
	}
	
	private void Update()
	{
		if (currentState == WindowStates.Credits) {
			CreditsInput();
			CreditsScroll();
		}
		
		// Checked in every state, so Escape backs out of a sub-panel before closing the window.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			OnClickingHideWindow();
		}
	}
	
	public void OnClickingLanguageBtn()
	{
		SwitchWindowState(WindowStates.Language);
	}
	
	public void OnClickingCreditsBtn()
	{
		SwitchWindowState(WindowStates.Credits);
	}
	
	public void OnClickingHideWindow()
	{
		// Only closing from the default panel persists the scope speed; backing out of a sub-panel
		// leaves it unsaved until then.
		if (currentState == WindowStates.Default) {
			localObject.SetActive(false);
			SaveScopeSpeed();
			IsActive = false;
		}
		else {
			SwitchWindowState(WindowStates.Default);
		}
	}
	
	public void OnClickingGreatBtn()
	{
		// Level numbers match the QualityBtns indices used by UpdateDefault: Moderate 0, Good 1,
		// Great 2.
		QualitySettings.SetQualityLevel(2);
	}
	
	public void OnClickingGoodBtn()
	{
		QualitySettings.SetQualityLevel(1);
	}
	
	public void OnClickingModerate()
	{
		QualitySettings.SetQualityLevel(0);
	}
	
	public void OnClickingSkinsBtn()
	{
		// Hides first, which also saves the scope speed when on the default panel, then opens the
		// shop on its skin page.
		OnClickingHideWindow();
		
		AnalyticsManager.ReportFlowStart("StoreThroughConfig");
		ShopObj.Show(ShopGui.GuiStates.Skin);
	}
	
	public void OnClickingAchievementsBtn()
	{
		GooglePlay.ShowAchievements();
	}
	
	public void OnClickingLeaderboardBtn()
	{
		GooglePlay.ShowHighscore();
	}
	
	public void OnScopeSpeedChanged()
	{
		// The slider value, 0 to 1, maps linearly between the minimum and maximum drag speed; the
		// change applies at once but is stored only by SaveScopeSpeed.
		ScopeMovement.DragSpeed = Mathf.Lerp(ScopeMovement.DragSpeedMin, ScopeMovement.DragSpeedMax, UIProgressBar.current.value);
	}
	
	public void OnClickingEnglishBtn()
	{
		Translator.ChangeLanguage(Translator.Languages.English);
		UpdateLanguage();
	}
	
	public void OnClickingSwedishBtn()
	{
		Translator.ChangeLanguage(Translator.Languages.Swedish);
		UpdateLanguage();
	}
	
	public void OnClickingFrenchBtn()
	{
		Translator.ChangeLanguage(Translator.Languages.French);
		UpdateLanguage();
	}
	
	public void OnClickingPortugueseBtn()
	{
		Translator.ChangeLanguage(Translator.Languages.Portugese);
		UpdateLanguage();
	}
	
	public void OnClickingGermanBtn()
	{
		Translator.ChangeLanguage(Translator.Languages.German);
		UpdateLanguage();
	}
	
	public void OnClickingItalianBtn()
	{
		Translator.ChangeLanguage(Translator.Languages.Italian);
		UpdateLanguage();
	}
	
	public void OnClickingSpanishBtn()
	{
		Translator.ChangeLanguage(Translator.Languages.Spanish);
		UpdateLanguage();
	}
	
	public void OnClickingRussianBtn()
	{
		Translator.ChangeLanguage(Translator.Languages.Russian);
		UpdateLanguage();
	}
	
	public void OnClickingChineseBtn()
	{
		Translator.ChangeLanguage(Translator.Languages.English);
		UpdateLanguage();
	}
	
	private void SwitchWindowState(WindowStates newState)
	{
		DefaultContainer.SetActive(newState == WindowStates.Default);
		LanguageContainer.SetActive(newState == WindowStates.Language);
		CreditsContainer.SetActive(newState == WindowStates.Credits);
		
		currentState = newState;
		
		if (currentState == WindowStates.Default) {
			UpdateDefault();
		}
	}
	
	private void CreditsInput()
	{
		if (Input.anyKeyDown) {
			SwitchWindowState(WindowStates.Default);
		}
	}
	
	private void CreditsScroll()
	{
		// Scrolls up 50 units a second and wraps to y -400 after passing 1500, so one pass takes
		// about 38 seconds; the reset also zeroes x and z.
		CreditsLabel.localPosition += Vector3.up * scrollSpeed * Time.deltaTime;
		
		if (CreditsLabel.localPosition.y > scrollBounds) {
			CreditsLabel.localPosition = Vector3.up * -400.0f;
		}
	}
	
	private void UpdateDefault()
	{
		UpdateLanguage();
		
		// Set highlighted sprite on quality
		for (int i = 0; i < QualityBtns.Length; i++) {
			QualityBtns[i].value = (i == QualitySettings.GetQualityLevel());
		}
		
		SkinSprite.spriteName = "SkinIcon-" + SkinManager.CurrentSkin.ToString();
		SkinBtnLabel.text = Translator.GetText(SkinManager.CurrentSkin.ToString());
	}
	
	private void UpdateLanguage()
	{
		// The flag sprite name and the loop below both use the enum's integer value, so the
		// LanguageActiveSprite order must follow the Languages enum.
		LanguageFlag.spriteName = "ButtonIcon-Flag_" + ((int)Translator.Language).ToString();
		
		LanguageLabel.text = Translator.GetText(Translator.Language.ToString());
		for (int i = 0; i < LanguageActiveSprite.Length; i++) {
			LanguageActiveSprite[i].enabled = (i == (int)Translator.Language);
		}
	}
	
	private void InitScopeSlider()
	{
		float scopeSpeed = PlayerPrefs.GetFloat("ScopeSpeed", ScopeMovement.DragSpeed);
		// Inverse of OnScopeSpeedChanged: with a minimum of 1 and a maximum of 5, a stored speed
		// of 3 sets the slider to 0.5; without a saved value, the current drag speed is used.
		scopeSpeed = (scopeSpeed - ScopeMovement.DragSpeedMin) / (ScopeMovement.DragSpeedMax - ScopeMovement.DragSpeedMin);
		ScopeSpeedSlider.value = scopeSpeed;
	}
	
	private void SaveScopeSpeed()
	{
		PlayerPrefs.SetFloat("ScopeSpeed", ScopeMovement.DragSpeed);
	}
}
