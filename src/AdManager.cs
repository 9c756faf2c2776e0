/*
 * Runs every ad network the game uses as one scene singleton, and pauses and restores the game
 * around ads. Awake sets up the networks through InitializeAds: GameAnalytics, Mintegral
 * interactive ads, the GarvoTro reward, banner and interstitial wrapper held in _currAdSingle, a
 * Viidle interstitial and an AdMob medium rectangle. SDK callbacks only set bool flags. Update
 * turns each flag into one RAD_MovieStatus callback per frame, which undoes the pause and is
 * passed by SendMessage to whichever GameObject was registered. The NoAds flag, read from
 * PlayerPrefs at start-up, stops banners and interstitials from being loaded or shown.
 */
using UnityEngine;
using System;
using System.Collections;
using GameAnalyticsSDK;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine.UI;
using ViidleUnityPlugin.AD;
using RadishLib.DataSheet;
using jp.co.imobile.sdkads.android.unity;

/// <summary>
/// 広告の管理用クラス
/// 
/// 使い方
/// AdManagerスクリプトがアタッチされたオブジェクトを起動したタイミングで
/// AdManager.Instanceを使って参照すれば利用できる
/// 
///AdManager.Instance.playMovieAd();
/// 
/// 動画クリアのコールバック受け取りたい場合はsetMovieRewardCallback()を参照に
/// 
/// </summary>
public class AdManager : SingletonMonoBehaviour<AdManager>
{

	
	//***** 変数 *****//
	/*----- 広告表示用の模型 -----*/
	int iMobileNativeAdViewId;

	/*----- 広告コールバック用 -----*/
	InterstitialAd adMobInterstitial;
	/// <summary>
	/// Receivers registered through setMovieInterstitialCallback and setMovieRewardCallback; they
	/// get SendMessage calls carrying a RAD_MovieStatus.
	/// </summary>
	GameObject callbackInterstitialObj;
	GameObject callbackRewardObj;
	bool nativeAdLoaded = false;
	public static IMobileNativeAdObject NativeAdObject = null;

	/*----- 間隔 -----*/
	float interstitialDisplayed;
	int interstitialDisplayedCount;

	/*----- バナーView -----*/
	private BannerView bannerView;
	private BannerView rectangleView;
	readonly float INTERSTITIAL_INTERVAL = 80f;

	private ViidleAd viidleInterstitial;
	private ViidleAd viidleReward;
	/*----- 広告ID定数 -----*/
	private enum RAD_CONST
	{
		IMobilePublisherId,
		IMobileMediaId,
		IMobileSpotIdBanner,
		IMobileSpotIdRectangle,
		IMobileSpotIdInterstitial,
		IMobileSpotIdNativeAd,
		AdMobBannerUnitId,
		AdMobInterstitialUnitId,
		AdMobNativeUnitId,
		ViidleInterstitialUnitId,
		ViidleRewardUnitId,
	}

	/* 取得したデータ */
	private bool interstitialAdClose = false; //リワードコールバック処理のフラグ
	/// <summary>
	/// These close and finish flags are set from SDK callbacks and read in Update, which clears a
	/// flag before it reports it, so each event is reported once.
	/// </summary>
	private bool rewardAdFinished = false; 
	private bool rewardAdClose = false; 
	private bool intersitialAdmobClose = false; 
	private bool interactiveAdclose = false;
	/// <summary>
	/// 動画再生の状態
	/// </summary>
	public enum RAD_MovieStatus
	{
		/// <summary>
		/// Within this class only FinishedPlaying and AdClose are ever sent to receivers; the other
		/// states are left for callers.
		/// </summary>
		NotPrepared,
		PrepareSuccess,
		StartPlaying,
		FinishedPlaying,
		FailedPlaying,
		AdClose
	}


