/// <summary>
/// 解析イベントの送信
/// </summary>
public static class AnalyticsManager
{
	public static void DeveloperStore(StageData stageData)
	{
		// Event ids count stages from 1: Index 0 sends developer_store_stage1.
		Umeng.Analytics.Event("developer_store_stage" + (stageData.Index + 1));
	}

	public static void Review(StageData stageData, bool enabled)
	{
		// Index 4 with enabled false sends review_no_stage5.
		Umeng.Analytics.Event((enabled ? "review_yes_stage" : "review_no_stage") + (stageData.Index + 1));
	}
}
