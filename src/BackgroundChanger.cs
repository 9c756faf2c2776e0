/*
 * Blends the sky material between three textures as the stage-select scroll moves, driving the
 * shader's _TexLerp toward 0, 1 or 2 by band of horizontal normalized position. Awake sets the
 * band edges, Start snaps to the starting band almost instantly, and Update starts a half-second
 * Lerp whenever the view crosses an edge. Each Lerp bumps lerpCount, so any older Lerp still
 * running stops on its next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundChanger : MonoBehaviour
{
    public ScrollRect scrollRect;

    Material skyMaterial;
    float threshold40;
    float threshold80;
    float lerp;
    int material_TexLerp;
    int lerpCount;

    void Awake()
    {
        skyMaterial = transform.GetChild(0).GetComponent<Image>().material;
        material_TexLerp = Shader.PropertyToID("_TexLerp");
        var n = GameDataManager.GameData.StageCount - 1;
        // The edges sit near stage indexes 39.5 and 79.5. With 121 stages n is 120, so the
        // thresholds are about 0.329 and 0.663.
        threshold40 = 39.5f / n;
        threshold80 = 79.5f / n;
    }

	void Start ()
    {
        var normalizedPositionX = scrollRect.horizontalNormalizedPosition;
        if (normalizedPositionX < threshold40)
            lerp = 0.0f;
        else if (normalizedPositionX < threshold80)
            lerp = 1.0f;
        else
            lerp = 2.0f;

        if (Mathf.Abs(lerp - skyMaterial.GetFloat(material_TexLerp)) > 0.1f)
            StartCoroutine(Lerp(skyMaterial, lerp, 0.01f));
    }
	
	void Update ()
    {
        var normalizedPositionX = scrollRect.horizontalNormalizedPosition;
        // Each branch matches only while lerp sits on the far side of an edge. Once the started
        // Lerp moves lerp off that value, the branch stops matching, so one crossing starts one
        // transition.
        if (lerp <= 0.0f && threshold40 <= normalizedPositionX && normalizedPositionX <= threshold80)
        {
            lerp = 0.0f;
            StartCoroutine(Lerp(skyMaterial, 1.0f, 0.5f));
        }
        else if (lerp >= 1.0f && threshold40 > normalizedPositionX)
        {
            lerp = 1.0f;
            StartCoroutine(Lerp(skyMaterial, 0.0f, 0.5f));
        }
        else if (lerp <= 1.0f && threshold80 <= normalizedPositionX)
        {
            lerp = 1.0f;
            StartCoroutine(Lerp(skyMaterial, 2.0f, 0.5f));
        }
        else if (lerp >= 2.0f && threshold80 > normalizedPositionX)
        {
            lerp = 2.0f;
            StartCoroutine(Lerp(skyMaterial, 1.0f, 0.5f));
        }
    }

    IEnumerator Lerp(Material m, float to, float duration)
    {
        var count = ++lerpCount;
        var from = m.GetFloat(material_TexLerp);
        var t = 0.0f;
        while (t < 1.0f && count == lerpCount)
        {
            t += Time.smoothDeltaTime / duration;
            lerp = Mathf.Lerp(from, to, t);
            m.SetFloat(material_TexLerp, lerp);
            yield return null;
        }
    }
}
