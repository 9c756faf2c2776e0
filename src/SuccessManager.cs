using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ステージクリア画面のマネージャー
/// </summary>
public class SuccessManager : SingletonMonoBehaviour<SuccessManager>
{
	/// <summary>
	/// Clears the chosen stage. A first clear opens the next stage; a repeat (or a clear after a skip,
	/// when the next stage is already open) is saved as an override, so the stage select only plays
	/// the clear effect.
	/// </summary>
	private void Awake()
	{
		var gameData = GameDataManager.GameData;
		var stageData = gameData.stages[GameDataManager.SelectedStageIndex()];
		if (stageData.StageState == StageState.Opened)
		{
			gameData.FindStageData(stageData.Index + 1, next => next.StageState = StageState.Opened);
		}
		else
		{
			LocalCacheManager.Save(Const.StageClearOverrideFlagTag, true);
		}
		stageData.StageState = StageState.Cleared;
		GameDataManager.Save(gameData);
		LocalCacheManager.Save(Const.StageClearIndexTag, stageData.Index);
	}

	public void ChangeSceneStageSelect()
	{
		SceneManager.LoadScene("StageSelect");
	}
}
