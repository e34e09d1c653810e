/*
 * Gives name-based access to resources listed in the inspector. Each provider merges its list into
 * static name-keyed tables in Awake. Static Load, Unload and preload calls look entries up there
 * and forward to DCResources, which caches by path and groups cached paths by tag. Only the first
 * provider marked primary becomes Instance, and every other provider destroys its object after its
 * entries are merged. The InstancePrefab overloads load or take a prefab, instantiate it,
 * optionally parent it by object or tag lookup, and pass an argument to its DCObject's Startup.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Resource Provider for detachment between shared data and Resource instancer
/// </summary>
public class DCResourceProvider : MonoBehaviour
{
	/// <summary>
	/// Set by the first primary provider to wake. The static load and unload methods use the static
	/// tables, not this field.
	/// </summary>
	public static DCResourceProvider Instance;
	public bool isPrimary = false;
	
	[System.Serializable]
	public class ResourceEntity
	{
		/// <summary>
		/// Key in the prepared tables. If another entry has the same name, only the first one
		/// merged is kept.
		/// </summary>
		public string name;
		public string assetPath;
		
		/// <summary>
		/// Resources-relative path passed to DCResources, which also uses it as the cache key.
		/// </summary>
		public string path;
		public ResourceType type;
		
		/// <summary>
		/// A non-empty tag makes a cached load join that tag's group, so UnloadTagSet and
		/// PreloadResources can reach it.
		/// </summary>
		public string tag;
		
		/// <summary>
		/// Temporary entries load through LoadTemporary, which reads the cache but doesn't add to
		/// it.
		/// </summary>
		public bool isTemporary;
		
		public ResourceEntity()
		{
			
		}
		
		/// <summary>
		/// Chooses the typed load from type. AudioClip has no case here and returns null, while
		/// Load&lt;T&gt; loads whatever type the caller asks for.
		/// </summary>
		public UnityEngine.Object Load()
		{
			if(isTemporary)
				switch(type)
				{
				case ResourceType.GameObject:
					return DCResources.LoadTemporary<GameObject>(path);
				case ResourceType.Sprite:
					return DCResources.LoadTemporary<Sprite>(path);
				case ResourceType.Texture2D:
					return DCResources.LoadTemporary<Texture2D>(path);
				case ResourceType.Material:
					return DCResources.LoadTemporary<Material>(path);
				}
			else
				switch(type)
				{
				case ResourceType.GameObject:
					return DCResources.Load<GameObject>(path, tag);
				case ResourceType.Sprite:
					return DCResources.Load<Sprite>(path, tag);
				case ResourceType.Texture2D:
					return DCResources.Load<Texture2D>(path, tag);
				case ResourceType.Material:
					return DCResources.Load<Material>(path, tag);
				}
			return null;
		}
		
		public T Load<T>() where T : UnityEngine.Object
		{
			if(isTemporary)
				return DCResources.LoadTemporary<T>(path);
			else
				return DCResources.Load<T>(path, tag);
		}
		
		/// <summary>
		/// Drops the path from the cache, and from tag groups only when this entry has a tag.
		/// </summary>
		public void Unload()
		{
			DCResources.Unload(path, !string.IsNullOrEmpty(tag));
		}
	}
	
	public List<ResourceEntity> resourcesList;
	/// <summary>
	/// Shared by all providers in list order and used by PreloadResources; entries are only added
	/// in this code.
	/// </summary>
	public static List<ResourceEntity> preparedList;
	/// <summary>
	/// Name lookup used by the static Load and Unload.
	/// </summary>
	public static Dictionary<string, ResourceEntity> preparedDict;
	
	void Awake ()
	{
		// Runs before the primary check, so a provider about to be destroyed still adds its
		// entries.
		PrepareData();
		
		if(Instance == null && isPrimary)
			Instance = this;
		else
			Destroy(this.gameObject);
	}
		
	public void PrepareData()
	{
		if(preparedDict == null) preparedDict = new Dictionary<string, ResourceEntity>();
		if(preparedList == null) preparedList = new List<ResourceEntity>();
		for(int i = 0, max = resourcesList.Count; i < max; i++)
		{
			// First name wins: a later entry with a name already present, from this list or an
			// earlier provider, is skipped.
			if(!preparedDict.ContainsKey(resourcesList[i].name))
			{
				preparedList.Add(resourcesList[i]);
				preparedDict[resourcesList[i].name] = resourcesList[i];
			}
		}
	}
	
	public static void UnloadTagSet(string tag)
	{
		DCResources.UnloadTagSet(tag);
	}
	public static void Unload(string name)
	{
		// Unknown names are ignored. The tables are created in PrepareData, so these statics
		// expect some provider to have woken first.
		if(preparedDict.ContainsKey(name))
			preparedDict[name].Unload();
	}
	
	public static UnityEngine.Object Load(string name)
	{
		// An unknown name gives null rather than throwing.
		if(!preparedDict.ContainsKey(name)) return null;
		
		return preparedDict[name].Load();
	}
	
	public static T Load<T>(string name) where T : UnityEngine.Object
	{
		if(!preparedDict.ContainsKey(name)) return null;
		
		return preparedDict[name].Load<T>();
	}

	public static void PreloadResources(string tag)
	{
		// Loads every prepared entry with exactly this tag so cached entries are ready before use;
		// a null or empty tag does nothing. Temporary entries with the tag are loaded but not kept
		// in the cache.
		if(string.IsNullOrEmpty(tag)) return;
		
		for(int i = 0, max = preparedList.Count; i < max; i++)
			if(!string.IsNullOrEmpty(preparedList[i].tag) && preparedList[i].tag == tag)
		{
			preparedList[i].Load();
		}
	}
	
	public enum ResourceType
	{
		GameObject,
		Sprite,
		Texture2D,
		Material,
		AudioClip
	}
	
	//shortcut methods
	
	//resource load, instantiate only
	//parent : "name"
	public static GameObject InstancePrefab(string oType, object arg = null, GameObject parentObject = null)
	{
		return InstancePrefab(Load<GameObject>(oType), arg, parentObject);
	}
		
	//parent : "name"
	public static GameObject InstancePrefab(string oType, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObject = null)
	{
		return InstancePrefab(Load<GameObject>(oType), pos, rot, arg, parentObject);
	}
			
	//parent : "tag"
	public static GameObject InstancePrefab(string oType, object arg = null, string parentObject = null)
	{
		return InstancePrefab(Load<GameObject>(oType), arg, GameObject.FindGameObjectWithTag(parentObject));
	}
	
	//parent : "tag"
	public static GameObject InstancePrefab(string oType, Vector3 pos, Quaternion rot, object arg = null, string parentObject = null)
	{
		return InstancePrefab(Load<GameObject>(oType), pos, rot, arg, GameObject.FindGameObjectWithTag(parentObject));
	}
				
	//parent : "tag"
	public static GameObject InstancePrefab(GameObject obj, object arg = null, string parentObject = null)
	{
		return InstancePrefab(obj, arg, GameObject.FindGameObjectWithTag(parentObject));
	}
	
	//parent : "tag"
	public static GameObject InstancePrefab(GameObject obj, Vector3 pos, Quaternion rot, object arg = null, string parentObject = null)
	{
		return InstancePrefab(obj, pos, rot, arg, GameObject.FindGameObjectWithTag(parentObject));
	}
		
	//parent : "gameobject"
	public static GameObject InstancePrefab(GameObject obj, object arg = null, GameObject parentObject = null)
	{
		// A null prefab, such as one from an unknown name, gives null.
		if(obj != null)
		{
			GameObject tempObj = GameObject.Instantiate(obj);
			
			if(parentObject != null)
			{
				DCUtility.setToChild(tempObj, parentObject, true);
			}
			
			// The argument reaches the instance only through DCObject.Startup; without that
			// component it is logged and dropped.
			if(arg != null)
			{
				DCObject dObj = tempObj.GetComponent<DCObject>();
				
				if(dObj != null)
				{
					dObj.Startup(arg);
				}
				else
					DCDebug.Log("obj has not dcobject");
			}
			
			return tempObj;
		}
		else
		{
			return null;
		}
	}
	
	//parent : "gameobject"
	public static GameObject InstancePrefab(GameObject obj, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObject = null)
	{
		if(obj != null)
		{
			// Instantiates at pos/rot, and with a parent passes the same pos/rot to setToChild
			// with unit scale.
			GameObject tempObj = GameObject.Instantiate(obj, pos, rot);
			
			if(parentObject != null)
			{
				DCUtility.setToChild(tempObj, parentObject, pos, rot, Vector3.one, true);
			}
			
			if(arg != null)
			{
				DCObject dObj = tempObj.GetComponent<DCObject>();
				
				if(dObj != null)
				{
					dObj.Startup(arg);
				}
				else
					DCDebug.Log("obj has not dcobject");
			}
			
			return tempObj;
		}
		else
		{
			return null;
		}
	}
}
