/*
 * Wraps a Hashtable body and merges newer data into it in one of three ways: overwrite replaces it
 * with a deep copy, append adds only keys it lacks, and update adds missing keys then drops keys
 * the new data lacks. In append and update, keys already present keep their old values.
 */
using System.Collections;
using System.Collections.Generic;

public class DCFileBodyHashtable
{

    public Hashtable fileBody;

    public DCFileBodyHashtable(Hashtable body)
    {
        fileBody = body;
    }

    public void versionOverwrite(Hashtable newData)
    {
        // Clear empties the old table before the reference is replaced, so any other holder of
        // that table also sees it empty; fileBody must be non-null here.
        fileBody.Clear();
        fileBody = DCUtility.DeepCopy(newData);
    }

    public void versionAppend(Hashtable newData)
    {
        if (fileBody != null && newData != null)
        {
            // Keys are cast to string, so every key in newData must be a string.
            foreach (string key in newData.Keys)
            {
                if (!fileBody.ContainsKey(key))
                {
                    fileBody[key] = newData[key];
                }
            }
        }
    }

    public void versionUpdate(Hashtable newData)
    {
        List<string> removeKeyList = new List<string>();
        if (fileBody != null && newData != null)
        {
            foreach (string key in newData.Keys)
            {
                if (!fileBody.ContainsKey(key))
                {
                    fileBody[key] = newData[key];
                }
            }
            // Removals are gathered first and applied after the loop, since removing from a
            // Hashtable while enumerating its keys throws. Example: old {a, b} with new {b, c}
            // ends as {b, c}, with b keeping its old value.
            foreach (string key in fileBody.Keys)
            {
                if (!newData.ContainsKey(key))
                {
                    removeKeyList.Add(key);
                }

            }
            foreach (string key in removeKeyList)
            {
                fileBody.Remove(key);
            }
            removeKeyList.Clear();
        }
    }
}
