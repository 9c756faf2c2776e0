/*
 * Saves ints and strings under keys in PlayerPrefs and reads ints back, with a default for keys
 * never saved.
 */
using UnityEngine;

/// <summary>
/// 設定など増えないデータの保存(PlayerPrefs)
/// </summary>
public static class DataManager
{
	public static void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void Save(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static int Load(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}
}