	//***** private変数 *****//
	int showInterstitialVideoCount = 3;
	/// <summary>
	/// showInterstitialVideoCount counts down on each showInterstitial call, and
	/// serverInterstitialVideoCount is the value it resets to. The GameAnalytics "interDead" value
	/// overwrites both.
	/// </summary>
	int serverInterstitialVideoCount = 3;
	private bool GACommandReady = false;
	/// <summary>
	/// Poll budget for the GameAnalytics command center; it drops by one on each poll that finds
	/// the center not ready.
	/// </summary>
	private int getGaCount = 6;
	private GarvoTroCurrentcySingle _currSingle;
	private GarvoTroCurrentcyAdSingle _currAdSingle;
	private GarvoTroCurrentcyDataSingle _currDataSingle;
	private bool isInitBanner = false;

	private const string InterActive = "InterActive";

	private string[] _adTypeList = new string[] {
		AdManager.InterActive
	};

	/// <summary>
	/// Maps an ad type to its Mintegral unit IDs; every Mintegral call here uses the first
	/// InterActive entry.
	/// </summary>
	private Dictionary<string, string[]> _adUnitDict = new Dictionary<string, string[]> () { 
		{ AdManager.InterActive, new string[] { "YOUR_MTG_UNIT_ID" } },
	};


	public const string MTGSDKAppIDForiOS = "YOUR_MTG_APP_ID";
	public const string MTGSDKApiKeyForiOS = "YOUR_MTG_API_KEY";

	public const string MTGSDKAppIDForAndroid = "YOUR_MTG_APP_ID";
	public const string MTGSDKApiKeyForAndroid = "YOUR_MTG_API_KEY";


	void AdMobInterstitial_OnAdLoaded (object sender, System.EventArgs e)
	{
	}


	/// <summary>
	/// Checked before banner, interstitial and Viidle work. InitializeAds sets it from PlayerPrefs.
	/// </summary>
	public bool NoAds {
		get {
			return this.noAds;
		}

		set {
			noAds = value;
		}
	}

	public int retryLoadRewrdvideoCount = 3;

	bool recReady = false;
	bool noAds = false;


	void initMTGSDK ()
	{
		// Only the Android app ID and key are passed here; the iOS constants are not read anywhere
		// in this class.
		MintegralManager.initMTGSDK (MTGSDKAppIDForAndroid, MTGSDKApiKeyForAndroid);
	}

	public void requestMTGInteractiveAds ()
	{
		UnityEngine.Debug.Log ("garvotro requestMTGInteractiveAds ");
		MintegralManager.loadInterActiveAd (_adUnitDict [InterActive] [0]);
	}

	public bool shouldRecoverSound = false;

	/// <summary>
	/// Sound is muted before the ad is shown. enableSound brings it back only if this mute changed
	/// it.
	/// </summary>
	public void showMTGInteractiveAds ()
	{
		UnityEngine.Debug.Log ("garvotro showMTGInteractiveAds ");
		disableSound ();
		MintegralManager.showInterActiveAd (_adUnitDict [InterActive] [0]);
	}

	public void disableSound ()
	{
		// shouldRecoverSound records that this class turned sound off, so enableSound never turns
		// on sound the player had disabled. A second call is harmless because sound is already off
		// by then.
		if (SoundManager.Instance.EnabledSound) {
			SoundManager.Instance.EnabledSound = false;
			shouldRecoverSound = true;
		}
	}

	public void enableSound ()
	{
		// Clearing the flag after restoring means a later enableSound does nothing until
		// disableSound mutes again.
		if (shouldRecoverSound) {
			SoundManager.Instance.EnabledSound = true;
			shouldRecoverSound = false;
		}
	}


	public bool isMTGInteractiveAdsReady ()
	{
		return MintegralManager.isInterActiveAdReady (_adUnitDict [InterActive] [0]);
	}

	private void Awake ()
	{

		// A second copy removes only this component and returns before InitializeAds, so the
		// static GarvoTro events never get duplicate handlers.
		if (this != Instance) {
			Destroy (this);
			return;
		}

		InitializeAds ();
		initRectangle ();

	}

	// ゲーム開始時に一度呼ばれる
	void Start ()
	{
		interstitialDisplayed = Time.time;
		interstitialDisplayedCount = 0;
	}

