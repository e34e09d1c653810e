/*
 * Keeps a scene-wide registry of GameObjects grouped by name, plus PlayMaker FSMs keyed by their
 * object's name, and drives stocked objects in bulk by name. Awake fills the stock in order:
 * preparedObjects, then the direct children of each grabAnchor, then preparedFSM. Later callers
 * add and remove entries through InsertObject and RemoveObject. Startup, Quit and Kill hand off to
 * a DCObject component when the object has one, and otherwise toggle or destroy the object
 * directly. The startup, quit, kill and disable paths all skip objects tagged "GOPExcept".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectProvider : MonoBehaviour
{
	public Transform[] grabAnchor;

	public PlayMakerFSM[] preparedFSM;

	/// <summary>
	/// Objects grouped by GameObject name; one name may hold several distinct objects, kept in
	/// insertion order.
	/// </summary>
	private Dictionary<string, List<GameObject>> objectStock;

	/// <summary>
	/// Per-name index of the next object GetObject will hand out.
	/// </summary>
	private Dictionary<string, int> objectStockReadPoint;

	private Dictionary<string, PlayMakerFSM> fsmStock;

	/// <summary>
	/// Set by the first provider's Awake; Instance stays null until then.
	/// </summary>
	private static GameObjectProvider instance;

	public GameObject[] preparedObjects;

	public static GameObjectProvider Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		// The first provider to wake becomes Instance; a later one logs a warning and destroys
		// this component.
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Debug.LogWarning("A singleton already exists! Destroying new one.");
			UnityEngine.Object.Destroy(this);
		}
		// Prepared objects are stocked before anchor children, so under a shared name they come
		// first in GetObject's rotation.
		PreparedObjToStock();
		GrabObjectFromAnchor();
		PreparedFsmToStock();
	}

	/// <summary>
	/// Deactivates its own GameObject whenever it becomes enabled; Awake runs before OnEnable, so
	/// the stock is already filled by then.
	/// </summary>
	private void OnEnable()
	{
		base.gameObject.SetActive(false);
	}

	private void GrabObjectFromAnchor()
	{
		// Only direct children of each anchor are stocked, not deeper descendants.
		foreach (Transform anchor in grabAnchor)
		{
			foreach (Transform child in anchor)
			{
				InsertObject(child.gameObject);
			}
		}
	}

	private void PreparedObjToStock()
	{
		InsertObjectList(preparedObjects);
	}

	public void InsertObjectList(GameObject[] objs)
	{
		if (objs != null)
		{
			foreach (GameObject obj in objs)
			{
				InsertObject(obj);
			}
		}
	}

	/// <summary>
	/// Hands out objects of one name in rotation. With three stocked and the read point at 3, it
	/// wraps to 0, returns item 0 and moves the point to 1. Unknown or empty names give null.
	/// </summary>
	public GameObject GetObject(string oType)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (objectStock.ContainsKey(oType) && objectStock[oType] != null && objectStock[oType].Count > 0 && objectStockReadPoint.ContainsKey(oType))
		{
			// The wrap check runs before the read, so a read point left past the end by
			// RemoveObject still lands on a valid index.
			if (objectStockReadPoint[oType] >= objectStock[oType].Count)
			{
				objectStockReadPoint[oType] = 0;
			}
			GameObject result = objectStock[oType][objectStockReadPoint[oType]];
			objectStockReadPoint[oType]++;
			return result;
		}
		return null;
	}

	/// <summary>
	/// Returns the first stocked object of that name whose own active flag is off, without moving
	/// the read point; gives null when every object is active or missing.
	/// </summary>
	public GameObject GetObjectNotActive(string oType)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (objectStock.ContainsKey(oType) && objectStock[oType] != null && objectStock[oType].Count > 0 && objectStockReadPoint.ContainsKey(oType))
		{
			for (int i = 0; i < objectStock[oType].Count; i++)
			{
				if (objectStock[oType][i] != null && !objectStock[oType][i].gameObject.activeSelf)
				{
					return objectStock[oType][i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the stored list itself, so changes a caller makes to it change the stock; unknown
	/// names give null.
	/// </summary>
	public List<GameObject> GetObjectList(string oType)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStock.ContainsKey(oType))
		{
			return objectStock[oType];
		}
		return null;
	}

	/// <summary>
	/// Objects are filed under their name at insertion time, so renaming one afterwards leaves it
	/// under the old name. Null or unnamed objects are ignored, and inserting the same object twice
	/// keeps a single entry.
	/// </summary>
	public void InsertObject(GameObject dcobj)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (!(dcobj == null) && !string.IsNullOrEmpty(dcobj.name))
		{
			if (!objectStock.ContainsKey(dcobj.name))
			{
				objectStock[dcobj.name] = new List<GameObject>();
			}
			if (!objectStockReadPoint.ContainsKey(dcobj.name))
			{
				objectStockReadPoint[dcobj.name] = 0;
			}
			List<GameObject> list = objectStock[dcobj.name];
			foreach (GameObject item in list)
			{
				if (item == dcobj)
				{
					return;
				}
			}
			list.Add(dcobj);
		}
	}

	private void PreparedFsmToStock()
	{
		foreach (PlayMakerFSM fsm in preparedFSM)
		{
			InsertFSM(fsm);
		}
	}

	private void InsertFSM(PlayMakerFSM fsm)
	{
		if (fsmStock == null)
		{
			fsmStock = new Dictionary<string, PlayMakerFSM>();
		}
		// A later FSM whose object has the same name replaces the earlier one.
		fsmStock[fsm.gameObject.name] = fsm;
	}

	public PlayMakerFSM GetFSM(string fsmName)
	{
		if (fsmStock != null && fsmStock.ContainsKey(fsmName))
		{
			return fsmStock[fsmName];
		}
		return null;
	}

	/// <summary>
	/// Removes only the first matching reference and leaves the read point as it is; GetObject
	/// wraps the point when needed.
	/// </summary>
	public void RemoveObject(GameObject dcobj)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (objectStock.ContainsKey(dcobj.name))
		{
			List<GameObject> list = objectStock[dcobj.name];
			foreach (GameObject item in list)
			{
				if (item == dcobj)
				{
					list.Remove(item);
					// The loop must stop right after Remove, because continuing a foreach over a
					// list that has just changed throws InvalidOperationException.
					break;
				}
			}
		}
	}

	/// <summary>
	/// A DCObject gets Startup, with arg only when arg isn't null; any other object is simply
	/// activated.
	/// </summary>
	public void StartupObject(GameObject obj, object arg = null)
	{
		if (!(obj == null) && !(obj.tag == "GOPExcept"))
		{
			DCObject component = obj.GetComponent<DCObject>();
			if (component != null)
			{
				if (arg == null)
				{
					component.Startup();
				}
				else
				{
					component.Startup(arg);
				}
			}
			else
			{
				obj.SetActive(true);
			}
		}
	}

	public void StartupObject(string oType, object arg = null)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (objectStock.ContainsKey(oType) && objectStock[oType] != null)
		{
			foreach (GameObject item in objectStock[oType])
			{
				StartupObject(item, arg);
			}
		}
	}

	/// <summary>
	/// Starts each stocked object and then its direct children, one level down only; none of these
	/// calls passes arg on.
	/// </summary>
	public void StartupChildObject(string oType, object arg = null)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (!objectStock.ContainsKey(oType) || objectStock[oType] == null)
		{
			return;
		}
		foreach (GameObject item in objectStock[oType])
		{
			StartupObject(item);
			if (item == null)
			{
				continue;
			}
			foreach (Transform child in item.transform)
			{
				StartupObject(child.gameObject);
			}
		}
	}

	/// <summary>
	/// DCObject components handle Quit themselves; plain objects are just deactivated.
	/// </summary>
	public void QuitObject(GameObject obj)
	{
		if (!(obj == null) && !(obj.tag == "GOPExcept"))
		{
			if (obj.GetComponent<DCObject>() == null)
			{
				obj.SetActive(false);
			}
			else
			{
				obj.GetComponent<DCObject>().Quit();
			}
		}
	}

	public void QuitObject(string oType)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (objectStock.ContainsKey(oType) && objectStock[oType] != null)
		{
			foreach (GameObject item in objectStock[oType])
			{
				QuitObject(item);
			}
		}
	}

	public void QuitChildObject(string oType)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (!objectStock.ContainsKey(oType) || objectStock[oType] == null)
		{
			return;
		}
		foreach (GameObject item in objectStock[oType])
		{
			QuitObject(item);
			if (item == null)
			{
				continue;
			}
			foreach (Transform child in item.transform)
			{
				QuitObject(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Deactivates objects directly and bypasses DCObject.Quit even when that component is present.
	/// </summary>
	public void DisableObject(string oType)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (objectStock.ContainsKey(oType) && objectStock[oType] != null)
		{
			foreach (GameObject item in objectStock[oType])
			{
				if (!(item == null) && !(item.tag == "GOPExcept"))
				{
					item.SetActive(false);
				}
			}
		}
	}

	public void DisableAllActivedObject()
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		// Looping over a copied key array means keys added to the stock while objects are being
		// deactivated can't break the outer loop.
		string[] keys = new string[objectStock.Keys.Count];
		objectStock.Keys.CopyTo(keys, 0);
		foreach (string key in keys)
		{
			foreach (GameObject item in objectStock[key])
			{
				if (item != null && item.activeSelf && !(item.tag == "GOPExcept"))
				{
					item.SetActive(false);
				}
			}
		}
	}

	public void DisableAllActivedObject(string[] exceptObjct)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		string[] keys = new string[objectStock.Keys.Count];
		objectStock.Keys.CopyTo(keys, 0);
		foreach (string key in keys)
		{
			// Names for which DCUtility.getIndexOfArray returns a non-negative index are left
			// untouched.
			if (DCUtility.getIndexOfArray(exceptObjct, key) >= 0)
			{
				continue;
			}
			foreach (GameObject item in objectStock[key])
			{
				if (item != null && item.activeSelf && !(item.tag == "GOPExcept"))
				{
					item.SetActive(false);
				}
			}
		}
	}

	public void KillObject(GameObject obj)
	{
		if (!(obj == null) && !(obj.tag == "GOPExcept"))
		{
			if (obj.GetComponent<DCObject>() == null)
			{
				// While time is paused (timeScale 0) the object is destroyed with no delay;
				// otherwise destruction waits 0.001 seconds.
				if (Time.timeScale > 0f)
				{
					UnityEngine.Object.Destroy(obj, 0.001f);
				}
				else
				{
					UnityEngine.Object.Destroy(obj);
				}
			}
			else
			{
				obj.GetComponent<DCObject>().Kill();
			}
		}
	}

	public void KillObject(string oType)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		if (objectStockReadPoint == null)
		{
			objectStockReadPoint = new Dictionary<string, int>();
		}
		if (objectStock.ContainsKey(oType) && objectStock[oType] != null)
		{
			foreach (GameObject item in objectStock[oType])
			{
				KillObject(item);
			}
		}
	}

	public GameObject InstanceResource(string oType, object arg = null, GameObject parentObj = null)
	{
		// Resources.Load looks up the prefab by path under a Resources folder; a missing or
		// non-GameObject asset yields null, which is passed to PrefabProvider as is.
		GameObject original = UnityEngine.Resources.Load(oType, typeof(GameObject)) as GameObject;
		return PrefabProvider.Instance.InstancePrefab(original, arg, parentObj);
	}

	public GameObject InstanceResource(string oType, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObj = null)
	{
		GameObject original = UnityEngine.Resources.Load(oType, typeof(GameObject)) as GameObject;
		return PrefabProvider.Instance.InstancePrefab(original, pos, rot, arg, parentObj);
	}

	/// <summary>
	/// Same as the first overload, except the parent is given as a string and passed through to
	/// PrefabProvider.
	/// </summary>
	public GameObject InstanceResource(string oType, object arg = null, string parentObject = null)
	{
		GameObject original = UnityEngine.Resources.Load(oType, typeof(GameObject)) as GameObject;
		return PrefabProvider.Instance.InstancePrefab(original, arg, parentObject);
	}

	public GameObject InstanceResource(string oType, Vector3 pos, Quaternion rot, object arg = null, string parentObject = null)
	{
		GameObject original = UnityEngine.Resources.Load(oType, typeof(GameObject)) as GameObject;
		return PrefabProvider.Instance.InstancePrefab(original, pos, rot, arg, parentObject);
	}

	/// <summary>
	/// Only objects whose own active flag is on are quit, and QuitObject still skips "GOPExcept"
	/// objects.
	/// </summary>
	public void QuitAllActivedObject()
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		string[] keys = new string[objectStock.Keys.Count];
		objectStock.Keys.CopyTo(keys, 0);
		foreach (string key in keys)
		{
			foreach (GameObject item in objectStock[key])
			{
				if (item != null && item.activeSelf)
				{
					QuitObject(item);
				}
			}
		}
	}

	public void QuitAllActivedObject(string[] exceptObjct)
	{
		if (objectStock == null)
		{
			objectStock = new Dictionary<string, List<GameObject>>();
		}
		string[] keys = new string[objectStock.Keys.Count];
		objectStock.Keys.CopyTo(keys, 0);
		foreach (string key in keys)
		{
			if (DCUtility.getIndexOfArray(exceptObjct, key) >= 0)
			{
				continue;
			}
			foreach (GameObject item in objectStock[key])
			{
				if (item != null && item.activeSelf)
				{
					QuitObject(item);
				}
			}
		}
	}
}
