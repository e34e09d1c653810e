/*
 * Holds a serializable generic key/value pair with a linear key search, and a UI component that
 * shows a string/int pair in two Text fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class DCPair<T, U>
{
	public T key;
	public U val;
	
	public DCPair(){}
	
	public DCPair(T tVal, U uVal)
	{
		this.key = tVal;
		this.val = uVal;
	}
	
	public static int IndexOf(System.Collections.Generic.List<DCPair<T,U>> pairList, T item)
	{
		// Keys are compared with the default equality comparer, and the first match wins; an empty
		// list or no match gives -1.
		for(int i = 0,max = pairList.Count;i<max;i++){
			if(EqualityComparer<T>.Default.Equals(pairList[i].key, item))
				return i;
		}
		return -1;
	}
}

public class DCPairControl : MonoBehaviour
{
	public Text key;
	public Text val;
	
	public void init(DCStringIntPair pair)
	{
		this.key.text = pair.key;
		this.val.text = pair.val.ToString();
	}
}
