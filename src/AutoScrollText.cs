/*
 * Loops a UI element's horizontal scroll. Start's coroutine sets the anchored x to the parent
 * width cached in Awake, then moves it left at three times speed until x reaches zero, snaps it to
 * exactly zero and holds for two seconds. It then moves it left at base speed until x drops below
 * minus its own width, waits half a second and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoScrollText : MonoBehaviour
{
    public float speed = 100.0f;

    RectTransform rectTransform;
    float parentSizeX;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        parentSizeX = transform.parent.GetComponent<RectTransform>().rect.width;
    }

    // Use this for initialization
    IEnumerator Start()
    {
        while (true)
        {
            // 初期位置を計算
            var position = rectTransform.anchoredPosition;
            position.x = parentSizeX;
            rectTransform.anchoredPosition = position;

            while (rectTransform.anchoredPosition.x > 0.0f)
            {
                yield return null;
                rectTransform.AddLocalPositionX(-speed * 3.0f * Time.deltaTime);
            }

            // Sets x to exactly zero because the last step of the fast slide usually overshoots
            // below it.
            position = rectTransform.anchoredPosition;
            position.x = 0.0f;
            rectTransform.anchoredPosition = position;
            yield return new WaitForSeconds(2.0f);

            while (rectTransform.anchoredPosition.x > -rectTransform.rect.width)
            {
                yield return null;
                rectTransform.AddLocalPositionX(-speed * Time.deltaTime);
            }

            yield return new WaitForSeconds(0.5f);
        }
    }
}
