using UnityEngine;

/// <summary>
/// よく使うアニメーションカーブ
/// </summary>
public static class AnimationCurveExtensions
{
	/// <summary>
	/// Eases in and out from 0 to 1 over a time of 0 to 1.
	/// </summary>
	public static readonly AnimationCurve Smooth01 = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
}
