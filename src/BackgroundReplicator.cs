/*
 * Fills a parallax background layer with copies of its first child, one every 640 units, enough to
 * span the scrolled stage width at the layer's scale, plus copies at -640 and -1280 on the left.
 * With replaceFlipY set, vertically mirrored copies are added as well.
 */
using UnityEngine;

[RequireComponent(typeof(ScrollBackground))]
public class BackgroundReplicator : MonoBehaviour
{
    public bool replaceFlipY;

    void Awake()
    {
        var scrollbackground = GetComponent<ScrollBackground>();
        var stageCount = GameDataManager.GameData.StageCount;
        // For example, 100 stages at scale 0.5 give 100*150*0.5/640 = 11.7, which truncates to 11,
        // plus 2 gives 13 copies.
        var replaceCount = (int)(stageCount * 150.0f * scrollbackground.scale / 640.0f) + 2;
        var firstChild = transform.GetChild(0);
        for (int i = 0; i < replaceCount; i++)
        {
            Replace(firstChild, i * 640.0f);
            if (replaceFlipY)
                Replace(firstChild, i * 640.0f).SetLocalScaleY(-1.0f);
        }
        Replace(firstChild, -640.0f * 2.0f);
        if (replaceFlipY)
        {
            Replace(firstChild, -640.0f * 2.0f).SetLocalScaleY(-1.0f);
            Replace(firstChild, -640.0f).SetLocalScaleY(-1.0f);
        }
    }

    Transform Replace(Transform prefab, float positionX)
    {
        var replicate = Instantiate(prefab);
        replicate.SetParentKeepState(transform);
        replicate.localPosition = new Vector3(positionX, 0.0f, 0.0f);
        return replicate;
    }
}
