using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 全ステージのデータ
/// </summary>
public class GameData
{
	public List<StageData> stages;

	public int StageCount
	{
		get { return stages.Count; }
	}

	/// <summary>
	/// The number of stages opened so far.
	/// </summary>
	public int ViewedStageCount
	{
		get { return stages.Count(stage => stage.StageState != StageState.Hidden); }
	}

	public void FindStageData(int index, Action<StageData> action)
	{
		if (index >= 0 && index < stages.Count)
		{
			action(stages[index]);
		}
	}
}
