using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ表と保存した進行状態からゲームデータを作る
/// ステージ表はResources/Data/StageTableにあり、一行に「高さ(タブ)ブロック数(タブ)スキップ可(1か0)」
/// </summary>
public static class GameDataManager
{
	static string[][] stageTable;
	static RadishSpriteData radishSpriteData;

	/// <summary>
	/// The stage table with the saved progress. Stage 1 is open on a new install.
	/// </summary>
	public static GameData GameData
	{
		get
		{
			if (stageTable == null)
			{
				stageTable = Resources.Load<TextAsset>("Data/StageTable").text.Split('\n')
					.Where(line => line.Trim().Length > 0).Select(line => line.Trim().Split('\t')).ToArray();
				radishSpriteData = new RadishSpriteData {
					stageRadishRoot = Resources.Load<Sprite>("Sprites/Radish/Root"),
					stageRadishBody = Resources.Load<Sprite>("Sprites/Radish/Body"),
					stageRadishHead = Resources.Load<Sprite>("Sprites/Radish/Head"),
					stageRadishLeaf = Resources.Load<Sprite>("Sprites/Radish/Leaf"),
				};
			}
			var states = LocalCacheManager.Load(Const.RadishGameDataTag, new[] { StageState.Opened });
			var stages = new List<StageData>();
			for (int i = 0; i < stageTable.Length; i++)
			{
				stages.Add(new StageData {
					Index = i,
					Height = int.Parse(stageTable[i][0]),
					StageBlockCount = int.Parse(stageTable[i][1]),
					IsSkippable = stageTable[i][2] == "1",
					StageState = i < states.Length ? states[i] : StageState.Hidden,
					radishSpriteData = radishSpriteData,
				});
			}
			return new GameData { stages = stages };
		}
	}

	/// <summary>
	/// The last stage opened.
	/// </summary>
	public static StageData FirstViewStageData()
	{
		var gameData = GameData;
		return gameData.stages[gameData.ViewedStageCount - 1];
	}

	/// <summary>
	/// The index of the stage chosen on the stage select, else of the last stage opened.
	/// </summary>
	public static int SelectedStageIndex()
	{
		return LocalCacheManager.Load(Const.SelectStageTag, FirstViewStageData()).Index;
	}

	public static void Save(GameData gameData)
	{
		LocalCacheManager.Save(Const.RadishGameDataTag, gameData.stages.Select(stage => stage.StageState).ToArray());
	}
}
