/*
 * Extension methods that wrap MiniJSON: they encode hashtables or string dictionaries, and decode
 * strings, where the as-cast yields null for any other decoded type.
 */
using System.Collections;
using System.Collections.Generic;

public static class MiniJsonExtensions {
	public static string toJson(this Hashtable obj) {
		return MiniJSON.jsonEncode(obj);
	}

	public static string toJson(this Dictionary<string, string> obj) {
		return MiniJSON.jsonEncode(obj);
	}

	public static ArrayList arrayListFromJson(this string json) {
		return MiniJSON.jsonDecode(json) as ArrayList;
	}

	public static Hashtable hashtableFromJson(this string json) {
		return MiniJSON.jsonDecode(json) as Hashtable;
	}
}
