/*
 * Fills the level-select page for one area. Start preloads every area, location and background
 * texture by name so that SetupArea can later fetch them through the loader. SetupArea sets the
 * sign and background, configures each LevelBtn from that area's RegionData, then resets the
 * scroll view and shifts it toward the player's progress. OnClickingLevel turns the tapped
 * button's name into a load index and hands it to the ad manager.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour 
{
    #region Classes
    [System.Serializable]
    public class RegionData
    {
        /// <summary>
        /// Holds ten entries per area, matching LevelBtn's ten-per-area numbering. SetupArea
        /// indexes this array by button slot, so LevelBtns must not outnumber it.
        /// </summary>
        public LevelMenuData[] LevelData = new LevelMenuData[10];
    }

    [System.Serializable]
    public class LevelMenuData
    {
        public MapType TypeOfMap;
        public WeaponType TypeOfWeapon;
    }
    #endregion

    #region Fields
    public UITexture AreaSign;
    public UITexture AreaBackground;
    public LevelBtn[] LevelBtns;
    public Texture2D[] SignTextures;

    public string[] BackgroundTextureNames;
    public string[] AreaTextureNames;
    public string[] LocationTextureNames;
    public RegionData[] LevelData;
    public UIScrollView ScrollView;
    #endregion

    #region Private Fields
    private int areaSelected;
    private int levelSelected;

    #endregion

    #region Unity Methods
    private void Start()
    {
        for (int i = 0; i < AreaTextureNames.Length; i++)
        {
            ResourceLoader.Instance.PreloadObject(AreaTextureNames[i], typeof(Texture));
        }
        for (int i = 0; i < LocationTextureNames.Length; i++)
        {
            ResourceLoader.Instance.PreloadObject(LocationTextureNames[i], typeof(Texture));
        }
        for (int i = 0; i < BackgroundTextureNames.Length; i++)
        {
            ResourceLoader.Instance.PreloadObject(BackgroundTextureNames[i], typeof(Texture));
        }
    }
    #endregion

    #region Public Methods
    public void SetupArea(int area)
    {
        areaSelected = area;
        AreaSign.mainTexture = SignTextures[areaSelected];
        AreaBackground.mainTexture = ResourceLoader.Instance.GetObject(BackgroundTextureNames[areaSelected], typeof(Texture)) as Texture;

        for (int i = 0; i < LevelBtns.Length; i++)
        {
            MapType map = LevelData[area].LevelData[i].TypeOfMap;

            // Location textures are indexed by the MapType value, so LocationTextureNames must
            // follow the enum's order.
            Texture locationTexture = ResourceLoader.Instance.GetObject(LocationTextureNames[(int)map], typeof(Texture)) as Texture;
            Texture areaTexture = null;

            if (map == MapType.DinerNight ||
                map == MapType.FactoryNight ||
                map == MapType.SodaFactoryNight)
            {
                // The three night maps share the texture at index 10 instead of the area's own, so
                // AreaTextureNames needs at least eleven entries.
                areaTexture = ResourceLoader.Instance.GetObject(AreaTextureNames[10], typeof(Texture)) as Texture;
            }
            else
            {
                areaTexture = ResourceLoader.Instance.GetObject(AreaTextureNames[areaSelected], typeof(Texture)) as Texture;
            }

            LevelBtns[i].SetupLevel(areaSelected, LevelData[area].LevelData[i], areaTexture, locationTexture);
        }

        // Resetting first makes CenterScrollView's relative move start from the scroll view's
        // origin.
        ScrollView.ResetPosition();
        CenterScrollView(area);
        DisplayBanner();
    }

    private void DisplayBanner()
    {
    }

    public void OnClickingLevel()
    {
        GameObject hitObj = UICamera.lastHit.collider.gameObject;

        if (!hitObj.name.Contains("Level_"))
            return;

        // Drops the six-character "Level_" prefix. If the rest is not an integer, the previous
        // levelSelected is reused.
        string levelSelectedString = hitObj.name.Remove(0, 6);
        int converter = 0;
        if (int.TryParse(levelSelectedString, out converter))
            levelSelected = converter;

        // For example, "Level_4" in area 1 gives 4 + 3 + 10 = 17.
        int levelToLoad = levelSelected + 3 + areaSelected * 10;

        AdManager.Instance.LoadLevelThroughAds(levelToLoad);
    }
    #endregion

    #region Private Methods
    private void CenterScrollView(int area)
    {
        int levelProgress = ProgressManager.GetProgress();
        float xOffset = 0;
        
        // Progress 13 in area 1 passes 13 <= 20, giving offset 3 and a move of -1068. Progress
        // past the area's end uses 10, which is clamped to 7.6. Progress 20 gives 20 % 10 = 0, so
        // there is no shift.
        if (levelProgress <= (area + 1) * 10)
            xOffset = levelProgress % 10;
        else
            xOffset = 10;

        xOffset = Mathf.Min(xOffset, 7.6f);
        ScrollView.MoveRelative(Vector3.right * (-356 * xOffset));
    }
    #endregion
}
