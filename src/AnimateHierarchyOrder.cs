using UnityEngine;

/// <summary>
/// ヒエラルキーの順番を変えて手前に描画する
/// </summary>
public class AnimateHierarchyOrder : MonoBehaviour
{
	/// <summary>
	/// Moves this among its siblings; the last one is drawn on top.
	/// </summary>
	public void UpdateOrder(int order)
	{
		transform.SetSiblingIndex(order);
	}
}
