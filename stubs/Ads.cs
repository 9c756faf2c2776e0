// Stand-ins for the ad and analytics SDKs (GameAnalytics, Umeng, GarvoTro, AdMob, Viidle, i-mobile,
// Mintegral). They print what the SDK would show, keep a little state and raise their callbacks at once;
// a failed load reports on the next frame, as a native callback does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		static bool initialized;

		public static void Initialize()
		{
			initialized = true;
			Console.WriteLine("[GameAnalytics] initialized");
		}

		public static bool IsCommandCenterReady() => initialized;

		/// <summary>The remote value, read from the environment variable GA_key; null when unset.</summary>
		public static string GetCommandCenterValueAsString(string key) => Environment.GetEnvironmentVariable("GA_" + key);
	}
}

namespace Umeng
{
	public static class Analytics
	{
		/// <summary>
		/// Only prints the event id in this stub; the Umeng SDK sends it to its analytics service.
		/// </summary>
		public static void Event(string eventId) => Console.WriteLine("[Umeng] " + eventId);
	}
}

/// <summary>The GarvoTro ad SDK's listeners.</summary>
public static class GarvoTroAdverManager
{
	public static Action<string> onSetInterstitialListener_onAdLoaded;
	public static Action<string> onSetInterstitialListener_onAdClosed;
	public static Action<string> onSetInterstitialListener_onAdFailedToLoad;
	public static Action<string> onSetInterstitialListener_onAdOpened;
	public static Action<string> onSetRewardListener_onRewarded;
	public static Action<string> onSetRewardListener_onRewardedVideoAdFailedToLoad;
	public static Action<string> onSetRewardListener_onRewardedVideoCompleted;
	public static Action<string> onSetRewardListener_onRewardedVideoAdClosed;
	public static Action<string> onSetRewardListener_onRewardedVideoStarted;
}

public class GarvoTroCurrentcySingle { }

public class GarvoTroCurrentcyDataSingle { }

/// <summary>The GarvoTro SDK's banner, interstitial and reward video.</summary>
public class GarvoTroCurrentcyAdSingle
{
	/// <summary>When set (by a test), reward videos fail to load.</summary>
	public static bool NoFill;

	public bool bannerShown;
	bool rewardReady;

	static void Print(string message) => Console.WriteLine("[GarvoTro] " + message);

	public void init(string appKey) => Print("initialized");

	public void initBanner(string unitId) => Print("banner initialized");

	public void loadBanner(int type, string unitId, string extra) => Print("banner loaded");

	public void showBanner()
	{
		bannerShown = true;
		Print("banner shown");
	}

	public void hideBanner()
	{
		bannerShown = false;
		Print("banner hidden");
	}

	public void initInterstitial(string unitId) { }

	public void setInterstitialListener() { }

	public void loadInterstitial(string unitId)
	{
		Print("interstitial loaded");
		GarvoTroAdverManager.onSetInterstitialListener_onAdLoaded?.Invoke(unitId);
	}

	public void showInterstitial(int type, string unitId)
	{
		Print("interstitial shown");
		GarvoTroAdverManager.onSetInterstitialListener_onAdOpened?.Invoke(unitId);
		GarvoTroAdverManager.onSetInterstitialListener_onAdClosed?.Invoke(unitId);
	}

	public void initReward(string unitId) { }

	public void setRewardListener() { }

	public void loadReward(int type, string unitId, string extra)
	{
		if (NoFill)
		{
			Print("reward video failed to load");
			Engine.Post(() => GarvoTroAdverManager.onSetRewardListener_onRewardedVideoAdFailedToLoad?.Invoke("no fill"));
			return;
		}
		rewardReady = true;
		Print("reward video loaded");
	}

	public bool isReady(string unitId) => rewardReady;

