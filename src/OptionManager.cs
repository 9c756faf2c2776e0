/*
 * Backs the options scene: sound toggle, language cycling, version text, privacy link, and Unity
 * IAP for the non-consumable "no_ad01". Awake sets up the UI from current settings and installs a
 * fade-out callback that saves sound. That callback then either unloads the Option scene or, if
 * the language changed, saves it and reloads StageSelect. Escape fires the "End" animator trigger
 * that leads toward that fade. IAP starts asynchronously in Awake, and OnInitialized stores the
 * controller that BuyProductID needs. A processed purchase turns ads off through onNoAdsClick,
 * which persists the choice in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// オプション管理
/// </summary>
public class OptionManager : MonoBehaviour, IStoreListener
{
	/// <summary>フェードイベント</summary>
	public FadeEventReceiver fadeEventReceiver;
	/// <summary>サウンドボタンオン</summary>
	public Button	soundButtonOn;
	/// <summary>サウンドボタンオフ</summary>
	public Button	soundButtonOff;
	/// <summary>バージョンテキスト</summary>
	public Text		versionText;
	/// <summary>言語ボタン</summary>
	public Button	languageButton;
	/// <summary>言語ボタンテキスト</summary>
	public Text		languageButtonText;
	public Button priviceButton;
	/// <summary>キャンバスアニメーター</summary>
	public Animator canvasAnimator;
	/// <summary>有効サウンド</summary>
	bool enabledSound = true;
	/// <summary>言語タイプ</summary>
	LanguageDataType languageType;
	/// <summary>コントローラー</summary>
	private IStoreController controller;

	private IExtensionProvider m_StoreExtensionProvider;

	public GameObject noAdsBtn;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		noAdsBtn.gameObject.SetActive(false);
		// GetInt returns 0 when the key is absent, so 1 means onNoAdsClick has already recorded
		// the purchase.
		int hasOpenNOAds = PlayerPrefs.GetInt(Const.NoAds);
		if (hasOpenNOAds == 1)
		{
			noAdsBtn.gameObject.SetActive(false);
		}

		versionText.text	= Application.version;
		enabledSound		= SingletonMonoBehaviour<SoundManager>.Instance.EnabledSound;
		soundButtonOn.gameObject.SetActive(enabledSound);
		soundButtonOff.gameObject.SetActive(!enabledSound);
		// The callback reads languageType when it runs, not now. If the choice equals the device
		// language type, only the overlay scene is unloaded; otherwise the choice is saved and
		// StageSelect reloads after a 0.5 s fade so the text is refreshed.
		fadeEventReceiver.FadeOutCallback	= ()=>
		{
			SingletonMonoBehaviour<SoundManager>.Instance.SaveEnabledSound(enabledSound);
			if(languageType == SingletonMonoBehaviour<LanguageManager>.Instance.GetDeviceLanguageDataType())
			{
				SceneManager.UnloadScene("Option");
			}
			else
			{
				DataManager.Save(Const.LanguageDataTypeTag, (int) languageType);
				SingletonMonoBehaviour<FadeManager>.Instance.FadeOut(0.5f, ()=>
				{
					SingletonMonoBehaviour<LanguageManager>.Instance.UpdateLang();
					SceneManager.LoadSceneAsync("StageSelect");
				});
			}
		};

		languageType		= SingletonMonoBehaviour<LanguageManager>.Instance.GetDeviceLanguageDataType();
		languageButtonText.text	= SingletonMonoBehaviour<LanguageManager>.Instance.ToLanguageName(languageType);
		languageButton.onClick.AddListener(()=>
		{
			// Stepping past the last language reaches Count, which wraps back to Japan.
			languageType = (LanguageDataType) ((int) languageType + 1);
			if(languageType == LanguageDataType.Count)
			{
				languageType = LanguageDataType.Japan;
			}
			languageButtonText.text	= SingletonMonoBehaviour<LanguageManager>.Instance.ToLanguageName(languageType);
		});

		var module = StandardPurchasingModule.Instance();

		var builder = ConfigurationBuilder.Instance(module);

		builder.AddProduct("no_ad01", ProductType.NonConsumable);

		// Initialization is asynchronous: until OnInitialized runs, IsPurInitialized is false and
		// BuyProductID only logs.
		UnityPurchasing.Initialize (this, builder);
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// GetKey stays true while the key is held, so the trigger is set on every frame of the
		// press.
		if( Input.GetKey(KeyCode.Escape) == true )
		{
			canvasAnimator.SetTrigger("End");
		}
	}

	/// <summary>
	/// A sound volume settings.
	/// </summary>
	/// <param name="enabled">Enabled.</param>
	public void EnabledSound(bool enabled)
	{
		enabledSound							= enabled;
		// The sound manager changes at once, but the value is only saved by SaveEnabledSound in
		// the fade-out callback.
		SingletonMonoBehaviour<SoundManager>.Instance.EnabledSound	= enabled;
	}

	/// <summary>
	/// Raises the privacy event.
	/// </summary>
	public void OpenPrivacy()
	{
		Application.OpenURL(Const.ZalraraPrivacyPolicy);
	}

	/// <summary>
	/// Raises the purchase clicked event.
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	public void OnPurchaseClicked(string productId)
	{
		BuyProductID(productId);
	}

	public bool IsPurInitialized()
	{
		return this.controller != null && this.m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// Buys the product I.
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	public void BuyProductID(string productId)
	{
		if (IsPurInitialized ()) 
		{
			Product product = controller.products.WithID (productId);
			Debug.Log ("garvotro priduct = " + productId);
			if (product != null && product.availableToPurchase) 
			{
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));

				// This path calls RestoreTransactions on the Apple extension; Unity IAP delivers
				// restored purchases through ProcessPurchase, and the result callback here only
				// logs a failure.
				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
				apple.RestoreTransactions((result) => {
					if(!result)
					{
						Debug.Log(("garvotro RestoreTransactions failed"));
					}
				});
			}
			else 
			{
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else 
		{
			Debug.Log ("garvotro not init");
		}
	}

	/// <summary>
	/// Raises the initialized event.
	/// </summary>
	/// <param name="controller">Controller.</param>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		this.controller = controller;
		m_StoreExtensionProvider = extensions;
	}

	/// <summary>
	/// Raises the initialize failed event.
	/// </summary>
	/// <param name="error">Error.</param>
	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log ("garvotro OnInitializeFailed = " + error);
	}

	/// <summary>
	/// Processes the purchase.
	/// </summary>
	/// <returns>The purchase.</returns>
	/// <param name="e">E.</param>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Debug.Log ("garvotro ProcessPurchase complete");

		// Any delivered product applies no-ads, because the argument is not inspected. Returning
		// Complete tells the store the purchase needs no further delivery.
		if(!AdManager.Instance.NoAds)
			{
				onNoAdsClick();
			}

		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Raises the purchase failed event.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="r">The failure reason.</param>
	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		Debug.Log ("garvotro OnPurchaseFailed  item = " + item + "reason =" + r);
	}

	public void onNoAdsClick()
	{
		// The PlayerPrefs flag makes repeat calls return early. The first call sets NoAds,
		// persists the flag, closes the banner and hides the button.
		int hasOpenNOAds = PlayerPrefs.GetInt(Const.NoAds);
		if (hasOpenNOAds == 1)
		{
			return;
		}
		
		AdManager.Instance.NoAds = true;

		PlayerPrefs.SetInt(Const.NoAds, 1);
		
		AdManager.Instance.closeBanner ();
		
		noAdsBtn.gameObject.SetActive(false);
	}
}