	/// <summary>
	/// Update calls this every frame until the command center answers or the budget runs out. With
	/// getGaCount at 6, up to seven polls can find it not ready (6 down to 0, leaving -1); after
	/// that the defaults of 3 stay.
	/// </summary>
	public void initGarvotroParam ()
	{

		if (!GACommandReady) {
			if ((getGaCount >= 0)) {
				UnityEngine.Debug.Log ("garvotro ready get gaCommandCenter IsCommandCenterReady = " + GameAnalytics.IsCommandCenterReady ());
				if (GameAnalytics.IsCommandCenterReady ()) {
					UnityEngine.Debug.Log ("garvotro GameAnalytics commandCenter is ready");
					var deadCountShowInter = GameAnalytics.GetCommandCenterValueAsString ("interDead");
					UnityEngine.Debug.Log ("garvotro fromga deadCountShowInter = " + deadCountShowInter);
					try {
						// If the value does not parse, the exception is swallowed and both
						// counters keep their current values. GACommandReady is still set, so
						// polling stops.
						var deadCountShowInterInt = int.Parse (deadCountShowInter);
						showInterstitialVideoCount = serverInterstitialVideoCount = deadCountShowInterInt;
						UnityEngine.Debug.Log ("garvotro from ga deadCountShowInterInt = " + deadCountShowInterInt);
					} catch (System.Exception) {

					}
					GACommandReady = true;
				} else {
					getGaCount--;
				}
			}
		}
	}


	public void InitializeAds ()
	{

		UnityEngine.Debug.Log ("garvotro ga start");
		GameAnalytics.Initialize ();
		// NoAds is set before any network starts, so the guarded loaders below see it. Mintegral
		// set-up and the reward load run even when it is true.
		if (PlayerPrefs.GetInt (Const.NoAds) == 1) {
			UnityEngine.Debug.Log ("garvotro InitializeAds noads = 1");
			//title画面では起動しない広告準備したら起動する
			NoAds = true;
		}

		initMTGSDK ();
		requestMTGInteractiveAds ();

		// This must run first because it creates _currAdSingle. The reward, banner and interstitial
		// set-up below all call into it.
		androidAdTypeInit ();
		_viidleRewardStart ();
		_viidleInterstitialStart ();

		loadBanner ();

		requestNewAdMobInterstitial (true);
	}


	private void androidAdTypeInit ()
	{
		UnityEngine.Debug.Log ("garvotro androidAdTypeInit start");

		_currAdSingle = new GarvoTroCurrentcyAdSingle ();

        // The handlers are attached to static events before init, so callbacks raised during init
        // and the first loads are not missed.
        GarvoTroAdverManager.onSetInterstitialListener_onAdLoaded += onSetInterstitialListener_onAdLoaded;
        GarvoTroAdverManager.onSetInterstitialListener_onAdClosed += onSetInterstitialListener_onAdClosed;
        GarvoTroAdverManager.onSetInterstitialListener_onAdFailedToLoad += onSetInterstitialListener_onAdFailedToLoad;
        GarvoTroAdverManager.onSetInterstitialListener_onAdOpened += onSetInterstitialListener_onAdOpened;
        GarvoTroAdverManager.onSetRewardListener_onRewarded += onSetRewardListener_onRewarded;
        GarvoTroAdverManager.onSetRewardListener_onRewardedVideoAdFailedToLoad += onSetRewardListener_onRewardedVideoAdFailedToLoad;
        GarvoTroAdverManager.onSetRewardListener_onRewardedVideoCompleted += onSetRewardListener_onRewardedVideoCompleted;
        GarvoTroAdverManager.onSetRewardListener_onRewardedVideoAdClosed += onSetRewardListener_onRewardedVideoAdClosed;
        GarvoTroAdverManager.onSetRewardListener_onRewardedVideoStarted += onSetRewardListener_onRewardedVideoStarted;
        _currAdSingle.init ("");

		//initBanner
		_currAdSingle.initBanner ("");
		// Marks the banner as set up so showBanner does not run initBanner again.
		isInitBanner = true;
	}

