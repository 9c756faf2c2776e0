/*
 * Makes a background follow the scroll view with parallax: on each scroll change, its anchored x
 * becomes the content's x times scale plus the local x captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollBackground : MonoBehaviour
{
    public ScrollRect scrollRect;
    public float scale = 1.0f;

    float offset;

    void Awake()
    {
        offset = transform.localPosition.x;
        var rectTransform = GetComponent<RectTransform>();
        var anchoredPosition = rectTransform.anchoredPosition;
        var target = scrollRect.content;
        scrollRect.onValueChanged.AddListener((v) =>
        {
            anchoredPosition.x = target.anchoredPosition.x * scale + offset;
            rectTransform.anchoredPosition = anchoredPosition;
        });
    }
}
