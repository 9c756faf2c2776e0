using System;
using UnityEngine;

/// <summary>
/// Transformの拡張メソッド
/// </summary>
public static class TransformExtensions
{
	public static void AddLocalPositionX(this Transform transform, float x)
	{
		var position = transform.localPosition;
		position.x += x;
		transform.localPosition = position;
	}

	public static void SetLocalPositionY(this Transform transform, float y)
	{
		var position = transform.localPosition;
		position.y = y;
		transform.localPosition = position;
	}

	public static void SetPositionY(this Transform transform, float y)
	{
		var position = transform.position;
		position.y = y;
		transform.position = position;
	}

	public static void SetLocalScaleY(this Transform transform, float y)
	{
		var scale = transform.localScale;
		scale.y = y;
		transform.localScale = scale;
	}

	/// <summary>
	/// Sets the parent and keeps the local position, rotation and scale.
	/// </summary>
	public static void SetParentKeepState(this Transform transform, Transform parent)
	{
		transform.SetParent(parent, false);
	}

	/// <summary>
	/// Runs the action with the component on this transform or the nearest parent, when there is one.
	/// </summary>
	public static void FindComponent<T>(this Transform transform, Action<T> action) where T : Component
	{
		var component = transform.GetComponentInParent<T>();
		if (component != null)
		{
			action(component);
		}
	}
}
