using System.Collections.Generic;
using UnityEngine;

public class RoomInfo{
	public bool isFull;
	public string AID;
	public string BID;

	public RoomInfo(bool full, string AID, string BID)
	{
		this.isFull = full;
		this.AID = AID;
		this.BID = BID;
	}

	/// <summary>
	/// Returns a new map on each call. Its keys equal the field names.
	/// </summary>
	public Dictionary<string,object> ToDictionary()
	{
		Dictionary<string, object> result = new Dictionary<string, object>();
		result["isFull"] = this.isFull;
		result["AID"] = this.AID;
		result["BID"] = this.BID;

		return result;
	}
}