    private void onSetBannerListener_onAdLoaded(string info)
    {
        UnityEngine.Debug.Log("onSetBannerListener_onAdLoaded: " + info);
    }

    private void onSetBannerListener_onAdOpened(string info)
    {
        UnityEngine.Debug.Log("onSetBannerListener_onAdOpened: " + info);
    }

    private void _viidleInterstitialStart ()
	{
		// With NoAds the Viidle interstitial is never created, so viidleInterstitial stays null.
		if (NoAds) {
			return;
		}
		viidleInterstitial = ViidleAd.NewInstance (getAdConst (RAD_CONST.ViidleInterstitialUnitId));
		viidleInterstitial.LoadCompleted += (instance) => {
		};
		viidleInterstitial.LoadFailed += (instance, errorCode, errorMessage) => {
			UnityEngine.Debug.Log ("errorMessage:" + errorMessage);
		};
		viidleInterstitial.ShowVideoFailed += (instance) => {
		};
		viidleInterstitial.VideoDisplayed += (instance) => {
		};
		// VideoClosed may arrive off the main Unity flow, so it only raises a flag. Update then
		// sends AdClose to the interstitial receiver.
		viidleInterstitial.VideoClosed += (instance) => {
			interstitialAdClose = true;
		};
		viidleInterstitial.Load ();
	}

	private void _viidleRewardStart ()
	{
        // Called again from the load-failure handler to retry, so it re-runs init and listener
        // set-up each time.
        _currAdSingle.initReward("");
        _currAdSingle.setRewardListener();
		//reward
        _currAdSingle.loadReward(1, "1", "");
    }

    private void onSetRewardListener_onRewardedVideoStarted(string info) {
       Umeng.Analytics.Event(Const.UM_GA_rewardvideo_show);
    }

    private void onSetRewardListener_onRewarded(string info)
    {
        // Only a flag is set; Update moves the interstitial timer and sends FinishedPlaying to the
        // reward receiver.
        rewardAdFinished = true;
        UnityEngine.Debug.Log("onSetRewardListener_onRewarded: " + info);
    }

    private void onSetRewardListener_onRewardedVideoAdFailedToLoad(string info)
    {
       
        UnityEngine.Debug.Log("garvotro : viidleRewardVideo load faild errorMessage: "+ info);
        // Reloads at most retryLoadRewrdvideoCount times (3 by default). The counter only goes
        // down in this class, so once all retries are used, later failures are just logged.
        if (retryLoadRewrdvideoCount > 0) {
			_viidleRewardStart ();
			retryLoadRewrdvideoCount--;
		}
         
        UnityEngine.Debug.Log("onSetRewardListener_onRewardedVideoAdFailedToLoad: " + info);;
    }

    private void onSetRewardListener_onRewardedVideoCompleted(string info)
    {
        UnityEngine.Debug.Log("onSetRewardListener_onRewardedVideoCompleted: " + info);
    }

    private void onSetRewardListener_onRewardedVideoAdClosed(string info)
    {
        // Update turns this into AdClose for the reward receiver, which undoes the pause from
        // playMovieAd.
        rewardAdClose = true;
        UnityEngine.Debug.Log("onSetRewardListener_onRewardedVideoAdClosed: " + info);;
    }

	public void OnApplicationPause (bool isPaused)
	{
		if (isPaused) {

			// Pause and resume happen only when both Viidle instances are non-null.
			if (viidleInterstitial != null && viidleReward != null) {
				viidleInterstitial.Pause ();
				viidleReward.Pause ();
			}

		} else {
			if (viidleInterstitial != null && viidleReward != null) {
				viidleInterstitial.Resume ();
				viidleReward.Resume ();
			}
		}
	}

	public IEnumerator showAdMobIntersitial ()
	{
		// Waits one frame before showing; NoAds is checked after that wait.
		yield return null;
		if (NoAds) {
			yield break;
		}
		_currAdSingle.showInterstitial (1, "");
	}

