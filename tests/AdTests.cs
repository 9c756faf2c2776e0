/*
 * Drives the ad manager through the GameTest host and checks its printed lines, its readiness
 * flags and Time.timeScale. Each test begins on fresh data started by the GameTest constructor.
 * Tests that need other start conditions change saved data, an environment variable or the NoFill
 * flag first, then call Restart so the next start sees them. Taking Mark before an action and
 * using Since(mark) after it limits an assertion to what that action printed, so lines from
 * startup cannot satisfy it.
 */
using System;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	AdReceiver Receiver() => new GameObject("Receiver").AddComponent<AdReceiver>();

	[Fact]
	public void StartSetsUpAnalyticsAndEveryAdAndASecondManagerRemovesItself()
	{
		Assert.Contains("[GameAnalytics] initialized", Output);
		Assert.Contains("[GarvoTro] reward video loaded", Output);
		Assert.Contains("[GarvoTro] interstitial loaded", Output);
		Assert.Contains("[Viidle] loaded YOUR_VIIDLE_INTERSTITIAL_UNIT_ID", Output);
		Assert.Contains("[AdMob] ca-app-pub-3940256099942544/1072772517 hidden", Output);
		Assert.True(Output.IndexOf("[GarvoTro] banner hidden") < Output.IndexOf("[GarvoTro] banner shown"));
		Assert.True(Ads.isReadyMovieAd());
		Assert.False(Ads.NoAds);

		var first = Ads;
		var second = new GameObject("Second").AddComponent<AdManager>();
		// Unity's Object converts to false once destroyed, so this shows the second AdManager
		// removed itself while Instance stays the first one.
		Assert.False(second);
		Assert.Same(first, AdManager.Instance);
	}

	[Fact]
	public void SavedNoAdsTurnsOffBannerInterstitialAndRectangle()
	{
		// Saved before Restart, which keeps data, so the new start reads NoAds from it.
		PlayerPrefs.SetInt(Const.NoAds, 1);
		Restart();
		var mark = Mark;
		Ads.showBanner();
		for (int i = 0; i < 3; i++)
		{
			Ads.showInterstitial();
		}
		Ads.showRectangle();
		Run("wait 0.1");
		Assert.True(Ads.NoAds);
		Assert.DoesNotContain("shown", Since(mark));
	}

	[Fact]
	public void BannerShowsOnStageSelectAndClosesOnLeavingIt()
	{
		var mark = Mark;
		Run("load Stage");
		Assert.Contains("[GarvoTro] banner hidden", Since(mark));
		Run("load StageSelect");
		Assert.Contains("[GarvoTro] banner shown", Since(mark));
	}

	[Theory]
	[InlineData("2", 2)]
	[InlineData("many", 3)]
	public void EveryNthInterstitialIsShownAndItsCloseRequestsTheNext(string interDead, int n)
	{
		// Set before Restart and cleared right after, so only this start sees it and later tests
		// do not. The "many" row expects a non-numeric value to give every third interstitial.
		Environment.SetEnvironmentVariable("GA_interDead", interDead);
		Restart();
		Environment.SetEnvironmentVariable("GA_interDead", null);
		Run("wait 0.2");
		var mark = Mark;
		for (int i = 1; i <= n; i++)
		{
			// Checked before each call, so calls 1 to n-1 must show nothing, and after the nth
			// exactly one interstitial has shown.
			Assert.DoesNotContain("[GarvoTro] interstitial shown", Since(mark));
			Ads.showInterstitial();
			Run("wait 0.1");
		}
		Assert.Equal(1, Count(Since(mark), "[GarvoTro] interstitial shown"));
		Assert.Contains("[GarvoTro] interstitial loaded", Since(mark));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RewardVideoPausesTimeAndSoundUntilItCloses()
	{
		var receiver = Receiver();
		Ads.setMovieRewardCallback(receiver.gameObject);
		Ads.playMovieAd();
		Assert.Equal(0f, Time.timeScale);
		Assert.False(SoundManager.Instance.bgmSource.isPlaying);
		Run("wait 0.1");
		// The receiver gets FinishedPlaying and then AdClose, in that order, and time and music
		// resume only then.
		Assert.Equal(new[] { AdManager.RAD_MovieStatus.FinishedPlaying, AdManager.RAD_MovieStatus.AdClose }, receiver.states);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(SoundManager.Instance.bgmSource.isPlaying);
	}

	[Fact]
	public void AFailedRewardLoadIsRetriedThreeTimesAndNoMore()
	{
		// Set before Restart because the first load starts during startup. Four failures are the
		// first attempt plus three retries.
		GarvoTroCurrentcyAdSingle.NoFill = true;
		Restart();
		Run("wait 0.5");
		Assert.Equal(4, Count(Output, "reward video failed to load"));
		Assert.False(Ads.isReadyMovieAd());
	}

	[Fact]
	public void InterstitialMovieReportsItsCloseToTheInterstitialCallbackObject()
	{
		var receiver = Receiver();
		Ads.setMovieInterstitialCallback(receiver.gameObject);
		Ads.playInterstitialMovieAd();
		Run("wait 0.1");
		Assert.Contains("[Viidle] shown", Output);
		Assert.Equal(new[] { AdManager.RAD_MovieStatus.AdClose }, receiver.states);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RectangleIsPlacedFromTheCachedHalfScreenAndHidden()
	{
		LocalCacheManager.Save(Const.DefaultScreenHalfWidthTag, 540);
		LocalCacheManager.Save(Const.DefaultScreenHalfHeightTag, 800);
		var mark = Mark;
		Ads.showRectangle();
		Assert.Contains("1072772517 shown at (28, 302)", Since(mark));
		mark = Mark;
		Ads.closeRectangle();
		Assert.Contains("1072772517 hidden", Since(mark));
	}

	[Fact]
	public void NativeAdsGoToTheLatestCallback()
	{
		int first = 0, second = 0;
		// Each registration is answered at once with one native ad. first staying at 1 shows the
		// second registration's ad did not also go to the earlier callback.
		Ads.setNativeAdCallback(ads => first += ads.Length);
		Ads.setNativeAdCallback(ads => second += ads.Length);
		Assert.Equal(1, first);
		Assert.Equal(1, second);
	}

	[Fact]
	public void InteractiveAdPlaysMutedAndItsDismissalSkipsTheStage()
	{
		Run("load Stage", "add Failed");
		bool soundWhileShown = true;
		MintegralManager.onInterActiveShownEvent += id => soundWhileShown = SoundManager.Instance.EnabledSound;
		Assert.True(Ads.isMTGInteractiveAdsReady());
		Ads.showMTGInteractiveAds();
		Assert.False(soundWhileShown);
		Assert.True(SoundManager.Instance.EnabledSound);
		Assert.Equal(StageState.Skipped, GameDataManager.GameData.stages[0].StageState);
		Assert.True(Ads.isMTGInteractiveAdsReady());
		Run("wait 0.1");
		// Searching only after the last "interactive ad shown" line proves the stage select loads
		// after the ad, not before.
		Assert.Contains("[Scene] StageSelect loaded", Output.Substring(Output.LastIndexOf("interactive ad shown")));
	}
}
