/*
 * Static pass-throughs to PlayerPrefs plus shared key names. Each getter falls back to
 * PlayerPrefs' own default when a key is missing, such as 0 for integers.
 */
using UnityEngine;

public class PlayerPrefsHelper 
{
	/// <summary>
	/// Key names under which the selected character and language are stored.
	/// </summary>
	public const string FA_SELECTEDCHARACTER = "FA_SELECTEDCHARACTER";
	public const string FA_SELECTEDLANGUAGE = "FA_SELECTEDLANGUAGE";

	public static int GetIntegerVal(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void SetIntegerVal(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static float GetFloatVal(string key)
	{
		return PlayerPrefs.GetFloat(key);
	}

	public static void SetFloatVal(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
	}

	public static string GetStringVal(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static void SetStringVal(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
