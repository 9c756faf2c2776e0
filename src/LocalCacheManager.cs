/*
 * Keeps each key's value as JSON in its own file, key.json, under the persistent data path. Load
 * returns the default when the file is missing, so saving and loading must use the same type for a
 * key.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 増えていくデータの保存(キーごとに一つのJSONファイル)
/// </summary>
public static class LocalCacheManager
{
	static string PathOf(string key)
	{
		return Path.Combine(Application.persistentDataPath, key + ".json");
	}

	public static void Save<T>(string key, T value)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(PathOf(key), JsonConvert.SerializeObject(value));
	}

	public static T Load<T>(string key, T defaultValue = default(T))
	{
		return Exists(key) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(PathOf(key))) : defaultValue;
	}

	public static bool Exists(string key)
	{
		return File.Exists(PathOf(key));
	}

	public static void Remove(string key)
	{
		File.Delete(PathOf(key));
	}
}