	/// <summary>
	/// Shows the interstitial.
	/// </summary>
	public void showInterstitial ()
	{
		UnityEngine.Debug.Log("garvotro ready to show interstitial");
		if (!NoAds) {
			UnityEngine.Debug.Log ("garvotro showInterstitialVideoCount = " + showInterstitialVideoCount);
			// Only every Nth call shows an ad. With the count at 3, the first call makes it 2 and
			// returns, the second makes it 1, and the third shows the ad and resets to the server
			// value. A value of 1 or less shows on every call.
			if (showInterstitialVideoCount > 1) {
				showInterstitialVideoCount--;
				return;
			}
			Umeng.Analytics.Event (Const.UM_GA_intersitial_customer_show);
			StartCoroutine (showAdMobIntersitial ());
			showInterstitialVideoCount = serverInterstitialVideoCount;
		}
	}

	private void requestNewAdMobInterstitial (bool init = false)
	{
		if (NoAds) {
			return;
		}
		// Init, listener and load are repeated for each request; the close handlers call this to
		// line up the next interstitial.
		_currAdSingle.initInterstitial ("");
		_currAdSingle.setInterstitialListener();
		_currAdSingle.loadInterstitial("");
	}

    private void onSetInterstitialListener_onAdLoaded(string info){
        UnityEngine.Debug.Log("onSetBannerListener_onAdLoaded: " + info);
    }

    private void onSetInterstitialListener_onAdClosed(string info){
       UnityEngine.Debug.Log("garvotro onIntersitialClose request new ad");
		// Raising rewardAdClose makes Update send AdClose to the reward receiver, which restores
		// orientation, BGM and time scale after an interstitial.
		rewardAdClose = true;
		requestNewAdMobInterstitial (false);
    }

    private void onSetInterstitialListener_onAdFailedToLoad(string info){
        UnityEngine.Debug.Log("onSetBannerListener_onAdLoaded: " + info);
    }

    private void onSetInterstitialListener_onAdOpened(string info){
        Umeng.Analytics.Event (Const.UM_GA_intersitial_show);
    }

	private void eventHandleAdMobClosed (object sender, System.EventArgs e)
	{
		UnityEngine.Debug.Log ("garvotro onIntersitialClose request new ad");
        // Same close handling as the GarvoTro interstitial close: flag the close and request a new
        // ad.
        rewardAdClose = true;
		requestNewAdMobInterstitial (false);
	}

    public void HandleOnAdLoaded(object sender, System.EventArgs args) {
        UnityEngine.Debug.Log("garvotro HandleOnAdLoaded");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        UnityEngine.Debug.Log("garvotro HandleOnAdFailedToLoadd " + args.Message);
    }

    public void HandleOnAdOpening(object sender, System.EventArgs args) {
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args) {
        Umeng.Analytics.Event (Const.UM_GA_intersitial_show);
    }


    /// <summary>
    /// バナーを読み込む
    /// </summary>
    private void loadBanner ()
	{
		UnityEngine.Debug.Log ("garvotro loadBanner");
		// The banner is loaded and hidden at once, so it only appears after showBanner.
		if (noAds) {
			return;
		}
		if (_currAdSingle != null) {
			_currAdSingle.loadBanner (1, "", "");
			_currAdSingle.hideBanner ();
		}
	}

    /// <summary>
    /// バナーを画面下に表示
    /// </summary>
    public void showBanner ()
	{
		if (noAds) {
			return;
		}
		if (null != _currAdSingle) {
            // isInitBanner is already true after androidAdTypeInit, so this set-up path runs only
            // if that flag was never set.
            if(!isInitBanner){
                _currAdSingle.initBanner ("");
				loadBanner();
                isInitBanner = true;
            }
			_currAdSingle.showBanner();
			Umeng.Analytics.Event ("banner_cus_show");
		}
	}

	/// <summary>
	/// 隠す
	/// </summary>
	public void closeBanner ()
	{
		// No NoAds check here, so hiding works in every case as long as the wrapper exists.
		if (_currAdSingle != null) {
			//banner hide
			_currAdSingle.hideBanner();
			Umeng.Analytics.Event ("banner_cus_hide");
		}
	}

