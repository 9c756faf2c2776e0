using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using NCMB;
using BestHTTP;
using System;
using UnityEngine.EventSystems;
using BestHTTP.JSON;

public class StageSelectManager : SingletonMonoBehaviour<StageSelectManager>, IStoreListener
{
    public Animator ojimonAnimator;
    public FadeEventReceiver fadeEventReceiver;
    public InfiniteScroll infiniteScroll;
    public ScrollRect scrollRect;
    public TransformShaker shaker;
    public GameObject canvasOverrap;
    public GameObject noAdsBtn;
    private IStoreController controller;
    private IExtensionProvider m_StoreExtensionProvider;

    bool noAds;

    float viewDialogInterval;

    void Awake()
    {
        if (CheckInstance())
        {
            return;
        }
    }

    void Start()
    {
        SingletonMonoBehaviour<AdManager>.Instance.showBanner();
        Debug.Log("garvotro stageselect start");
        var module = StandardPurchasingModule.Instance();
        var configurationBuilder = ConfigurationBuilder.Instance(module);
        configurationBuilder.AddProduct("no_ad01", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, configurationBuilder);
        StartCoroutine(LateStart());
        
        if(PlayerPrefs.GetInt(Const.NoAds) == 1)
        {
            noAds = true;
            noAdsBtn.gameObject.SetActive(false);
        }

        ojimonAnimator.gameObject.SetActive(false);
        noAdsBtn.gameObject.SetActive(false);
    }

    IEnumerator ApperOjimon()
    {
        yield return new WaitForSeconds(2.5f);
        ojimonAnimator.gameObject.SetActive(true);
        yield return new WaitForSeconds(10);
        ojimonAnimator.SetTrigger("End");
    }

    IEnumerator LateStart()
    {
        var stageIndex = LocalCacheManager.Load<StageData>(Const.SelectStageTag, GameDataManager.FirstViewStageData()).Index;
        float normalizedPositionX = (float)stageIndex / (GameDataManager.GameData.StageCount - 1);
        float nextNormalizedPositionX = (float)(stageIndex + 1) / (GameDataManager.GameData.StageCount - 1);

        scrollRect.horizontalNormalizedPosition = normalizedPositionX;
        yield return null;

        SingletonMonoBehaviour<FadeManager>.Instance.FadeIn(0.0f);

        if (LocalCacheManager.Exists(Const.StageClearIndexTag))
        {
            var clearStageIndex = LocalCacheManager.Load<int>(Const.StageClearIndexTag);
            LocalCacheManager.Remove(Const.StageClearIndexTag);

            var nextNodeIndex = Mathf.Min(clearStageIndex + 1, GameDataManager.GameData.StageCount - 1);
            var clearNode = infiniteScroll.GetItem(clearStageIndex).GetComponent<StageNode>();
            clearNode.clearEffect.SetActive(false);

            canvasOverrap.SetActive(true);

            if(clearStageIndex < nextNodeIndex && !LocalCacheManager.Exists(Const.StageClearOverrideFlagTag))
            {
                fadeEventReceiver.FadeInCallback = () =>
                {
                    clearNode.PlayAnimationClear();
                    var nextNode = infiniteScroll.GetItem(nextNodeIndex).GetComponent<StageNode>();
                    StartCoroutine(ScrollNextNode(nextNode, 2.5f, 0.5f, nextNormalizedPositionX));
                };
            }
            else
            {
                LocalCacheManager.Remove(Const.StageClearOverrideFlagTag);
                fadeEventReceiver.FadeInCallback = () =>
                {
                    StartCoroutine(ClearOverride(clearNode));
                };
            }
        }
        else if (LocalCacheManager.Exists(Const.StageSkipIndexTag))
        {
            canvasOverrap.SetActive(true);
            var nextNodeIndex = LocalCacheManager.Load<int>(Const.StageSkipIndexTag) + 1;
            LocalCacheManager.Remove(Const.StageSkipIndexTag);

            fadeEventReceiver.FadeInCallback = () =>
            {
                var nextNode = infiniteScroll.GetItem(nextNodeIndex).GetComponent<StageNode>();
                StartCoroutine(ScrollNextNode(nextNode, 0.0f, 0.5f, nextNormalizedPositionX));
            };
        }
    }

    public void onNoAdsClick()
    {
        Debug.Log("garvotro noAd click");
        var noAdsSave = PlayerPrefs.GetInt(Const.NoAds);
        if(noAdsSave == 1)
        {
            return;
        }


        SingletonMonoBehaviour<AdManager>.Instance.NoAds = true;
        PlayerPrefs.SetInt(Const.NoAds, 1);

        SingletonMonoBehaviour<AdManager>.Instance.closeBanner();
        noAdsBtn.gameObject.SetActive(false);
    }

    void Update()
    {
        if(!noAds && PlayerPrefs.GetInt(Const.NoAds) == 1)
        {
            noAds = true;
            if (noAdsBtn.gameObject.activeInHierarchy)
            {
                noAdsBtn.gameObject.SetActive(false);
            }
        }

        if (SceneManager.GetSceneByName("Option").name == "Option") { 
#if UNITY_EDITOR
            return;
#else
                return;

#endif
        }
        if (Input.GetKey(KeyCode.Escape) && viewDialogInterval > 1)
        {
            DialogManager.Instance.SetLabel("OK", "キャンセル", "Close");
            DialogManager.Instance.ShowSelectDialog("大根にしがみつく女子高生", "終了しますか？", (result) =>
            {
                if (result)
                    Application.Quit();
            });
            viewDialogInterval = 0.0f;
            return;
        }
        viewDialogInterval += UnityEngine.Time.deltaTime;
    }

    IEnumerator ScrollNextNode(StageNode stageNode, float delay, float duration, float to)
    {
        yield return new WaitForSeconds(delay);

        var from = scrollRect.horizontalNormalizedPosition;
        var t = 0.0f;

        while (t < 1.0f)
        {
            t += Time.smoothDeltaTime / duration;
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(from, to, t);
            yield return null;
        }
        
        stageNode.PlayAnimationAppear();
        shaker.Shake();
        yield return new WaitForSeconds(1.0f);

        canvasOverrap.SetActive(false);
    }

    IEnumerator ClearOverride(StageNode clearNode)
    {
        clearNode.PlayAnimationClear();
        yield return new WaitForSeconds(2.0f);

        canvasOverrap.SetActive(false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (SingletonMonoBehaviour<AdManager>.ExistsInstance)
        {
            SingletonMonoBehaviour<AdManager>.Instance.closeBanner();
        }
    }

    public void OpenSettings()
    {
        SceneManager.LoadScene("Option", LoadSceneMode.Additive);
    }

    public void OpenAppliStoreDialog()
    {
        SceneManager.LoadScene("AppliStoreDialog", LoadSceneMode.Additive);
    }

    // 購入ボタン
    public void OnPurchaseClicked(string productId)
    {
        BuyProductID(productId);
    }

    public bool IsPurInitialized()
    {
        return controller != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductID(string productId)
    {
        if (IsPurInitialized())
        {
            
            Product product = controller.products.WithID(productId);
            Debug.Log("garvotro priduct = " + productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                controller.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
            
        }
        else
        {
            Debug.Log("garvotro not init");
        }
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        m_StoreExtensionProvider = extensions;
        
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("garvotro OnInitializeFailed = " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("garvotro ProcessPurchase complete");
        onNoAdsClick();

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("garvotro OnPurchaseFailed  item = " + item + "reason =" + r);
    }

}
