/*
 * One set of the radish's four sprites, shared by every stage.
 */
using UnityEngine;

/// <summary>
/// ステージの大根の画像
/// </summary>
public class RadishSpriteData
{
	public Sprite stageRadishRoot;
	public Sprite stageRadishBody;
	public Sprite stageRadishHead;
	public Sprite stageRadishLeaf;
}
