/*
 * Two extension helpers: get or attach a component on a GameObject, and take the text after the
 * last separator.
 */
using UnityEngine;

public static class MethodExtension {

	//component
	public static T GetOrAddComponent<T>(this GameObject go) where T : Component
	{
		T t = go.GetComponent<T>();
		if(null == t)
			t = go.AddComponent<T>();
		return t;
	}
	/// <summary>
	/// 获取切割后的字符串,根据切割符
	/// </summary>
	/// <returns>The sub string.</returns>
	public static string GetSubString(this string str, string value)
	{
		string result = string.Empty;
		int i = str.LastIndexOf (value);
		if (i < 0) {
			result = str;
		} else {
			// Skips exactly one character after the match, so "a::b" with "::" gives ":b".
			result = str.Substring (i + 1);
		}
		return result;
	}

}
