/*
 * Registers each background definition object in a static dictionary under its GameObject name,
 * but only when it wakes after startup. The object then deactivates itself, so it serves only as
 * data. MakeList builds a name-sorted list from the dictionary and must run after the
 * registrations.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class BgStatic : MonoBehaviour
{
    public static List<BgStatic> list;
    public static Dictionary<string, BgStatic> dict;

    public GameObject bgPrefab;
    public LightmapData lightMapData;
    public Texture2D lightmapTex;
    public Sprite bgShowcaseSprite;

    void Awake()
    {
        if(StartFlag.isStart == true) {
            if(dict == null) {
                dict = new Dictionary<string, BgStatic>();
            }
            // When two objects share a name, the first one registered is kept.
            if(dict.ContainsKey(gameObject.name) == false) {
                dict.Add(gameObject.name, this);
            }
        }
    }

    void OnEnable()
    {
        // Awake has already run by this point, so the object stays registered after it disables
        // itself.
        gameObject.SetActive(false);
    }

    public static void MakeList()
    {
        if(dict != null) {
            BgStatic.list = dict.OrderBy((kp) => kp.Key).Select((kp) => kp.Value).ToList();
        }
    }
}
