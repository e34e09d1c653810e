/*
 * Defines a boost, with per-level effect values and upgrade costs. Each object registers in a
 * static dictionary under its GameObject name when it wakes after startup, records that name as
 * itemId, and then deactivates itself. MakeList builds a name-sorted list from the dictionary once
 * registration is done.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class BoostStatic : MonoBehaviour 
{
    public static Dictionary<string, BoostStatic> dict;
    public static List<BoostStatic> list;

    [System.NonSerialized]
    public string itemId;
    public Sprite boostIcon;
    public string boostDescString;
    public bool isPercentage;
    public int[] boostValue;
    /// <summary>
    /// boostCost[i] is the price of going from level i to level i + 1, and its length is the
    /// maximum level.
    /// </summary>
    public DCCost[] boostCost;

    public void Awake()
    {
        if(StartFlag.isStart == true) {
            itemId = gameObject.name;
            if(dict == null) {
                dict = new Dictionary<string, BoostStatic>();
            }
            if(dict.ContainsKey(gameObject.name) == false) {
                dict.Add(gameObject.name, this);
            }
        }
    }
    void OnEnable()
    {
        gameObject.SetActive(false);
    }

    public static void MakeList()
    {
        if(dict != null) {
            BoostStatic.list = dict.OrderBy((kp) => kp.Key).Select((kp) => kp.Value).ToList();
        }
    }
}
