/*
 * Static path-keyed cache over Resources.Load, with tag groups that record which cached paths were
 * loaded under a tag so they can be dropped together. Load fills the cache and tags, LoadTemporary
 * reads the cache but never fills it, Unload removes one path, and UnloadTagSet clears a group.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DCResources
{
	public static Dictionary<string, Object> cache;
	public static Dictionary<string, List<string>> tagCache;
	
	public static T Load<T> (string path, string tag = null) where T : Object
	{
		if(cache == null) cache = new Dictionary<string, Object>();
		if(tagCache == null) tagCache = new Dictionary<string, List<string>>();
		
		if(!cache.ContainsKey(path))
		{
			// A missing asset is cached as null too, so later loads of that path return null
			// without asking Resources again.
			Object load = Resources.Load<T>(path);
			
			cache[path] = load;
			
			// A path already cached isn't added to a tag, so its first load decides its group.
			if(!string.IsNullOrEmpty(tag))
			{
				if(!tagCache.ContainsKey(tag)) tagCache[tag] = new List<string>();
				
				tagCache[tag].Add(path);
			}
		}

		// Each path should be loaded as one type; the cast throws if the cached object is of
		// another type.
		return (T)cache[path];
	}
	
	public static T LoadTemporary<T> (string path) where T : Object
	{
		if(cache == null) cache = new Dictionary<string, Object>();
		if(tagCache == null) tagCache = new Dictionary<string, List<string>>();
		
		if(!cache.ContainsKey(path))
		{
			return Resources.Load<T>(path);
		}
		
		return (T)cache[path];
	}
	
	public static void Unload (string path, bool removeInTagSetToo = false)
	{
		if(cache == null) cache = new Dictionary<string, Object>();
		if(tagCache == null) tagCache = new Dictionary<string, List<string>>();
		
		// Removing from the cache only drops this reference; Resources.UnloadAsset isn't called.
		if(cache.ContainsKey(path)) cache.Remove(path);
		
		if(removeInTagSetToo)
		foreach(KeyValuePair<string, List<string>> pair in tagCache)
		{
			if(pair.Value != null)
			for(int i = pair.Value.Count-1; i >= 0; i--)
			{
				if(pair.Value[i] == path)
						pair.Value.RemoveAt(i);
			}
		}
	}
	
	public static void UnloadTagSet(string tag)
	{
		if(cache == null) cache = new Dictionary<string, Object>();
		if(tagCache == null) tagCache = new Dictionary<string, List<string>>();
		
		if(!tagCache.ContainsKey(tag) || tagCache[tag] == null) return;
		
		for(int i = 0, max = tagCache[tag].Count; i < max; i++)
		{
			if(cache.ContainsKey(tagCache[tag][i])) cache.Remove(tagCache[tag][i]);
		}
		// Empties the group but keeps its key in tagCache.
		tagCache[tag].Clear();
	}
}
