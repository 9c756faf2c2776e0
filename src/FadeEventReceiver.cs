using System;
using UnityEngine;

/// <summary>
/// フェードのアニメーションイベントを受け取る
/// </summary>
[RequireComponent(typeof(Animator))]
public class FadeEventReceiver : MonoBehaviour
{
	/// <summary>フェードイン終了時</summary>
	public Action FadeInCallback { get; set; }
	/// <summary>フェードアウト終了時</summary>
	public Action FadeOutCallback { get; set; }

	public Animator Animator
	{
		get { return GetComponent<Animator>(); }
	}

	/// <summary>
	/// Called by the event at the end of the fade-in clip.
	/// </summary>
	private void OnFadeInEnd()
	{
		if (FadeInCallback != null)
		{
			FadeInCallback();
		}
	}

	/// <summary>
	/// Called by the event at the end of the fade-out clip.
	/// </summary>
	private void OnFadeOutEnd()
	{
		if (FadeOutCallback != null)
		{
			FadeOutCallback();
		}
	}
}
