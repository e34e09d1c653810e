/*
 * Serializable string-to-int pair with static linear lookups over a list of such pairs, each
 * stopping at the first entry whose key matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class DCStringOpsIntPair : DCPair<string,int>
{
	public DCStringOpsIntPair(string tVal, int uVal)
	{
		key = tVal;
		val = uVal;
	}
	
	
	/// <summary>
	/// Returns the index of the first matching key, or -1 for a null list or no match.
	/// </summary>
	public static int IndexOf( List<DCStringOpsIntPair> pairList, string item )
	{
		if( pairList == null )
		{
			return -1;
		}

		for( int i = 0; i < pairList.Count; i++ )
		{
			if( pairList[i].key == item )
			{
				return i;
			}
		}

		return -1;
	}


	/// <summary>
	/// Returns the first match's val, or -1 for a null list or missing key, so a stored -1 reads
	/// the same as absent.
	/// </summary>
	public static int GetValue( List<DCStringOpsIntPair> pairList, string item )
	{
		if( pairList == null )
		{
			return -1;
		}

		for( int i = 0; i < pairList.Count; i++ )
		{
			if( pairList[i].key == item )
			{
				return pairList[i].val;
			}
		}

		return -1;
	}
	
	/// <summary>
	/// Returns the first matching pair itself, or null when there is no list or no match.
	/// </summary>
	public static DCStringOpsIntPair GetPair( List<DCStringOpsIntPair> pairList, string item )
	{
		if( pairList == null )
		{
			return null;
		}

		for( int i = 0; i < pairList.Count; i++ )
		{
			if( pairList[i].key == item )
			{
				return pairList[i];
			}
		}

		return null;
	}
}
