/*
 * Loads the UI words for one language. The saved choice, or else the device's language, picks a
 * sheet whose lines give an id and a word, and GetWordUI returns the word for an id. Awake loads
 * the sheet; UpdateLang must run again after the saved choice changes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIの言語の管理
/// 言語シートはResources/Language/にあり、一行に「id(タブ)文言」
/// </summary>
public class LanguageManager : SingletonMonoBehaviour<LanguageManager>
{
	static readonly string[] languageNames = { "日本語", "English", "简体中文", "繁體中文" };

	readonly Dictionary<int, string> words = new Dictionary<int, string>();

	private void Awake()
	{
		UpdateLang();
	}

	/// <summary>
	/// The language chosen in the options, else the device's.
	/// </summary>
	public LanguageDataType GetDeviceLanguageDataType()
	{
		// -1 means nothing was saved, since no language has a negative value.
		int saved = DataManager.Load(Const.LanguageDataTypeTag, -1);
		if (saved >= 0)
		{
			return (LanguageDataType) saved;
		}
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Japanese:
				return LanguageDataType.Japan;
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
				return LanguageDataType.ChineseSimplified;
			case SystemLanguage.ChineseTraditional:
				return LanguageDataType.ChineseTraditional;
			default:
				return LanguageDataType.English;
		}
	}

	/// <summary>
	/// Loads the sheet of the current language.
	/// </summary>
	public void UpdateLang()
	{
		words.Clear();
		var sheet = Resources.Load<TextAsset>("Language/" + Const.LanguageSheetNameList[(int) GetDeviceLanguageDataType()].name);
		foreach (var line in sheet.text.Split('\n'))
		{
			var columns = line.TrimEnd('\r').Split('\t');
			// Lines without exactly one tab, blank ones included, are skipped; a repeated id keeps
			// the later word.
			if (columns.Length == 2)
			{
				words[int.Parse(columns[0])] = columns[1];
			}
		}
	}

	public string GetWordUI(int id)
	{
		// An id not in the sheet throws KeyNotFoundException.
		return words[id];
	}

	public string ToLanguageName(LanguageDataType type)
	{
		return languageNames[(int) type];
	}
}
