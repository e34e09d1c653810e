/*
 * Static helpers: an in-place list shuffle, loading a text asset from Resources with any .xml
 * suffix removed, and the persistent data path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Utils
{
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            // k is drawn from 0 to n, since the int Range excludes its upper bound. Each slot n
            // swaps with a random slot at or before it, as in a Fisher–Yates shuffle.
            int k = UnityEngine.Random.Range(0, n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static string LoadConfig(string assetFile)
    {
        if (assetFile.EndsWith(".xml"))
        {
            assetFile = assetFile.Replace(".xml", string.Empty);
        }
        TextAsset xml = (TextAsset)Resources.Load(assetFile, typeof(TextAsset));
        if (xml == null)
        {
            // Returns null when no TextAsset exists at that Resources path.
            return null;
        }
        else
        {
            return xml.text;
        }
    }
    /// <summary>
    /// 路径
    /// </summary>
    /// <returns></returns>
    public static string getDataPath()
    {
        return Application.persistentDataPath;
    }
}
