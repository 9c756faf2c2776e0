using Newtonsoft.Json;

/// <summary>
/// ステージ一つ分のデータ
/// </summary>
public class StageData
{
	/// <summary>ステージ番号(0から)</summary>
	public int Index { get; set; }
	/// <summary>大根の高さ</summary>
	public int Height { get; set; }
	/// <summary>ブロック数</summary>
	public int StageBlockCount { get; set; }
	/// <summary>スキップできるか</summary>
	public bool IsSkippable { get; set; }
	/// <summary>進行状態</summary>
	public StageState StageState { get; set; }
	/// <summary>大根の画像</summary>
	[JsonIgnore]
	public RadishSpriteData radishSpriteData;

	public bool IsCleared
	{
		get { return StageState >= StageState.Cleared; }
	}

	/// <summary>
	/// The stage number written vertically, one digit a line.
	/// </summary>
	public string StageNumberingV
	{
		get { return string.Join("\n", (Index + 1).ToString().ToCharArray()); }
	}
}
