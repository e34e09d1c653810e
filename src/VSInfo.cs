/*
 * Pairs a current string with an integer ready flag, and ToDictionary exposes both under keys
 * named after the fields.
 */
using System.Collections.Generic;

public class VSInfo {
	public string current;
	public int isReady;

	public VSInfo(string current, int ready) {
		this.current = current;
		this.isReady = ready;
	}

	public Dictionary<string, object> ToDictionary() {
		return new Dictionary<string, object>() {
			{ "current", current },
			{ "isReady", isReady }
		};
	}
}
