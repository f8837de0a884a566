/*
 * Keeps one lazily made loader whose cache maps a resource name to the object loaded for it. The
 * first GetObject for a name loads it, and later calls return the kept object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads objects from Resources by name and keeps them once loaded.
/// </summary>
public class ResourceLoader
{
	private static ResourceLoader instance;

	private Dictionary<string, Object> loadedObjects = new Dictionary<string, Object>();

	public static ResourceLoader Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ResourceLoader();
			}
			return instance;
		}
	}

	public void PreloadObject(string name, System.Type type)
	{
		GetObject(name, type);
	}

	public Object GetObject(string name, System.Type type)
	{
		if (!loadedObjects.ContainsKey(name))
		{
			// The cache is keyed by name alone, so a later request with another type gets the
			// first load. A failed load keeps null and is not tried again.
			loadedObjects.Add(name, Resources.Load(name, type));
		}
		return loadedObjects[name];
	}
}