	public void showReward(string unitId)
	{
		Print("reward video shown");
		GarvoTroAdverManager.onSetRewardListener_onRewardedVideoStarted?.Invoke(unitId);
		GarvoTroAdverManager.onSetRewardListener_onRewarded?.Invoke(unitId);
		GarvoTroAdverManager.onSetRewardListener_onRewardedVideoCompleted?.Invoke(unitId);
		GarvoTroAdverManager.onSetRewardListener_onRewardedVideoAdClosed?.Invoke(unitId);
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdSize
	{
		public static readonly AdSize MediumRectangle = new AdSize();
	}

	public enum AdPosition { Top, Bottom, Center }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd { }

	public class BannerView
	{
		readonly string unitId;
		int x, y;

		/// <summary>
		/// The size and position arguments are ignored in this stub, unlike the Google Mobile Ads
		/// SDK, which places and sizes the banner by them.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			unitId = adUnitId;
		}

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		/// <summary>
		/// Raises its event at once in this stub; the Google Mobile Ads SDK loads over the network
		/// and raises OnAdLoaded or OnAdFailedToLoad later.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(unitId))
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
			else
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void SetPosition(int x, int y) => (this.x, this.y) = (x, y);

		public void Show() => Console.WriteLine($"[AdMob] {unitId} shown at ({x}, {y})");

		public void Hide() => Console.WriteLine($"[AdMob] {unitId} hidden");
	}
}

namespace ViidleUnityPlugin.AD
{
	public class ViidleAd
	{
		readonly string unitId;

		ViidleAd(string unitId)
		{
			this.unitId = unitId;
		}

		public event Action<ViidleAd> LoadCompleted, ShowVideoFailed, VideoDisplayed, VideoClosed;
		public event Action<ViidleAd, int, string> LoadFailed;

		public static ViidleAd NewInstance(string unitId) => new ViidleAd(unitId);

		public void Load()
		{
			Console.WriteLine("[Viidle] loaded " + unitId);
			LoadCompleted?.Invoke(this);
		}

		public void Show()
		{
			Console.WriteLine("[Viidle] shown " + unitId);
			VideoDisplayed?.Invoke(this);
			VideoClosed?.Invoke(this);
		}

		public void Pause() { }

		public void Resume() { }
	}
}

namespace jp.co.imobile.sdkads.android.unity
{
	public class IMobileNativeAdObject
	{
		public string title;
	}

	public static class IMobileSdkAdsUnityPlugin
	{
		static readonly Dictionary<int, IMobileNativeAdObject[]> ads = new Dictionary<int, IMobileNativeAdObject[]>();

		public static float getImobileScreenWidth(int px) => px / (Screen.dpi / 160f);

		public static float getImobileScreenHeight(int px) => px / (Screen.dpi / 160f);

		/// <summary>Makes a native ad view for the spot, loads its ads and calls back with them; returns the view id.</summary>
		public static int getNativeAdData(string spotId, Action<IMobileNativeAdObject[]> callback, bool isAutoReload)
		{
			int viewId = ads.Count + 1;
			ads[viewId] = new[] { new IMobileNativeAdObject { title = "native ad " + spotId } };
			callback(ads[viewId]);
			return viewId;
		}

		/// <summary>The view's ads go to the new callback from now on.</summary>
		public static void replaceCallBack(int viewId, Action<IMobileNativeAdObject[]> callback) => callback(ads[viewId]);
	}

	public static class NativeUtils
	{
		public static float getPointHeight() => IMobileSdkAdsUnityPlugin.getImobileScreenHeight(Screen.height);
	}
}

/// <summary>The Mintegral SDK's interactive ads.</summary>
public static class MintegralManager
{
	static readonly HashSet<string> loaded = new HashSet<string>();

	public static event Action<string> onInterActiveLoadedEvent, onInterActiveShownEvent, onInterActiveDismissedEvent, onInterActiveFailedEvent;

	public static void initMTGSDK(string appId, string apiKey) => Console.WriteLine("[Mintegral] initialized " + appId);

	public static void loadInterActiveAd(string unitId)
	{
		loaded.Add(unitId);
		Console.WriteLine("[Mintegral] interactive ad loaded");
		onInterActiveLoadedEvent?.Invoke(unitId);
	}

	public static bool isInterActiveAdReady(string unitId) => loaded.Contains(unitId);

	public static void showInterActiveAd(string unitId)
	{
		if (!loaded.Remove(unitId))
		{
			onInterActiveFailedEvent?.Invoke("not ready");
			return;
		}
		Console.WriteLine("[Mintegral] interactive ad shown");
		onInterActiveShownEvent?.Invoke(unitId);
		onInterActiveDismissedEvent?.Invoke(unitId);
	}
}
