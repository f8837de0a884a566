/*
 * Sets up one level-select button for a given area. SetupLevel stores the area, applies the
 * backgrounds and number label, then runs the weapon, map, lock, star, score and latest-level
 * steps in that order. Levels are addressed by the global index LevelId + area * 10, so each area
 * spans ten levels. LockLevel must run before SetScore because the score label depends on
 * isLocked.
 */
using UnityEngine;

public class LevelBtn : MonoBehaviour
{
    #region Fields
    public int LevelId;

    public GameObject[] StarSprites;
    public UIImageButton ForegroundBtn;
    public UITexture LockTexture;
    public GameObject LockedOverlay;
    public UILabel ScoreLabel;
    public UILabel LevelNoLabel;
    public UISprite WeaponSprite;
    public UISprite MapSignSprite;
    public UISprite LatestLevelSprite;
    public UISprite LatestLevelBox;

    public UITexture AreaBackground;
    public UITexture LocationBackgroind;
    #endregion

    #region Private Fields
    private int area;
    private bool isLocked;
    #endregion

    #region Public Methods
    public void SetupLevel(int areaId, LevelMenu.LevelMenuData levelData, Texture areaTexture, Texture locationTexture)
    {
        area = areaId;

        AreaBackground.mainTexture = areaTexture;
        LocationBackgroind.mainTexture = locationTexture;
        // The shown number is 1-based: LevelId 4 in area 2 displays "25".
        LevelNoLabel.text = "" + (LevelId + (areaId * 10) + 1);

        SetupWeaponType(levelData.TypeOfWeapon);
        SetupMapType(levelData.TypeOfMap);
        LockLevel();
        ShowStars();
        SetScore();
        ShowLatestAreaInfo();
    }
    #endregion

    #region Private Methods
    private void SetupWeaponType(WeaponType weaponType)
    {
        // Any other weapon type leaves the sprite name as it was.
        if (weaponType == WeaponType.Sniper)
        {
            WeaponSprite.spriteName = "Sniper-small-Active";
        }
        else if (weaponType == WeaponType.Shotgun)
        {
            WeaponSprite.spriteName = "Shootgun-small-Active";
        }
        else if (weaponType == WeaponType.AssaultRifle)
        {
            WeaponSprite.spriteName = "AK-small-Active";
        }
    }

    private void SetupMapType(MapType mapType)
    {
        // Sprite names use two digits and start at 1: map value 0 gives "LvSign_01" and 9 gives
        // "LvSign_10".
        int mapNumber = (int)mapType + 1;

        if (mapNumber < 10)
            MapSignSprite.spriteName = "LvSign_0" + mapNumber;
        else
            MapSignSprite.spriteName = "LvSign_" + mapNumber;
    }

    private void LockLevel()
    {
        int levelProgress = ProgressManager.GetProgress();
        isLocked = false;
        // Compares the 0-based global index with saved progress. With progress 23, index 23 (shown
        // as 24) is open and index 24 is locked.
        if (LevelId + (area * 10) > levelProgress)
            isLocked = true;

        ForegroundBtn.isEnabled = !isLocked;
        LockedOverlay.SetActive(isLocked);
        LockTexture.enabled = isLocked;
    }

    private void ShowStars()
    {
        int numberOfStars = ProgressManager.GetNoOfStarsForLevel(LevelId + 1 + area * 10);
        // The clamp caps the count at three, so any star sprites past the third stay hidden. Stars
        // and score are looked up by the 1-based level number.
        numberOfStars = Mathf.Clamp(numberOfStars, 0, 3);
        for (int i = 0; i < StarSprites.Length; i++)
        {
            StarSprites[i].SetActive(i < numberOfStars);
        }
    }

    private void SetScore()
    {
        ScoreLabel.enabled = !isLocked;
        if(!isLocked)
            ScoreLabel.text = "" + ProgressManager.GetScoreForLevel(LevelId + 1 + area * 10);        
    }

    private void ShowLatestAreaInfo()
    {
        int levelProgress = ProgressManager.GetProgress();

        // Marks the button whose 0-based index equals progress, which by LockLevel's rule is the
        // highest unlocked level.
        bool show = levelProgress == area * 10 + LevelId;
        LatestLevelSprite.enabled = show;
        LatestLevelBox.enabled = show;
    }
    #endregion



}
