using System.Linq;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-item design data; each item is a scene object whose name is its key in dict and in the
/// user's purchased and equipped lists. The paths are Resources paths.
/// </summary>
public class ItemStatic : MonoBehaviour
{
    public static Dictionary<string, ItemStatic> dict;
    public static List<ItemStatic> list;

    public DCItemType itemType;
    /// <summary>
    /// Localization key of the name shown in the shop.
    /// </summary>
    public string itemName;
    public ItemOption itemOption;
    public DCCost cost;
    public bool isAdFreeAvailable;
    /// <summary>
    /// Licence the user must hold to buy the item; 0 needs none.
    /// </summary>
    public int limitLicense;
    public string showcasePrefabPath;
    public string playablePrefabPath;
    public string playablePrefab2Path;
    public string playableMatPath;

    void Awake()
    {
        if(StartFlag.isStart == true) {
            if(dict == null) {
                dict = new Dictionary<string, ItemStatic>();
            }
            // A repeated name keeps the first one registered.
            if(dict.ContainsKey(gameObject.name) == false) {
                dict.Add(gameObject.name, this);
            }
        }
    }

    void OnEnable()
    {
        // Data-only objects deactivate right after enabling.
        gameObject.SetActive(false);
    }

    public static void MakeList()
    {
        if(dict != null) {
            // Sorted by name, so names must sort in shop order, e.g. "aGun02" before "aGun10".
            ItemStatic.list = dict.OrderBy((kp) => kp.Key).Select((kp) => kp.Value).ToList();
        }
    }

    /// <summary>
    /// A new list of the items of one type, in the order of list; MakeList must have run.
    /// </summary>
    public static List<ItemStatic> GetList(DCItemType itemType)
    {
        return list.Where((item) => item.itemType == itemType).ToList();
    }
}
