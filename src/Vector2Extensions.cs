/*
 * Vector2 is a struct, so these change and return a copy, leaving the caller's unchanged.
 */
using UnityEngine;

/// <summary>
/// Vector2の拡張メソッド
/// </summary>
public static class Vector2Extensions
{
	public static Vector2 SetX(this Vector2 vector, float x)
	{
		vector.x = x;
		return vector;
	}

	public static Vector2 SetY(this Vector2 vector, float y)
	{
		vector.y = y;
		return vector;
	}
}
