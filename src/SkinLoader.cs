/*
 * Keeps a static cache of skin and trap prefabs keyed as "<skin>_<item>", such as "Santa_Male".
 * Default and Santa skins and all traps come synchronously from Resources. Other skins are loaded
 * or downloaded as a pack file through Downloader and reach the cache through OnSkinInMemory,
 * which reports 0 on success or -1 on failure to the pending callbacks and then clears them. Skin
 * lookups fall back to the Default skin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public static class SkinLoader
{
    /// <summary>
    /// Pending completion callbacks, where null means no request of that kind is in flight;
    /// OnSkinInMemory invokes and clears both together.
    /// </summary>
    private static Action<int> skinDownloadedCallback = null;
    private static Action<int> skinLoadedCallback = null;

    private static Dictionary<string, GameObject> loadedSkins = new Dictionary<string, GameObject>();


    public static GameObject GetSkinFromMemory(SkinManager.Skins skin, ZombieTypes zombieType)
    {
        string skinId = skin + "_" + zombieType;

        if (loadedSkins.ContainsKey(skinId))
        {
            return loadedSkins[skinId];
        }

        // Falls back to the Default skin for the same zombie type, and returns null if neither is
        // cached.
        skinId = SkinManager.Skins.Default + "_" + zombieType;

        if (loadedSkins.ContainsKey(skinId))
        {
            return loadedSkins[skinId];
        }

        return null;
    }


    public static bool GotSkinInMemory(SkinManager.Skins skin)
    {
        // Only the Male entry is checked, as the marker that a skin is loaded.
        return loadedSkins.ContainsKey(skin + "_" + ZombieTypes.Male);
    }


    public static bool GotSkinOnDisk(SkinManager.Skins skin)
    {
        // Pack file names follow SkinPack_<skin>_<version>.unity, e.g. version 2 of Santa gives
        // SkinPack_Santa_2.unity.
        return Downloader.Instance.CheckIfFileIsOnDisk("SkinPack_" + skin.ToString() + string.Format("_{0}.unity", SkinManager.GetSkinVersion(skin)));
    }


    public static void LoadSkins(SkinManager.Skins skin, Action<int> callback)
    {
        if (skin == SkinManager.Skins.Default)
        {
            // Covers zombie type ids 0 to 2. A null Resources.Load result is still cached, so that
            // id is not looked up again.
            for (int zombieTypeId = 0; zombieTypeId < 3; zombieTypeId++)
            {
                string skinId = skin.ToString() + "_" + ((ZombieTypes)zombieTypeId).ToString();

                if (loadedSkins.ContainsKey(skinId))
                {
                    continue;
                }

                GameObject bodyObject = Resources.Load("Graphics/Skins/" + skinId, typeof(GameObject)) as GameObject;

                loadedSkins.Add(skinId, bodyObject);
            }

            Debug.Log("Loading skin " + skin.ToString() + " from disk. (SkinLoader.cs (52))");

            if (callback != null)
            {
                callback(0);
            }
        }
        else if (skin == SkinManager.Skins.Santa)
        {
            for (int zombieTypeId = 0; zombieTypeId < 3; zombieTypeId++)
            {
                string skinId = skin.ToString() + "_" + ((ZombieTypes)zombieTypeId).ToString();

                if (loadedSkins.ContainsKey(skinId))
                {
                    continue;
                }

                GameObject bodyObject = Resources.Load("Graphics/Skins/" + skinId, typeof(GameObject)) as GameObject;
                Debug.Log(skinId + "skinObj:" + bodyObject);
                loadedSkins.Add(skinId, bodyObject);
            }

            Debug.Log("SantaLoading skin " + skin.ToString() + " from disk. (SkinLoader.cs (52))");

            if (callback != null)
            {
                callback(0);
            }
        }
        else
        {
            string skinId = skin.ToString() + "_" + ZombieTypes.Male;

            if (loadedSkins.ContainsKey(skinId))
            {
                if (callback != null)
                {
                    callback(0);
                }

                return;
            }

            // A load is already running, so the caller is chained onto the pending multicast
            // delegate instead of starting a second load.
            if (skinLoadedCallback != null)
            {
                if (callback != null)
                {
                    skinLoadedCallback += callback;
                }

                return;
            }

            Debug.Log("Loading skin " + skin.ToString() + " from disk. (SkinLoader.cs (66))");

            // Set before the load starts, so later callers see the request as in flight.
            skinLoadedCallback = callback;

            Downloader.Instance.LoadSkinIfAvailable("SkinPack_" + skin.ToString() + string.Format("_{0}.unity", SkinManager.GetSkinVersion(skin)), OnSkinInMemory);
        }
    }


    public static GameObject LoadTrap(SkinManager.Skins skin, CarryTraps trap)
    {
        // The requested skin is replaced, so trap prefabs are always taken from Default and keyed
        // like Default_Propane.
        skin = SkinManager.Skins.Default;
        string trapId = skin + "_" + trap;

        if (loadedSkins.ContainsKey(trapId))
        {
            return loadedSkins[trapId];
        }

        GameObject obj = null;

        if (skin == SkinManager.Skins.Default)
        {
            obj = Resources.Load("Graphics/Skins/" + trapId, typeof(GameObject)) as GameObject;
        }

        loadedSkins.Add(trapId, obj);

        return obj;
    }


    public static void DownloadSkins(SkinManager.Skins skin, Action<int> callback)
    {
        // Replaces any earlier download callback rather than chaining onto it.
        skinDownloadedCallback = callback;

        Downloader.Instance.DownloadSkin("SkinPack_" + skin.ToString() + string.Format("_{0}.unity", SkinManager.GetSkinVersion(skin)), OnSkinInMemory);
    }


    private static void OnSkinInMemory(int messageId, UnityEngine.Object[] data)
    {
        if (data == null)
        {
            Debug.Log("Error loading skins (SkinLoader.cs - OnSkinInMemory())");

            if (skinLoadedCallback != null)
            {
                skinLoadedCallback(-1);
            }

            if (skinDownloadedCallback != null)
            {
                skinDownloadedCallback(-1);
            }

            skinLoadedCallback = null;
            skinDownloadedCallback = null;

            return;
        }

        // Only GameObjects whose name contains Prefab are cached.
        var prefabs = from obj in data
                      where obj.name.Contains("Prefab") && obj is GameObject
                      select obj;

        foreach (UnityEngine.Object prefab in prefabs)
        {
            // The first two underscore-separated parts form the key, so Santa_Female_Prefab is
            // stored as Santa_Female, and a later duplicate overwrites the earlier entry.
            string[] splitName = prefab.name.Split(new char[] { '_' });
            loadedSkins[splitName[0] + "_" + splitName[1]] = prefab as GameObject;
            Debug.Log("Loaded " + splitName[0] + "_" + splitName[1] + " to memory.");
        }

        if (skinLoadedCallback != null)
        {
            skinLoadedCallback(0);
        }

        if (skinDownloadedCallback != null)
        {
            skinDownloadedCallback(0);
        }

        skinLoadedCallback = null;
        skinDownloadedCallback = null;
    }

}
