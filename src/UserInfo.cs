/*
 * Holds a user's name, avatar URL, equipped-item list and flag code as strings. ToDictionary
 * copies them into a string-keyed map whose keys match the field names.
 */
using System.Collections.Generic;

public class UserInfo {
	public string userName;
	public string avatarURL;
	public string equippedItemList;
	public string flagCode;

	public UserInfo(string name, string url, string equip, string flagCode) {
		this.userName = name;
		this.avatarURL = url;
		this.equippedItemList = equip;
		this.flagCode = flagCode;
	}

	public Dictionary<string, object> ToDictionary() {
		return new Dictionary<string, object>() {
			{ "userName", userName },
			{ "avatarURL", avatarURL },
			{ "equippedItemList", equippedItemList },
			{ "flagCode", flagCode }
		};
	}
}
