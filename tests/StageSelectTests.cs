/*
 * Checks the stage select scene: the nodes built for a new install, scrolling back to the chosen
 * stage, and the reveal after a clear. It also checks the quit dialog, the sky and parallax
 * backdrop, the marquee and the trophies. Progress saves a run of cleared stages and restarts, so
 * a test can begin at any point of the game.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StageSelectTests : GameTest
{
	static StageNode Node(int stage) => Find<StageNode>("Stage" + stage);

	[Fact]
	public void NewInstallOpensStageOneAndLocksTheRest()
	{
		Run("wait 0.1");
		var first = Node(1);
		Assert.True(first.button.interactable);
		Assert.Equal("1", first.stageNumberingText.text);
		Assert.Equal("Root", first.radishRoot.sprite.name);
		Assert.Equal("Leaf", first.radishLeaf.sprite.name);
		// (5 + 5) * 30 + 60 + 20 comes to 380 for the first node's button height.
		Assert.Equal((5 + 5) * 30f + 60f + 20f, first.button.GetComponent<RectTransform>().sizeDelta.y);
		Assert.Equal(5, first.radishCenter.transform.parent.childCount);
		// The number text is the last child, so Unity's UI draws it above its siblings.
		Assert.Same(first.stageNumberingText.transform, first.transform.GetChild(first.transform.childCount - 1));
		var second = Node(2);
		Assert.False(second.button.interactable);
		Assert.False(second.stageNumberingText.gameObject.activeSelf);
		Assert.True(second.GetComponent<Animator>().GetBool("NonClear"));
		Assert.Equal(100, GameObject.Find("Content").transform.childCount - 1);
	}

	[Fact]
	public void TappingAnOpenStageSavesItAndOpensItAndTheNextVisitScrollsBackToIt()
	{
		Progress(12);
		Run("wait 1", "click Stage12", "wait 1");
		// Index counts from 0, so Stage12 is 11. With 100 nodes the scroll position for it is 11 /
		// 99.
		Assert.Equal(11, LocalCacheManager.Load<StageData>(Const.SelectStageTag).Index);
		Assert.Equal(11, GameManager.Instance.StageData.Index);
		Run("load StageSelect", "wait 0.1");
		Assert.Equal(11f / 99f, Find<ScrollRect>("ScrollView").horizontalNormalizedPosition, 4);
		Assert.Equal("1\n2", Node(12).stageNumberingText.text);
	}

	[Fact]
	public void AFirstClearRevealsTheNextStageAndARepeatOnlyPlaysTheClear()
	{
		Run("click Stage1", "wait 1", "add Success", "click StageSelect", "wait 0.1");
		Assert.False(Node(2).button.interactable);
		var mark = Mark;
		Run("wait 5");
		Assert.True(Node(1).clearEffect.activeSelf);
		Assert.Equal("Appear", Node(2).GetComponent<Animator>().state);
		Assert.True(Node(2).button.interactable);
		Assert.Contains("[Sound] se_stageAppear", Since(mark));
		Assert.Equal(0f, GameObject.Find("ScrollView").transform.position.y);
		Assert.False(GameObject.Find("StageSelect").GetComponent<StageSelectManager>().canvasOverrap.activeSelf);

		Run("click Stage1", "wait 1", "add Success", "click StageSelect");
		mark = Mark;
		Run("wait 4");
		Assert.Equal("Clear", Node(1).GetComponent<Animator>().state);
		// An empty state means Stage2's animator was never played during the repeat clear.
		Assert.Equal("", Node(2).GetComponent<Animator>().state);
		Assert.DoesNotContain("se_stageAppear", Since(mark));
	}

	[Fact]
	public void BackKeyAsksToQuitAfterASecondButNotWhileOptionIsOpen()
	{
		// The quit dialog reads its answers from console input: Cancel for the first dialog, OK
		// for the second.
		Console.SetIn(new StringReader("Cancel\nOK\n"));
		Run("key Escape");
		Assert.DoesNotContain("[Dialog]", Output);
		Run("wait 1.1", "key Escape");
		Assert.Contains("[Dialog] 大根にしがみつく女子高生: 終了しますか？", Output);
		Assert.False(Application.quitRequested);
		Run("wait 1.1", "key Escape");
		Assert.True(Application.quitRequested);

		Run("click Settings", "wait 1.1");
		Assert.Equal("Option", SceneManager.GetSceneByName("Option").name);
		Run("key Escape", "wait 0.5");
		// With Option open, Escape closes it instead of asking to quit, so the dialog count stays
		// at two.
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Output, "\\[Dialog\\]").Count);
		Assert.Null(SceneManager.GetSceneByName("Option").name);
		Run("click AppStore");
		Assert.Equal("AppliStoreDialog", SceneManager.GetSceneByName("AppliStoreDialog").name);
	}

	[Fact]
	public void SkyBlendsPastStages40And80AndTheBackdropFollowsTheScroll()
	{
		var scroll = Find<ScrollRect>("ScrollView");
		var sky = Find<Image>("Sky").material;
		int texLerp = Shader.PropertyToID("_TexLerp");
		foreach (var (stage, blend) in new[] { (45, 1f), (85, 2f), (50, 1f), (3, 0f) })
		{
			// Stage n is scrolled to n / 99. The blend is 1 past stage 40 and 2 past 80, and it
			// falls again on scrolling back: 50 gives 1 and 3 gives 0.
			scroll.horizontalNormalizedPosition = stage / 99f;
			Run("wait 1");
			Assert.Equal(blend, sky.GetFloat(texLerp), 1);
		}
		var parallax = GameObject.Find("Parallax").transform;
		Assert.Equal(scroll.content.localPosition.x * 0.5f, parallax.localPosition.x, 3);
		// Worked: 100 * 150 * 0.5 / 640 is 11.72, truncated to 11. Then 1 + 2 * (11 + 2) + 3 gives
		// 30 children.
		Assert.Equal(1 + 2 * ((int) (100 * 150f * 0.5f / 640f) + 2) + 3, parallax.childCount);
		Assert.Equal(-1f, parallax.GetChild(2).localScale.y);
	}

	[Fact]
	public void MarqueeRunsInFromTheRightPausesAndRunsOut()
	{
		var text = GameObject.Find("MarqueeText").transform;
		Assert.InRange(text.localPosition.x, 600f, 640f);
		Run("wait 2.3");
		Assert.Equal(0f, text.localPosition.x);
		Run("wait 1.5");
		Assert.Equal(0f, text.localPosition.x);
		Run("wait 1");
		// After running in and pausing at 0, the text leaves to the left, then comes back in from
		// the right.
		Assert.InRange(text.localPosition.x, -400f, -1f);
		Run("wait 4");
		Assert.InRange(text.localPosition.x, 1f, 640f);
	}

	[Fact]
	public void ATrophyShowsOnlyWhenEveryStageBeforeItsKeyIsCleared()
	{
		Assert.False(GameObject.Find("Trophies").GetComponent<TrophyManager>().sheet.activeSelf);
		Progress(29);
		var trophies = GameObject.Find("Trophies").GetComponent<TrophyManager>();
		// With 29 stages cleared, trophies[10] shows and trophies[30] does not.
		Assert.True(trophies.trophies[10].activeSelf);
		Assert.False(trophies.trophies[30].activeSelf);
		Assert.True(trophies.sheet.activeSelf);
	}
}
