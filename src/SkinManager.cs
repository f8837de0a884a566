/*
 * Keeps the selected skin and one unlock flag per skin as static state saved in PlayerPrefs,
 * beside a fixed table of price and text ids per skin. Initialize restores that state. It marks
 * Default unlocked, reads back the stored selection and flags, and loads the Default skin's assets
 * through SkinLoader. In December or the first six days of January it also unlocks Santa and
 * switches to it. SwitchSkin loads and stores a selection, and UnlockSkin sets a flag once, writes
 * it and requests a cloud save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static class SkinManager
{
    public enum Skins
    {
        Default = 0,
        SuperHero = 1,
        Medical = 2,
        Funk = 3,
        Cube = 4,
        Demon = 5,
        Dev = 6,
        FiftyLevels = 7,
        HundredLevels = 8,
        Snipe = 9,
        Summer = 10,
        Santa = 11,
        /// <summary>
        /// Length is not a skin: it counts the twelve members before it and sizes the unlock array
        /// and the load loop.
        /// </summary>
        Length
    };

    public static readonly int SuperHeroVersion = 2;
    public static readonly int MedicalVersion = 2;
    public static readonly int FunkVersion = 2;
    public static readonly int CubeVersion = 2;
    public static readonly int DemonVersion = 2;
    public static readonly int DevVersion = 2;
    public static readonly int FiftyLevelsVersion = 2;
    public static readonly int HundredLevelsVersion = 2;
    public static readonly int SnipeVersion = 2;
    public static readonly int SummerVersion = 3;
    public static readonly int SantaVersion = 3;

    /// <summary>
    /// Each entry holds a name id, a price, a description id and whether the skin can be bought;
    /// GetSkinData falls back to Default for any key not listed.
    /// </summary>
    private static readonly Dictionary<Skins, SkinData> skinDatas = new Dictionary<Skins, SkinData>
    {
        { Skins.Default, new SkinData("Default", 0, "DefaultBody", false) },
        { Skins.SuperHero, new SkinData("SuperHero", 200, "SuperHeroBody", false) },
        { Skins.Medical, new SkinData("Medical", 0, "MedicalBody", false) },
        { Skins.Funk, new SkinData("Funk", 300, "FunkBody", true) },
        { Skins.Cube, new SkinData("Cube", 500, "CubeBody", true) },
        { Skins.Demon, new SkinData("Demon", 200, "DemonBody", true) },
        { Skins.Dev, new SkinData("Dev", 100, "DevBody", true) },
        { Skins.FiftyLevels, new SkinData("FiftyLevels", 0, "FiftyLevelsBody", false) },
        { Skins.HundredLevels, new SkinData("HundredLevels", 0, "HundredLevelsBody", false) },
        { Skins.Snipe, new SkinData("Snipe", 100, "SnipeBody", true) },
        { Skins.Summer, new SkinData("Summer", 100, "SummerBody", true) },
        { Skins.Santa, new SkinData("Santa", 0, "SantaBody", false) }
    };

    private static Skins currentSkin = Skins.Default;
    /// <summary>
    /// This is indexed by the skin's int value, and every entry is false until UnlockSkin or
    /// LoadUnlockedSkins sets it.
    /// </summary>
    private static bool[] unlockedSkins = new bool[(int)Skins.Length]; 


    public static Skins CurrentSkin
    {
        get { return currentSkin; }
    }


    public static void Initialize()
    {
        currentSkin = Skins.Default;
        // Default is unlocked before the stored flags are read, so on a first run its key is
        // written and the load below keeps it true.
        UnlockSkin(Skins.Default);
        // This overwrites the Default set above; PlayerPrefs.GetInt returns 0, which is Default,
        // when the key is missing.
        LoadCurrentSkin();
        LoadUnlockedSkins();

        SkinLoader.LoadSkins(Skins.Default, null);

        // The check is true from 1 December to 6 January: on 6 January Day 6 < 7 passes, and 7
        // January does not.
        if (DateTime.Today.Month == 12 || (DateTime.Today.Month == 1 && DateTime.Today.Day < 7))
        {
            currentSkin = Skins.Santa;
            UnlockSkin(Skins.Santa);
            LoadCurrentSkin();
            LoadUnlockedSkins();
            // After the reload, SwitchSkin makes Santa current again, loads its assets and stores
            // it, so the saved selection stays Santa after the season.
            SwitchSkin(Skins.Santa);
        }
    }


    public static void SwitchSkin(Skins newSkin)
    {
        currentSkin = newSkin;
        SkinLoader.LoadSkins(currentSkin, null);
        StoreCurrentSkin();
    }


    public static void UnlockSkin(Skins unlockedSkin)
    {
        // An already-set flag returns here, so a duplicate unlock skips the PlayerPrefs write and
        // the cloud save.
        if (unlockedSkins[(int)unlockedSkin])
        {
            return;
        }

        unlockedSkins[(int)unlockedSkin] = true;
        // The key is "Skin_" plus the int value, so Santa writes "Skin_11"; LoadUnlockedSkins
        // reads the same keys.
        PlayerPrefs.SetInt("Skin_" + (int)unlockedSkin, 1);

        GooglePlay.SaveDataToCloud();
    }


    public static bool GotSkin(Skins skin)
    {
        return unlockedSkins[(int)skin];
    }


    /// <summary>
    /// Maps a skin to its version constant; Default, Santa and any other value fall through to 0.
    /// </summary>
    public static int GetSkinVersion(Skins skin)
    {
        if (skin == Skins.Medical)
        {
            return MedicalVersion;
        }
        else if (skin == Skins.SuperHero)
        {
            return SuperHeroVersion;
        }
        else if (skin == Skins.Funk)
        {
            return FunkVersion;
        }
        else if (skin == Skins.Cube)
        {
            return CubeVersion;
        }
        else if (skin == Skins.Demon)
        {
            return DemonVersion;
        }
        else if (skin == Skins.Dev)
        {
            return DevVersion;
        }
        else if (skin == Skins.FiftyLevels)
        {
            return FiftyLevelsVersion;
        }
        else if (skin == Skins.HundredLevels)
        {
            return HundredLevelsVersion;
        }
        else if (skin == Skins.Snipe)
        {
            return SnipeVersion;
        }
        else if (skin == Skins.Summer)
        {
            return SummerVersion;
        }

        return 0;
    }


    private static void StoreCurrentSkin()
    {
        PlayerPrefs.SetInt("CurrentSkin", (int)currentSkin);
    }


    private static void LoadCurrentSkin()
    {
        currentSkin = (Skins)PlayerPrefs.GetInt("CurrentSkin");
    }


    private static void LoadUnlockedSkins()
    {
        for (int i = 0; i < (int)Skins.Length; i++)
        {
            // Any stored value above 0 counts as unlocked, and a missing key reads as 0, which
            // means locked.
            unlockedSkins[i] = PlayerPrefs.GetInt("Skin_" + i) > 0;
        }
    }


    public static SkinData GetSkinData(Skins skin)
    {
        if (skinDatas.ContainsKey(skin))
        {
            return skinDatas[skin];
        }

        return skinDatas[Skins.Default];
    }


    public class SkinData
    {
        public SkinData(string nameId, int price, string descriptionId, bool canBeBought)
        {
            NameId = nameId;
            Price = price;
            DescriptionId = descriptionId;
            CanBeBought = canBeBought;
        }

        public string NameId { get; private set; }

        public int Price { get; private set; }

        public string DescriptionId { get; private set; }

        public bool CanBeBought { get; private set; }
    }
}
