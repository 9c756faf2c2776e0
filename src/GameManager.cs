using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ステージシーンのマネージャー
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager>
{
	/// <summary>女子高生</summary>
	public Girl girl;
	/// <summary>このプレイでコンティニューしたか</summary>
	bool continued;

	/// <summary>
	/// The stage chosen on the stage select.
	/// </summary>
	public StageData StageData
	{
		get { return GameDataManager.GameData.stages[GameDataManager.SelectedStageIndex()]; }
	}

	/// <summary>
	/// One continue a play.
	/// </summary>
	public bool IsContinuePossible()
	{
		return !continued;
	}

	/// <summary>
	/// Closes the game-over screen and the girl plays on.
	/// </summary>
	public void ExecutionContinueFromFailed()
	{
		continued = true;
		SceneManager.UnloadScene("Failed");
	}

	/// <summary>
	/// Marks the stage skipped, opens the next one and goes back to the stage select, which reveals it.
	/// </summary>
	public void StageSkip()
	{
		var gameData = GameDataManager.GameData;
		var stageData = gameData.stages[GameDataManager.SelectedStageIndex()];
		if (stageData.StageState < StageState.Skipped)
		{
			stageData.StageState = StageState.Skipped;
		}
		gameData.FindStageData(stageData.Index + 1, next =>
		{
			if (next.StageState == StageState.Hidden)
			{
				next.StageState = StageState.Opened;
			}
		});
		GameDataManager.Save(gameData);
		LocalCacheManager.Save(Const.StageSkipIndexTag, stageData.Index);
		SceneManager.LoadScene("StageSelect");
	}
}
