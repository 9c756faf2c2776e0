/*
 * Drives one stage node on the stage-select scroll, drawn as a radish whose height grows with the
 * stage. UpdateItem decides whether the node is revealed, and Initialize sets its sprites, click
 * handler and hit area, then rebuilds the stacked middle pieces. A click saves the chosen stage,
 * scrolls to the node and changes to the Stage scene once the fade-out ends. The PlayAnimation
 * methods let StageSelectManager reveal a node or mark it cleared later.
 */
using System.Collections;
using System.Collections.Generic;
using AdvancedInspector;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class StageNode : MonoBehaviour
{
    public SceneChanger sceneChanger;
    public FadeEventReceiver fadeEventReceiver;
    public ScrollRect scrollRect;
    public Image radishRoot;
    public Image radishBody;
    public Image radishHead;
    public Image radishLeaf;
    public Button button;
    public RectTransform radishTop;
    public Image radishCenter;
    public Text stageNumberingText;
    public GameObject clearEffect;
    public GameObject perfectClearEffect;

    /// <summary>
    /// Holds the clones of radishCenter. They are destroyed on every rebuild, so repeated calls
    /// don't pile up pieces.
    /// </summary>
    List<GameObject> centerImages = new List<GameObject>();
    float centerImageDiffY;
    StageData stageData;
    Animator animator;
    int viewedStageCount;

    void Awake()
    {
        animator = GetComponent<Animator>();
        // The vertical step between stacked middle pieces, taken from the scene layout of the top
        // and the middle image.
        centerImageDiffY = radishTop.transform.localPosition.y - radishCenter.transform.localPosition.y;
        viewedStageCount = GameDataManager.GameData.ViewedStageCount;
    }

    public void UpdateItem(int index) {
        var isShow = index < viewedStageCount;

        // The newest visible stage stays hidden while a clear without the override flag, or a
        // skip, is pending, so StageSelectManager can animate its appearance.
        if(index == viewedStageCount - 1)
        {
            if (LocalCacheManager.Exists(Const.StageClearIndexTag) && !LocalCacheManager.Exists(Const.StageClearOverrideFlagTag) || LocalCacheManager.Exists(Const.StageSkipIndexTag))
            {
                isShow = false;
            }
        }
        
        Initialize(index, GameDataManager.GameData.stages[index], isShow);
    }

    public void Initialize(int index, StageData stageData, bool isShow)
    {
        this.stageData = stageData;
        
        // ノードの出現位置
        float normalizedPositionX;
        // Maps the index to index over StageCount minus one, so with 11 stages index 5 maps to
        // 0.5. The first and last nodes are pinned to exactly 0 and 1.
        if (index == 0)
            normalizedPositionX = 0.0f;
        else if (index == GameDataManager.GameData.StageCount - 1)
            normalizedPositionX = 1.0f;
        else
            normalizedPositionX = (float)index / (GameDataManager.GameData.StageCount - 1);

        // 大根の画像をセットする
        radishRoot.sprite = stageData.radishSpriteData.stageRadishRoot;
        radishBody.sprite = stageData.radishSpriteData.stageRadishBody;
        radishHead.sprite = stageData.radishSpriteData.stageRadishHead;
        radishLeaf.sprite = stageData.radishSpriteData.stageRadishLeaf;

        // 押された場合は対象ステージシーンに遷移する
        button.onClick.RemoveAllListeners();
        // Clears old handlers first so that reinitializing the node doesn't stack up click
        // handlers.
        button.onClick.AddListener(() =>
        {
            LocalCacheManager.Save(Const.SelectStageTag, stageData);
            animator.SetTrigger("Select");

            StartCoroutine(Scroll(normalizedPositionX, 0.5f));

            fadeEventReceiver.Animator.SetTrigger("FadeOut");
            // The scene changes only when the fade-out animation reports completion through this
            // callback.
            fadeEventReceiver.FadeOutCallback = () =>
            {
                sceneChanger.ImmidiateChangeScene("Stage");
            };
        });

        // ボタンの当たり判定を調整する
        float height = (stageData.StageBlockCount + 5) * centerImageDiffY + radishTop.sizeDelta.y - button.transform.localPosition.y;
        var buttonRect = button.GetComponent<RectTransform>();
        buttonRect.sizeDelta = buttonRect.sizeDelta.SetY(height);

        // 大根の中部分の画像の数などを調整する
        animator.SetBool("NonClear", !isShow);
        InitializeRadishImage(stageData, isShow);
    }

    IEnumerator Scroll(float horizontalNormalizedPosition, float duration)
    {
        var from = scrollRect.horizontalNormalizedPosition;
        var to = horizontalNormalizedPosition;
        var t = 0.0f;
        while (t < 1.0f)
        {
            t += Time.smoothDeltaTime / duration;
            // Eases from the current scroll value to the target over duration seconds, shaped by
            // the Smooth01 curve.
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(from, to, AnimationCurveExtensions.Smooth01.Evaluate(t));
            yield return null;
        }
    }

    void InitializeRadishImage(StageData stageData, bool isShow)
    {
        centerImages.ForEach(image => Destroy(image));
        centerImages.Clear();

        stageNumberingText.gameObject.SetActive(isShow);

        if (isShow)
        {
            // Height 25 gives 5 blocks, and every 3 more adds one. For height 31, (31-25)/3+5 = 7,
            // which makes six clones at steps 1 to 6 and puts the top at step 7.
            int stageBlockCount = (stageData.Height - 25) / 3 + 5;
            for (int i = 1; i < stageBlockCount; i++)
            {
                var image = Instantiate(radishCenter);
                image.transform.SetParentKeepState(radishCenter.transform.parent);
                image.transform.localPosition = new Vector3(radishCenter.transform.localPosition.x, i * centerImageDiffY);
                centerImages.Add(image.gameObject);
            }
            radishTop.transform.SetLocalPositionY(stageBlockCount * centerImageDiffY);
            stageNumberingText.GetComponent<AnimateHierarchyOrder>().UpdateOrder(100000);

            clearEffect.SetActive(stageData.IsCleared);
            perfectClearEffect.SetActive(stageData.IsCleared);

            stageNumberingText.text = stageData.StageNumberingV;
        }
        else
        {
            // A hidden node collapses to a single step of height.
            radishTop.transform.SetLocalPositionY(1 * centerImageDiffY);
            clearEffect.SetActive(false);
            perfectClearEffect.SetActive(false);
        }

        button.interactable = isShow;
    }

    public void PlayAnimationClear()
    {
        clearEffect.SetActive(true);
        perfectClearEffect.SetActive(true);
        animator.SetTrigger("Clear");
    }

    public void PlayAnimationHide()
    {
        animator.SetBool("NonClear", true);
    }

    public void PlayAnimationAppear()
    {
        // Rebuilds the node as shown before the Appear trigger fires. The Appear coroutine then
        // clears NonClear one frame later.
        InitializeRadishImage(stageData, true);
        animator.SetTrigger("Appear");
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE("Sounds/SE/se_stageAppear");
        StartCoroutine(Appear());
    }

    IEnumerator Appear()
    {
        yield return null;
        animator.SetBool("NonClear", false);
    }

}
