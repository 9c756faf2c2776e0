/*
 * Shared constants for the game: storage keys, analytics event names, store links, share text and
 * ad unit IDs. AdManager picks the release or DEV_ ID for each ad slot, checks the NoAds key
 * through PlayerPrefs, and sends the UM_GA_ names to Umeng.Analytics. LanguageSheetNameList lists
 * the UI language data sheets in a fixed order.
 */
using UnityEngine;

/// <summary>
/// 定数
/// Userdefで行うのは再生ログや、設定しているものなど
/// データが増えないものに限る
/// その他はLocalCacheManagerを利用する
/// </summary>
public static class Const {
   /// <summary>
   /// share text
   /// </summary>
   public static string ShareText(int numbering){
    // The localized pattern with word ID 3001 is filled with the number, the iOS link and the
    // Android link, in that order.
    return string.Format(SingletonMonoBehaviour<LanguageManager>.Instance.GetWordUI (ShareTextFormatId), numbering, ShareURLiOS, ShareURLAndroid);
   }

    public static readonly string RadishGameDataTag = "RadishGameData";
    public static readonly string TotalPlayTimeTag = "TotalPlayTime";
    public static readonly string TotalPlayCountTag = "TotalPlayCount";
    public static readonly string SelectStageTag = "SelectStageData";
    public static readonly string StageClearIndexTag = "StageClearIndex";
    public static readonly string StageClearOverrideFlagTag = "StageClearOverrideFlag";
    public static readonly string StageSkipIndexTag = "StageSkipIndex";
    public static readonly string LanguageDataTypeTag = "LanguageDataType";
    /// <summary>
    /// AdManager treats an integer value of 1 under this PlayerPrefs key as ads turned off.
    /// </summary>
    public static readonly string NoAds = "NoAds";

    /// <summary>
    /// AdManager reads these through LocalCacheManager and doubles them to get the full screen size
    /// when it places the rectangle ad. If no value is cached, it uses the current screen.
    /// </summary>
    public static readonly string DefaultScreenHalfHeightTag = "DefaultScreenHalfHeight";
    public static readonly string DefaultScreenHalfWidthTag = "DefaultScreenHalfWidth";

    public readonly static string ReviewDisableTag = "ReviewDisableTag";
	public readonly static string OjimonDisableTag = "OjimonDisableTag";

    static readonly int ShareTextFormatId = 3001;
    public readonly static string ShareURLiOS = "http://share.example/ios";
    public readonly static string ShareURLAndroid = "http://share.example/android";

	public readonly static string ZalraraPrivacyPolicy = "https://studio.example/privacy-policy/";
	 
	/// <summary>
	/// Event names passed to Umeng.Analytics.Event. The customer_show names are sent when the game
	/// asks for an ad, and the plain show names when the SDK reports the ad open or started.
	/// </summary>
	public static readonly string UM_GA_intersitial_customer_show = "intersitial_customer_show";
	public static readonly string UM_GA_intersitial_show = "intersitial_show";
	public static readonly string UM_GA_playable_customer_show = "playable_customer_show";
	public static readonly string UM_GA_playable_show = "playable_show";
	public static readonly string UM_GA_rewardvideo_customer_show = "rewardvideo_customer_show";
	public static readonly string UM_GA_rewardvideo_show = "rewardvideo_show";

    public static readonly string DeveloperURL = "market://search?q=pub:ZALRARA Co., Ltd.";
	public static readonly string ReviewURL = "market://details?id=jp.zalrara.radish";
	public static readonly string StoreOjichuURL = "market://details?id=com.zalrara.Ojichu";

	/// <summary>
	/// Release-build IDs; AdManager.getAdConst returns these when Debug.isDebugBuild is false.
	/// </summary>
	public static readonly string IMobilePublisherId = string.Empty;
	public static readonly string IMobileMediaId = string.Empty;
	public static readonly string IMobileSpotIdBanner = string.Empty;
	public static readonly string IMobileSpotIdRectangle = string.Empty;
	public static readonly string IMobileSpotIdInterstitial = string.Empty;
	public static readonly string IMobileSpotIdNativeAd = string.Empty;
	public static readonly string AdMobInterstitialUnitId = string.Empty;
	public static readonly string AdMobBannerUnitId = string.Empty;
	public static readonly string AdMobNativeUnitId = string.Empty;
    public static readonly string ViidleInterstitialUnitId = string.Empty;
    public static readonly string ViidleRewardUnitId = string.Empty;


	/// <summary>
	/// Debug-build IDs, chosen by AdManager.getAdConst when Debug.isDebugBuild is true.
	/// </summary>
	public static readonly string DEV_IMobilePublisherId = "34816";
	public static readonly string DEV_IMobileMediaId = "135179";
	public static readonly string DEV_IMobileSpotIdBanner = "342414";
	public static readonly string DEV_IMobileSpotIdRectangle = "342416";
	public static readonly string DEV_IMobileSpotIdInterstitial = "342418";
	public static readonly string DEV_IMobileSpotIdNativeAd = "564750";
	public static readonly string DEV_AdMobInterstitialUnitId = "ca-app-pub-3940256099942544/1033173712";
	public static readonly string DEV_AdMobBannerUnitId = "ca-app-pub-3940256099942544/6300978111";
	public static readonly string DEV_AdMobNativeUnitId = "ca-app-pub-3940256099942544/1072772517";
    public static readonly string DEV_ViidleInterstitialUnitId = "YOUR_VIIDLE_INTERSTITIAL_UNIT_ID";
    public static readonly string DEV_ViidleRewardUnitId = "YOUR_VIIDLE_REWARD_UNIT_ID";       

    //言語
    public static readonly string UILangJapanDataSheet = "UILangJapanData";
    public static readonly string UILangEnglishDataSheet = "UILangEnglishData";
    public static readonly string UILangChineseSimplifiedDataSheet = "UILangChineseSimplifiedData";
    public static readonly string UILangChineseTraditionaldDataSheet = "UILangChineseTraditionaldData";

    /// <summary>
    /// Four UI language sheets in a fixed order: Japanese, English, Simplified Chinese, Traditional
    /// Chinese. Code that indexes this array depends on that order.
    /// </summary>
    public static readonly SheetData[] LanguageSheetNameList = new SheetData[] {
        new SheetData(UILangJapanDataSheet),
        new SheetData(UILangEnglishDataSheet),
        new SheetData(UILangChineseSimplifiedDataSheet),
        new SheetData(UILangChineseTraditionaldDataSheet)
    };

    public class SheetData {
        public string name;
        public string className;
        /// <summary>
        /// With one argument the class name is the same as the sheet name.
        /// </summary>
        public SheetData(string name) : this(name, name) {

        }
        public SheetData(string name, string className) {
            this.name = name;
            this.className = className;
        }

    }
}