    /// <summary>
    /// 中型のネイティブ広告(画面中央に表示)
    /// </summary>
    public void showRectangle ()
	{
        // Nothing is shown until the AdMob rectangle has loaded (recReady is set by
        // HandleRectangleOnAdLoaded).
        if (noAds || !recReady) {
			return;
		}
        // The cached half-size is doubled back to full pixels, with the live half-size as the
        // fallback. An odd width such as 1081 gives 540, which becomes 1080.
        int screenWidth = LocalCacheManager.Load<int> (Const.DefaultScreenHalfWidthTag, Screen.width >> 1) << 1;
        int screenHeight = LocalCacheManager.Load<int> (Const.DefaultScreenHalfHeightTag, Screen.height >> 1) << 1;

        float dpWidth = IMobileSdkAdsUnityPlugin.getImobileScreenWidth (screenWidth);
        float dpHeight = IMobileSdkAdsUnityPlugin.getImobileScreenHeight (screenHeight);


        float spWidth = 250f;
        float spHeight = 208f;
        // Ratio of the current pixel height to the cached height; 1 when the screen has not
        // changed.
        float screenScale = (float) Screen.height / screenHeight;

        float baseHeight = 270f;
        // The correction factor is 1 - (1 - s) * s. At s = 1 it is 1, and at s = 0.5 it is 0.75.
        float scaledHeight = baseHeight * (dpHeight / NativeUtils.getPointHeight ()) * (1f - (1f - screenScale) * screenScale);
        // Centres the 250-wide slot, then shifts it left by 27. A dp width of 360 gives 180 - 125
        // - 27 = 28.
        int x = (int)(dpWidth / 2f - spWidth / 2f - 27 );
        int y = (int)(dpHeight / 2f - spHeight / 2f + scaledHeight / 2f );

        if (rectangleView != null) {
			rectangleView.SetPosition (x, y);
			rectangleView.Show ();
			Umeng.Analytics.Event ("native_cus_show");
		}
	}


	/// <summary>
	/// 中型のネイティブ広告を隠す
	/// </summary>
	public void closeRectangle ()
	{
		if (rectangleView != null) {
			Umeng.Analytics.Event ("native_cus_hide");
			rectangleView.Hide ();
		}
	}

	/// <summary>
	/// アドモブの中型のネイティブ広告の準備
	/// </summary>
	public void initRectangle ()
	{
		// Created hidden at start-up. The load result only flips recReady, and showRectangle later
		// moves and shows it.
		rectangleView = new BannerView (getAdConst (RAD_CONST.AdMobNativeUnitId), AdSize.MediumRectangle, AdPosition.Center);
		rectangleView.OnAdLoaded += HandleRectangleOnAdLoaded;
		rectangleView.OnAdFailedToLoad += HandleRectangleOnAdFailedToLoad;
		rectangleView.LoadAd (new AdRequest ());
		rectangleView.Hide ();
	}



    /// <summary>
    /// アドモブの中型のネイティブ広告が準備完了時に呼ばれる
    /// </summary>
    public void HandleRectangleOnAdLoaded(object sender, System.EventArgs args)
	{
		UnityEngine.Debug.Log("garvotro HandleRectangleOnAdLoaded");
		recReady = true;
	}


