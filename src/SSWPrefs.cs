using UnityEngine;

/// <summary>
/// The game's prefs, over PlayerPrefs. Init records the game's id; a value reads the same before
/// and after it, since PayManager and the title screen read prefs before GameManager calls it.
/// </summary>
public class SSWPrefs {
	public static void Init(string id)
	{
		PlayerPrefs.SetString ("SSWPrefs.id", id);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt (key, 0);
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt (key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString (key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString (key, value);
	}
}
