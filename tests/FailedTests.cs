/*
 * Opens the Failed screen over a Stage scene and checks its gauge, continue, skip, retry and exit
 * buttons through host commands. Results are read from saved stage states, animator states and
 * printed lines. OpenFailed saves stages[stage - 1] as the selected stage before loading, so its
 * stage argument counts from 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FailedTests : GameTest
{
	static FailedManager Failed => Object.FindObjectOfType<FailedManager>();

	void OpenFailed(int stage = 1)
	{
		LocalCacheManager.Save(Const.SelectStageTag, GameDataManager.GameData.stages[stage - 1]);
		Run("load Stage", "add Failed");
	}

	[Fact]
	public void SkipSpriteShowsOnlyWithAReadyRewardOnASkippableStage()
	{
		OpenFailed();
		Assert.True(Failed.SkipSprite.activeSelf);
		Progress(10);
		OpenFailed(10);
		// After Progress(10), stage 10 offers no skip sprite. With NoFill no reward video is
		// ready, which hides the sprite on stage 1 as well.
		Assert.False(Failed.SkipSprite.activeSelf);
		GarvoTroCurrentcyAdSingle.NoFill = true;
		Restart();
		OpenFailed();
		Assert.False(Failed.SkipSprite.activeSelf);
	}

	[Fact]
	public void GaugeEmptiesThenTheGirlReallyDies()
	{
		OpenFailed();
		var gauge = Failed.gauge;
		Run("wait 1");
		// The gauge runs to -500 over three seconds, so after one second it is near -500/3 (about
		// -166.7). The lower bound allows two extra frames of 1/60 s.
		Assert.InRange(gauge.offsetMax.x, -500f * 62 / 60 / 3f, -500f * 60 / 60 / 3f);
		Assert.False(GameManager.Instance.girl.IsDead);
		Run("wait 2");
		Assert.Equal(-500f, gauge.offsetMax.x);
		Assert.False(Failed.continueObj.gameObject.activeSelf);
		Assert.True(GameManager.Instance.girl.IsDead);
		Assert.Equal("Dead", GameManager.Instance.girl.GetComponent<Animator>().state);
	}

	[Fact]
	public void ContinueByVideoClosesTheScreenAndOffersNoSecondContinue()
	{
		OpenFailed();
		Run("click ContinueButton");
		Assert.Equal(0f, Time.timeScale);
		Run("wait 0.1");
		// A null name from GetSceneByName is taken here as the Failed scene having been unloaded.
		Assert.Null(SceneManager.GetSceneByName("Failed").name);
		Assert.Null(GameObject.Find("Failed"));
		Run("wait 3");
		Assert.False(GameManager.Instance.girl.IsDead);
		Run("add Failed");
		// Once a continue has been used, a Failed screen added later hides its continue option.
		Assert.False(Failed.continueObj.gameObject.activeSelf);
	}

	[Fact]
	public void SkipByVideoSkipsTheStageAndTheStageSelectRevealsTheNext()
	{
		OpenFailed();
		Run("tap SkipSprite");
		Assert.False(Failed.SkipSprite.activeSelf);
		Assert.Equal("FailAnim_skipWindowStart", Failed.skiWin.state);
		Run("click Skip", "wait 0.2");
		Assert.Equal(StageState.Skipped, GameDataManager.GameData.stages[0].StageState);
		Assert.Equal(2, GameDataManager.GameData.ViewedStageCount);
		Run("wait 0.1");
		// Stage2 is still locked when the stage select first appears. Only after its Appear
		// animation, three seconds later, does it become interactable.
		Assert.False(GameObject.Find("Stage2").GetComponent<StageNode>().button.interactable);
		Run("wait 3");
		Assert.Equal("Appear", GameObject.Find("Stage2").GetComponent<Animator>().state);
		Assert.True(GameObject.Find("Stage2").GetComponent<StageNode>().button.interactable);
	}

	[Fact]
	public void SkippingAClearedStageKeepsItClearedAndAClearAfterASkipOnlyPlaysTheClear()
	{
		Progress(1);
		OpenFailed();
		Run("tap SkipSprite", "click Skip", "wait 0.2");
		Assert.Equal(StageState.Cleared, GameDataManager.GameData.stages[0].StageState);
		OpenFailed(2);
		Run("tap SkipSprite", "click Skip", "wait 4");
		Run("click Stage2", "wait 1", "add Success", "click StageSelect");
		var mark = Mark;
		Run("wait 4");
		Assert.Equal(StageState.Cleared, GameDataManager.GameData.stages[1].StageState);
		Assert.Equal(3, GameDataManager.GameData.ViewedStageCount);
		Assert.Equal("Clear", GameObject.Find("Stage2").GetComponent<Animator>().state);
		// Clearing stage 2 after skipping it plays only its Clear animation. ViewedStageCount is
		// already 3 from the skip, so no appear sound plays.
		Assert.DoesNotContain("se_stageAppear", Since(mark));
	}

	[Fact]
	public void CloseSkipShowsTheSpriteAgainAfterAMoment()
	{
		OpenFailed();
		Run("tap SkipSprite", "click CloseSkip", "wait 0.2");
		Assert.False(Failed.SkipSprite.activeSelf);
		Run("wait 0.2");
		Assert.True(Failed.SkipSprite.activeSelf);
	}

	[Fact]
	public void AVideoClosedBeforeItFinishedSkipsNothing()
	{
		OpenFailed();
		Ads.setMovieRewardCallback(Failed.gameObject);
		// Calls the close listener directly, so the video closes without reporting a finish. The
		// stage stays Opened and the Failed screen stays up.
		GarvoTroAdverManager.onSetInterstitialListener_onAdClosed("");
		Run("wait 0.2");
		Assert.Equal(StageState.Opened, GameDataManager.GameData.stages[0].StageState);
		Assert.NotNull(GameObject.Find("Failed"));
	}

	[Fact]
	public void RetryCountsAnInterstitialAndReloadsTheStage()
	{
		var mark = Mark;
		for (int i = 0; i < 3; i++)
		{
			OpenFailed();
			Run("click Retry", "wait 1");
			Assert.NotNull(GameManager.Instance);
			Assert.Null(GameObject.Find("Failed"));
		}
		// Three retries each count toward an interstitial, and only one of the three is shown.
		Assert.Equal(1, Count(Since(mark), "[GarvoTro] interstitial shown"));
	}

	[Fact]
	public void BackToStageSelectAndTheDeveloperStore()
	{
		OpenFailed();
		Run("click Developer");
		Assert.Contains("[Umeng] developer_store_stage1", Output);
		Assert.Contains("[Application] OpenURL " + Const.DeveloperURL, Output);
		Run("click StageSelect", "wait 1");
		Assert.NotNull(StageSelectManager.Instance);
	}
}