	/// <summary>
	/// アドモブの中型のネイティブ広告の準備失敗時に呼ばれる
	/// </summary>
	public void HandleRectangleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		UnityEngine.Debug.Log("garvotro HandleRectangleOnAdFailedToLoad" + args.Message);
		recReady = false;
	}

	//imobile
	public bool LoadedNativeAd { get { return nativeAdLoaded; } set { nativeAdLoaded = value; } }


	/// <summary>
	/// インタースティシャル広告のコールバック
	/// </summary>
	/// <param name="stateName">再生状態</param>
	private void movieInterstitialCallback (RAD_MovieStatus stateName)
	{

		// The status is logged only in debug builds.
		if (Debug.isDebugBuild) {
			UnityEngine.Debug.Log (String.Format ("Interstitial:move_state_name = {0}\n", stateName));
		}

		_movieCallback (stateName);


		// Unity's bool check on GameObject is false for destroyed objects, so a receiver destroyed
		// since it registered is skipped. The receiver needs a method named IntersitialAdCallback.
		if (callbackInterstitialObj) {
			callbackInterstitialObj.SendMessage ("IntersitialAdCallback", stateName);
		}
	}


	/// <summary>
	/// 動画のコールバック
	/// </summary>
	/// <param name="stateName">再生状態</param>
	private void movieRewardCallback (RAD_MovieStatus stateName)
	{

		if (Debug.isDebugBuild) {
			UnityEngine.Debug.Log (String.Format ("Reward:move_state_name = {0}\n", stateName));
		}

		_movieCallback (stateName);

		if (callbackRewardObj) {
			callbackRewardObj.SendMessage ("MovieRewardCallback", stateName);
		}
	}


	private void _movieCallback (RAD_MovieStatus stateName)
	{
		// Only AdClose undoes _pause: portrait orientation, BGM replay and time scale set back to
		// 1. Any other status leaves the game frozen.
		if (stateName == RAD_MovieStatus.AdClose) {
            UnityEngine.Debug.Log ("garvotro _movieCallback");
            Screen.orientation = ScreenOrientation.Portrait;
            SoundManager.Instance.ReplayBGM ();
			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// 広告IDを取得する(デバッグビルドでは開発用のIDを返す)
	/// </summary>
	/// <param name="constId">広告ID定数</param>
	private string getAdConst (RAD_CONST constId)
	{
		// Debug builds return the DEV_ IDs and other builds the release IDs in Const.
		bool dev = Debug.isDebugBuild;
		switch (constId) {
		case RAD_CONST.IMobilePublisherId:
			return dev ? Const.DEV_IMobilePublisherId : Const.IMobilePublisherId;
		case RAD_CONST.IMobileMediaId:
			return dev ? Const.DEV_IMobileMediaId : Const.IMobileMediaId;
		case RAD_CONST.IMobileSpotIdBanner:
			return dev ? Const.DEV_IMobileSpotIdBanner : Const.IMobileSpotIdBanner;
		case RAD_CONST.IMobileSpotIdInterstitial:
			return dev ? Const.DEV_IMobileSpotIdInterstitial : Const.IMobileSpotIdInterstitial;
		case RAD_CONST.IMobileSpotIdNativeAd:
			return dev ? Const.DEV_IMobileSpotIdNativeAd : Const.IMobileSpotIdNativeAd;
		case RAD_CONST.IMobileSpotIdRectangle:
			return dev ? Const.DEV_IMobileSpotIdRectangle : Const.IMobileSpotIdRectangle;
		case RAD_CONST.AdMobBannerUnitId:
			return dev ? Const.DEV_AdMobBannerUnitId : Const.AdMobBannerUnitId;
		case RAD_CONST.AdMobInterstitialUnitId:
			return dev ? Const.DEV_AdMobInterstitialUnitId : Const.AdMobInterstitialUnitId;
		case RAD_CONST.AdMobNativeUnitId:
			return dev ? Const.DEV_AdMobNativeUnitId : Const.AdMobNativeUnitId;
		case RAD_CONST.ViidleInterstitialUnitId:
			return dev ? Const.DEV_ViidleInterstitialUnitId : Const.ViidleInterstitialUnitId;
		case RAD_CONST.ViidleRewardUnitId:
			return dev ? Const.DEV_ViidleRewardUnitId : Const.ViidleRewardUnitId;
		// Enum values not listed in the switch return an empty string.
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// インタースティシャルのバックのコールバックを設定する
	/// </summary>
	/// <param name="obj">GameObject</param>
	public void setMovieInterstitialCallback (GameObject obj)
	{
		callbackInterstitialObj = obj;
	}

	/// <summary>
	/// 動画のバックのコールバックを設定する
	/// </summary>
	/// <param name="obj">GameObject</param>
	public void setMovieRewardCallback (GameObject obj)
	{
		callbackRewardObj = obj;
	}


	/// <summary>
	/// ネイティブ広告を別スクリプトから使うためのセット関数
	/// </summary>
	/// <param name="callBack">Call back.</param>
	public void setNativeAdCallback (Action< IMobileNativeAdObject[] > callBack)
	{
		// An ID of 0 means no native request has been made yet. The first call starts one and
		// keeps its view ID, and later calls only swap the callback on that view.
		if (iMobileNativeAdViewId == 0) {
			iMobileNativeAdViewId = IMobileSdkAdsUnityPlugin.getNativeAdData (getAdConst (RAD_CONST.IMobileSpotIdNativeAd),callBack, true);
		} else {
			IMobileSdkAdsUnityPlugin.replaceCallBack (iMobileNativeAdViewId, callBack);
		}
	}

	/// <summary>
	/// 動画の再生が取得できているかチェック
	/// </summary>
	/// <returns>取得できていればtrue、取得出来ていなければfalse</returns>
	public bool isReadyMovieAd ()
	{
		// Relies on _currAdSingle, which InitializeAds creates during Awake.
		if (_currAdSingle.isReady ("") == true) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// 動画再生
	/// 最初に呼ばれるところ、これを呼び出さないと広告の動画は再生されない
	/// その後に必ずisReadyMovieAd()で動画の取得が出来ているかもチェックしてあげること
	/// </summary>

	public void playMovieAd ()
	{
		// The game is frozen first; only an AdClose status through _movieCallback unfreezes it.
		_pause ();
		Umeng.Analytics.Event (Const.UM_GA_rewardvideo_customer_show);
		StartCoroutine (_playRewardMovieAd ());
	}


	/// <summary>
	/// インタースティシャル広告の再生
	/// </summary>

	public void playInterstitialMovieAd ()
	{
		_pause ();
		StartCoroutine (_playInterstitialMovieAd ());
	}
	/// <summary>
	/// Sets time scale to 0 and silences audio. _movieCallback reverses this when an ad closes.
	/// </summary>
	private void _pause () {
        SoundManager.Instance.PauseBGM();
		SoundManager.Instance.StopSE();
        Time.timeScale = 0f;
	}

	/// <summary>
	/// インタースティシャル広告の再生コルーチン
	/// </summary>
	/// <returns>The interstitial movie ad.</returns>
	IEnumerator _playInterstitialMovieAd ()
	{
		// yield return null resumes on the next frame even at time scale 0, so the show still
		// happens after _pause.
		yield return null;
		viidleInterstitial.Show ();
	}


	/// <summary>
	/// 動画再生のコルーチン
	/// </summary>


	IEnumerator _playRewardMovieAd ()
	{
		yield return null;
       _currAdSingle.showReward("");
    }

	/// <summary>
	/// Runs the GameAnalytics poll, then handles at most one ad flag per frame. Priority goes
	/// interstitial close, reward finish, reward close, then the remaining closes, so events raised
	/// together are spread over later frames.
	/// </summary>
	void Update ()
	{
		initGarvotroParam ();

		// Set by the Viidle VideoClosed handler.
		if (interstitialAdClose) {
			interstitialAdClose = false;
				movieInterstitialCallback (RAD_MovieStatus.AdClose);
		} else if (rewardAdFinished) {
			interstitialDisplayed = Time.time + 10;//広告停止してからインタースティシャルが出ないようにするため
			interstitialDisplayedCount = 0;
			rewardAdFinished = false;
			movieRewardCallback (RAD_MovieStatus.FinishedPlaying);
		} else if (rewardAdClose) {
			rewardAdClose = false;

			movieRewardCallback (RAD_MovieStatus.AdClose);			
		} else if (intersitialAdmobClose || interactiveAdclose) {
			intersitialAdmobClose = false;
			interactiveAdclose = false;
			_movieCallback (RAD_MovieStatus.AdClose);
		}
	}
}
