/*
 * Fades a full-screen overlay with a coroutine that lerps its alpha each frame from wherever it
 * stands toward 0 or 1. It then sets the exact end value and calls the optional callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画面全体のフェード
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	/// <summary>画面全体を覆う画像</summary>
	public Image overlay;

	public void FadeIn(float seconds)
	{
		StartCoroutine(Fade(0f, seconds, null));
	}

	public void FadeOut(float seconds, Action callback)
	{
		StartCoroutine(Fade(1f, seconds, callback));
	}

	IEnumerator Fade(float to, float seconds, Action callback)
	{
		float from = overlay.color.a;
		for (float t = 0f; t < seconds; t += Time.deltaTime)
		{
			overlay.color = new Color(0f, 0f, 0f, Mathf.Lerp(from, to, t / seconds));
			yield return null;
		}
		overlay.color = new Color(0f, 0f, 0f, to);
		if (callback != null)
		{
			callback();
		}
	}
}
