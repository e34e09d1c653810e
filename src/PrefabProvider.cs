using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Single instance holding prefabs by name, filled from preparedPrefab, and instancing them
/// under the object that carries a given tag, such as "UIAnchor".
/// </summary>
public class PrefabProvider : MonoBehaviour {
	public static PrefabProvider Instance;
	private Dictionary<string, GameObject> prefabStock;
	public GameObject[] preparedPrefab;

	void Awake()
	{
		// A later copy destroys itself, so the first instance and its stock remain.
		if(Instance != null)
		{
			Destroy(gameObject);
			return;
		}

		Instance = this;
		PreparedPrefabToStock();
	}

	void PreparedPrefabToStock()
	{
		prefabStock = new Dictionary<string, GameObject>();
		foreach(GameObject prefab in preparedPrefab)
		{
			// Keyed by name, so a later prefab with a duplicate name replaces the earlier one.
			prefabStock[prefab.name] = prefab;
		}
	}

	/// <summary>
	/// Null for an empty or unknown name.
	/// </summary>
	public GameObject GetPrefabObject(string prefabName)
	{
		if(string.IsNullOrEmpty(prefabName) || !prefabStock.ContainsKey(prefabName))
		{
			return null;
		}
		return prefabStock[prefabName];
	}

	/// <summary>
	/// The parent is the first object with the tag parentName; an empty tag leaves the instance
	/// without a parent. An unknown name instances nothing and returns null.
	/// </summary>
	public GameObject InstancePrefab(string prefabName, object arg = null, string parentName = null)
	{
		return InstancePrefab(GetPrefabObject(prefabName), arg, parentName);
	}

	public GameObject InstancePrefab(string prefabName, Vector3 pos, Quaternion rot, object arg = null, string parentName = null)
	{
		return InstancePrefab(GetPrefabObject(prefabName), pos, rot, arg, parentName);
	}

	public GameObject InstancePrefab(GameObject obj, object arg = null, string parentName = null)
	{
		return InstancePrefab(obj, arg, FindParent(parentName));
	}

	public GameObject InstancePrefab(GameObject obj, Vector3 pos, Quaternion rot, object arg = null, string parentName = null)
	{
		return InstancePrefab(obj, pos, rot, arg, FindParent(parentName));
	}

	/// <summary>
	/// A given arg goes to the instance's DCObject.Startup; see DCResourceProvider.InstancePrefab.
	/// </summary>
	public GameObject InstancePrefab(GameObject obj, object arg = null, GameObject parentObject = null)
	{
		return DCResourceProvider.InstancePrefab(obj, arg, parentObject);
	}

	/// <summary>
	/// With a parent, pos and rot are local to it.
	/// </summary>
	public GameObject InstancePrefab(GameObject obj, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObject = null)
	{
		return DCResourceProvider.InstancePrefab(obj, pos, rot, arg, parentObject);
	}

	GameObject FindParent(string parentName)
	{
		return string.IsNullOrEmpty(parentName) ? null : GameObject.FindGameObjectWithTag(parentName);
	}
}
