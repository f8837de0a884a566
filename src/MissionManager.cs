/*
 * Holds a level's rules and outcome as a scene-wide singleton. Awake initializes the missions;
 * Start counts the success missions, reads the escape limit and sets up the gun, bullets,
 * analytics and highscores. Missions call ReportCompleteMission, which either fails the level or
 * counts toward overall success, and ReportCharacterHit rechecks every mission and can fail the
 * level for a forbidden kill. The Activate methods switch on power-ups that overwrite the gun and
 * ammo settings chosen in ConfigureGun. Once isMissionComplete is set, further completion reports
 * are ignored.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {
    public enum GunType {
        Sniper, 
        Shotgun,
        Assault
    }
    private static MissionManager instance;

    public float ScoreLostPerSecond = 100f;
    public bool FailIfShootingCivilian = true; 
    /// <summary>
    /// -1 is the value the ammo power-ups assign alongside isUnlimitedAmmoActive; Start passes this
    /// field to the GUI and to the player's bullet count.
    /// </summary>
    public int BulletRestriction = -1;
    public int MaxScore = 7000;
    public bool IsBoomGunActive;
    public GunType MissionGuntype;
    public MapType MissionMapType;
    public Mission[] ArrayOfMission;
    public bool FailIfWrongOrder = false;
    public bool HasTimer;
    public UITexture ScopeTextureComponent;
    public Texture Txt_SniperScope;
    public Texture Txt_ShotgunScope;
    public Texture Txt_AssaultScope;

	/// <summary>
	/// This stays -1 unless Start finds a FailIfMultipleReachMission among the fail missions; if
	/// there are several, the last one in the array wins.
	/// </summary>
	private int escapeLimit = -1;
    private int currentEscapes;
    private int successMissionCount;
    private int missionsComplete;
    private bool isMissionStarted;
    private bool isMissionComplete;
    private bool isUnlimitedAmmoActive;
    private bool isZeroReloadTimeActive;

    public static MissionManager Instance {
        get { return instance; }
    }

    public bool IsMissionStarted {
        get { return isMissionStarted; }
    }

    public bool IsMissionComplete {
        get { return isMissionComplete; }
    }

    public int EscapeLimit {
    	get {return escapeLimit; }
    }
    
    public int CurrentEscapes { 
    	get { return currentEscapes; }
    }

    public bool IsUnlimitedAmmoActive {
        get { return isUnlimitedAmmoActive; }
    }

    public bool IsZeroReloadTimeActive {
    	get { return isZeroReloadTimeActive; }
    }

    /// <summary>
    /// Missions are initialized here, before the singleton is set, so their objective text exists
    /// before Start or their Update reads it.
    /// </summary>
    void Awake() {
        for (int i = 0; i < ArrayOfMission.Length; i++) {
            ArrayOfMission[i].Initialize();
        }
        instance = this;
    }

    void OnDestroy() {
        instance = null;
    }

    void Start() {
        for (int i = 0; i < ArrayOfMission.Length; i++) {
            if (ArrayOfMission[i].TypeOfMission == Mission.MissionType.SuccessMission)
                successMissionCount += 1;

            if (ArrayOfMission[i].TypeOfMission == Mission.MissionType.FailMission) {
                FailIfMultipleReachMission failMission = ArrayOfMission[i] as FailIfMultipleReachMission;
                if (failMission != null) {
                    escapeLimit = failMission.FailAmount;
                }
            }
        }

        ConfigureGun();
        GuiManager.Instance.InitBulletInfo(BulletRestriction);
        Player.Instance.BulletsLeft = BulletRestriction;
        MessagePump.Instance.Register(gameObject);

        // The level id minus 2 gives the mission id, and the highscore index is one less again.
        // Level id 5 gives mission 3 and highscore index 2.
        int missionId = SceneInfo.GetCurrentLevelId() - 2;
        AnalyticsManager.ReportLevelStarted(missionId,ProgressManager.GetNoOfStarsForLevel(missionId));

        HighscoreManager.Instance.Initialize(missionId - 1);
    }

    public void ReportCompleteMission(Mission mission) {
        if (isMissionComplete) return;
        
        bool correctOrderMaintained = true;
        bool failIfCompleted = false;

        // Missions are walked in array order up to the one reporting; if that one is a fail
        // mission, the level fails. With FailIfWrongOrder, any earlier success mission that is not
        // yet complete also fails it: in [A, B], B finishing before A fails the level.
        for (int i = 0; i < ArrayOfMission.Length; i++) {
            Mission missionCheck = ArrayOfMission[i];

            if (missionCheck.GetInstanceID() == mission.GetInstanceID()) {
                if (missionCheck.TypeOfMission == Mission.MissionType.FailMission)
                    failIfCompleted = true;
                break;
            }
            else if (missionCheck.GetInstanceID() != mission.GetInstanceID() && !missionCheck.IsComplete && missionCheck.TypeOfMission == Mission.MissionType.SuccessMission && FailIfWrongOrder) {
                correctOrderMaintained = false;
                break;
            }
        }

        if (failIfCompleted || (FailIfWrongOrder && !correctOrderMaintained)) {
            ReportFailMission();
            isMissionComplete = true;
            return;
        }

        // Only reports that did not fail reach this counter. The level is won when it equals the
        // number of success missions counted in Start.
        missionsComplete += 1;
        if (missionsComplete == successMissionCount) {
            GuiManager.Instance.MissionComplete();
            isMissionComplete = true;
            GooglePlay.ReportAchievement(GooglePlay.Achievements.NoviceSniper);
        }
    }

    public void ReportFailMission() {
        GuiManager.Instance.MissionFailed();
        SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.GameOver,Vector3.zero,false);
        isMissionComplete = true;
    }

    public void ReportCharacterHit(Character character) {
        // Every mission rechecks completion first, so kill-based missions can finish before the
        // civilian check runs.
        CheckIfMissionIsComplete();
        if (!FailIfShootingCivilian) return;
        
        // The hit is allowed as soon as one mission accepts the character. If none does, including
        // when the array is empty, the level fails.
        for (int i = 0; i < ArrayOfMission.Length; i++) {
            if (ArrayOfMission[i].CheckIfOkToKill(character))
                return;
        }
        ReportFailMission();
    }

    public void ConfigureGun() {
        SoundGunSets soundSets = SoundManager.Instance.GetComponent<SoundGunSets>();
    	// The scope component is taken from ScopeMovement here, replacing any inspector value.
    	// ActivateBoomGun writes to it as well, so it relies on this having run in Start.
    	ScopeTextureComponent = ScopeMovement.Instance.ScopeTexture;
        Texture scopeTxt = null;
    	if (MissionGuntype == GunType.Sniper) {
    		scopeTxt = Txt_SniperScope;
            Player.Instance.FireSpeed = Settings.SniperReloadTime;
            Player.Instance.Penetration = Settings.SniperPenetration;
            soundSets.InitSounds(MissionGuntype);
    	}
        else if (MissionGuntype == GunType.Shotgun) {
            scopeTxt = Txt_ShotgunScope;
            Player.Instance.FireSpeed = Settings.ShotgunReloadTime;
            Player.Instance.Penetration = Settings.ShotgunPenetration;
            soundSets.InitSounds(MissionGuntype);
        }
    	else {
    		scopeTxt = Txt_AssaultScope;
            Player.Instance.FireSpeed = Settings.AssaultRifleReloadTime;
            Player.Instance.Penetration = Settings.AssaultRiflePenetration;
            soundSets.InitSounds(MissionGuntype);
    	}
    	ScopeTextureComponent.mainTexture = scopeTxt;
    }

    public void ActivateBoomGun() {
        isUnlimitedAmmoActive = true;
        BulletRestriction = -1;      
        IsBoomGunActive = true;
        GuiManager.Instance.InitBulletInfo(BulletRestriction);
        Player.Instance.BulletsLeft = BulletRestriction;
        // ConfigureGun sets FireSpeed from the reload time settings; the power-ups replace it with
        // 0.25 here and 0.05 for instant reload.
        Player.Instance.FireSpeed = 0.25f;

        ScopeTextureComponent.mainTexture = Player.Instance.GetComponent<BoomGun>().Txt_FireworksScope;

        if (SoundManager.IsPlayingMusic) {
            SoundManager.Instance.ToggleMusic(true,true);
        }
    }

    public void ActivateUnlimitedAmmo() {
        isUnlimitedAmmoActive = true;
        BulletRestriction = -1;
        GuiManager.Instance.InitBulletInfo(BulletRestriction);
        Player.Instance.BulletsLeft = BulletRestriction;
        if (SoundManager.IsPlayingMusic) {
            SoundManager.Instance.ToggleMusic(true,true);
        }
    }

    public void ActivateInstantReload() {
        isZeroReloadTimeActive = true;
        Player.Instance.FireSpeed = 0.05f;
        if (SoundManager.IsPlayingMusic) {
            SoundManager.Instance.ToggleMusic(true,true);
        }
    }

    private void CheckIfMissionIsComplete() {
        for (int i = 0; i < ArrayOfMission.Length; i++) {
            ArrayOfMission[i].CheckIfComplete();
        }
    }

    /// <summary>
    /// Sets the flag that the spawning missions' Update methods wait on; nothing in this class
    /// calls it directly.
    /// </summary>
    private void OnStartingMission() {
        isMissionStarted = true;
    }

    /// <summary>
    /// Stores the escape count as given, replacing the previous value rather than adding to it.
    /// </summary>
    void OnZombieEscaped(int noOfEscapes) {
        currentEscapes = noOfEscapes;
    }
}
