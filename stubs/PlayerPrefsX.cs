// Stand-in for PlayerPrefsX, the int-array prefs helper: an array is kept in PlayerPrefs as one
// comma-separated string.
using UnityEngine;

public static class PlayerPrefsX
{
	/// <summary>The saved array, or defaultSize copies of defaultValue where the key is absent.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		string saved = PlayerPrefs.GetString(key, null);
		return saved == null ? Enumerable.Repeat(defaultValue, defaultSize).ToArray() : saved.Split(',').Select(int.Parse).ToArray();
	}

	public static void SetIntArray(string key, int[] values) => PlayerPrefs.SetString(key, string.Join(",", values));
}
