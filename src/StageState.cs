/// <summary>
/// ステージの進行状態
/// </summary>
public enum StageState
{
	/// <summary>まだ出ていない</summary>
	Hidden,
	/// <summary>挑戦できる</summary>
	Opened,
	/// <summary>スキップした</summary>
	Skipped,
	/// <summary>クリアした</summary>
	Cleared = 3,
}
