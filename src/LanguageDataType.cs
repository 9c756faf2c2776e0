/// <summary>
/// UIの言語(Const.LanguageSheetNameListと同じ順番)
/// </summary>
public enum LanguageDataType
{
	Japan,
	English,
	ChineseSimplified,
	ChineseTraditional,
	/// <summary>
	/// The number of languages, not a language itself.
	/// </summary>
	Count,
}
