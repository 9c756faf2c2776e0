/*
 * Makes each scene's objects in code, keyed by scene name: Program hooks Build to scene loading,
 * and Has lets commands reject names with no builder. Managers builds the one object kept across
 * loads. Every object comes from Make with a RectTransform, and each builder wires references as
 * it goes, so an object must be made before those that take it. Button and Fade are the shared
 * helpers for clickable objects and animated screens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects with every field its scripts use wired as the scene would wire it.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// AppliStoreDialog has an empty builder, so it loads with nothing in it; a name missing here
	/// throws in Build, which is why Command checks Has first.
	/// </summary>
	static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> {
		["StageSelect"] = StageSelect,
		["Stage"] = Stage,
		["Failed"] = Failed,
		["Success"] = Success,
		["ReviewDialog"] = ReviewDialog,
		["Option"] = Option,
		["AppliStoreDialog"] = () => { },
	};

	public static bool Has(string scene) => builders.ContainsKey(scene);

	public static void Build(string scene) => builders[scene]();

	/// <summary>The kept object with the managers every scene uses.</summary>
	public static void Managers()
	{
		var go = Make("Managers");
		// Kept through Single loads, so the managers on it outlive each scene such a load
		// replaces.
		UnityEngine.Object.DontDestroyOnLoad(go);
		go.AddComponent<AdManager>();
		var sound = go.AddComponent<SoundManager>();
		sound.bgmSource = go.AddComponent<AudioSource>();
		// Two separate sources on one object, so BGM and sound effects can be played and stopped
		// apart.
		sound.seSource = go.AddComponent<AudioSource>();
		go.AddComponent<LanguageManager>();
		var overlay = Make("FadeOverlay", go.transform).AddComponent<Image>();
		// Starts transparent; FadeManager fades from the overlay's current alpha, so the first
		// fade begins at 0.
		overlay.color = new Color(0f, 0f, 0f, 0f);
		go.AddComponent<FadeManager>().overlay = overlay;
		var purchase = go.AddComponent<PurchaseManager>();
		// The Purchase button lives on the kept object, so "click Purchase" reaches it from any
		// scene.
		Button("Purchase", go.transform, () => purchase.OnPurchaseClicked("no_ad01"));
	}

	static void StageSelect()
	{
		var root = Make("StageSelect").transform;
		var fade = Fade(root);
		var changer = root.gameObject.AddComponent<SceneChanger>();
		var view = Make("ScrollView", root, 640f, 960f).AddComponent<ScrollRect>();
		// One 150-wide slot per stage: 20 stages make the content 3000 wide and 960 high.
		var content = Make("Content", view.transform, 150f * GameDataManager.GameData.StageCount, 960f);
		view.content = (RectTransform) content.transform;
		var scroll = content.AddComponent<InfiniteScroll>();
		scroll.itemCount = GameDataManager.GameData.StageCount;
		// The prototype takes the changer, fade and scroll view made above, so those must come
		// first.
		scroll.itemPrototype = StageNode(content.transform, changer, fade, view);

		var manager = root.gameObject.AddComponent<StageSelectManager>();
		manager.fadeEventReceiver = fade;
		manager.infiniteScroll = scroll;
		manager.scrollRect = view;
		manager.shaker = view.gameObject.AddComponent<TransformShaker>();
		manager.ojimonAnimator = Make("Ojimon", root).AddComponent<Animator>();
		manager.canvasOverrap = Make("CanvasOverrap", root);
		manager.canvasOverrap.SetActive(false);
		// The manager keeps the button's GameObject, not the Button.
		manager.noAdsBtn = Button("NoAds", root, () => manager.OnPurchaseClicked("no_ad01")).gameObject;
		Button("Settings", root, manager.OpenSettings);
		Button("AppStore", root, manager.OpenAppliStoreDialog);

		var background = Make("Background", root).AddComponent<BackgroundChanger>();
		background.scrollRect = view;
		Make("Sky", background.transform).AddComponent<Image>().material = new Material();
		var parallax = Make("Parallax", root).AddComponent<ScrollBackground>();
		parallax.scrollRect = view;
		parallax.scale = 0.5f;
		Make("Tile", parallax.transform, 640f, 960f).AddComponent<Image>();
		parallax.gameObject.AddComponent<BackgroundReplicator>().replaceFlipY = true;

		var trophies = Make("Trophies", root).AddComponent<TrophyManager>();
		// Each key gets an inactive child named after it, so key 30 makes Trophy30; the sheet also
		// starts hidden.
		foreach (var key in new[] { 10, 30, 50, 100 })
		{
			trophies.trophies[key] = Make("Trophy" + key, trophies.transform);
			trophies.trophies[key].SetActive(false);
		}
		trophies.sheet = Make("TrophySheet", root);
		trophies.sheet.SetActive(false);

		var marquee = Make("MarqueeText", Make("Marquee", root, 640f, 40f).transform, 400f, 40f);
		marquee.AddComponent<Text>().text = "Hold on to the radish and climb to the top!";
		marquee.AddComponent<AutoScrollText>();
	}

	/// <summary>The prototype of a stage's radish; InfiniteScroll copies it as Stage1, Stage2 and so on.</summary>
	static GameObject StageNode(Transform content, SceneChanger changer, FadeEventReceiver fade, ScrollRect view)
	{
		var go = Make("Stage", content);
		// Deactivated before its components are added, so in Unity their Awake waits until the
		// object is activated.
		go.SetActive(false);
		go.AddComponent<Animator>();
		var node = go.AddComponent<StageNode>();
		node.sceneChanger = changer;
		node.fadeEventReceiver = fade;
		node.scrollRect = view;
		node.radishRoot = Make("Root", go.transform).AddComponent<Image>();
		node.radishBody = Make("Body", go.transform).AddComponent<Image>();
		node.radishHead = Make("Head", go.transform).AddComponent<Image>();
		node.radishLeaf = Make("Leaf", go.transform).AddComponent<Image>();
		node.button = Button("Button", go.transform);
		// Offsets from the node's centre: the button sits 20 below it and the 100 by 60 Top 30
		// above.
		node.button.transform.localPosition = new Vector3(0f, -20f);
		node.radishCenter = Make("Center", Make("Centers", go.transform).transform).AddComponent<Image>();
		node.radishTop = (RectTransform) Make("Top", go.transform, 100f, 60f).transform;
		node.radishTop.localPosition = new Vector3(0f, 30f);
		node.stageNumberingText = Make("Number", go.transform).AddComponent<Text>();
		node.stageNumberingText.gameObject.AddComponent<AnimateHierarchyOrder>();
		node.clearEffect = Make("ClearEffect", go.transform);
		node.perfectClearEffect = Make("PerfectClearEffect", go.transform);
		return go;
	}

	static void Stage()
	{
		var root = Make("Stage");
		var girl = Make("Girl", root.transform);
		// This collider is what "enter" and "exit" pass to a block as the girl's.
		girl.AddComponent<Collider>();
		girl.AddComponent<Animator>();
		root.AddComponent<GameManager>().girl = girl.AddComponent<Girl>();
		foreach (var block in new[] { typeof(StatusAilmentBlockSlip), typeof(StatusAilmentBlockRoughness), typeof(StatusAilmentBlockItem) })
		{
			// Names drop the prefix, so StatusAilmentBlockSlip becomes Slip and "enter Slip"
			// reaches it.
			Make(block.Name.Replace("StatusAilmentBlock", ""), root.transform).AddComponent(block);
		}
	}

	/// <summary>The game-over screen, opened over the stage. Tapping the skip sprite reaches the manager's collider.</summary>
	static void Failed()
	{
		var go = Make("Failed");
		// The collider on the root lets "tap" on any child, such as SkipSprite, reach the manager.
		go.AddComponent<Collider>();
		var manager = go.AddComponent<FailedManager>();
		var fade = Fade(go.transform);
		manager.fadeEventReceiver = fade;
		manager.sceneChanger = go.AddComponent<SceneChanger>();
		manager.canvasCamera = go.AddComponent<Camera>();
		manager.rectangleTransform = (RectTransform) Make("Rectangle", go.transform).transform;
		manager.skipButton = Button("SkipButton", go.transform);
		manager.zalraraButton = Button("ZalraraButton", go.transform);
		manager.gauge = (RectTransform) Make("Gauge", go.transform, 500f, 20f).transform;
		manager.continueObj = (RectTransform) Make("Continue", go.transform).transform;
		Button("ContinueButton", manager.continueObj, manager.OnVideoContinueClick);
		manager.SkipSprite = Make("SkipSprite", go.transform);
		manager.skiWin = Make("SkipWindow", go.transform).AddComponent<Animator>();
		Button("Skip", manager.skiWin.transform, manager.OnSkip);
		// Listeners run in the order given: CloseSkip first, then the window's end clip.
		Button("CloseSkip", manager.skiWin.transform, manager.CloseSkip, () => manager.skiWin.Play("FailAnim_skipWindowEnd"));
		// OnRetry runs, then FadeOut is triggered, whose event later calls OnFadeOutEnd on the
		// receiver.
		Button("Retry", go.transform, manager.OnRetry, () => fade.Animator.SetTrigger("FadeOut"));
		Button("StageSelect", go.transform, manager.OnStageSelect, () => fade.Animator.SetTrigger("FadeOut"));
		Button("Developer", go.transform, manager.OpenDeveloperStore);
	}

	static void Success()
	{
		var manager = Make("Success").AddComponent<SuccessManager>();
		Button("StageSelect", manager.transform, manager.ChangeSceneStageSelect);
	}

	static void ReviewDialog()
	{
		// With no parent and the scene's name, the fade object is the root, carrying the animator,
		// receiver and manager.
		var fade = Fade(null, "ReviewDialog");
		var manager = fade.gameObject.AddComponent<ReviewDialogManager>();
		manager.fadeEventReceiver = fade;
		manager.canvasAnimator = fade.Animator;
		// Review runs first, then the End clip, whose event goes to OnFadeOutEnd.
		Button("Yes", fade.transform, () => manager.Review(true), () => fade.Animator.SetTrigger("End"));
		Button("No", fade.transform, () => manager.Review(false), () => fade.Animator.SetTrigger("End"));
	}

	static void Option()
	{
		var fade = Fade(null, "Option");
		var root = fade.transform;
		var manager = fade.gameObject.AddComponent<OptionManager>();
		manager.fadeEventReceiver = fade;
		manager.canvasAnimator = fade.Animator;
		// Clicking SoundOn turns sound off: SetSound with false hides SoundOn and shows SoundOff,
		// and SoundOff does the reverse.
		manager.soundButtonOn = Button("SoundOn", root, () => SetSound(manager, false));
		manager.soundButtonOff = Button("SoundOff", root, () => SetSound(manager, true));
		manager.versionText = Make("Version", root).AddComponent<Text>();
		manager.languageButton = Button("Language", root);
		manager.languageButtonText = Make("LanguageText", manager.languageButton.transform).AddComponent<Text>();
		manager.priviceButton = Button("Privacy", root, manager.OpenPrivacy);
		manager.noAdsBtn = Button("Restore", root, () => manager.OnPurchaseClicked("no_ad01")).gameObject;
		Button("Close", root, () => fade.Animator.SetTrigger("End"));
	}

	static void SetSound(OptionManager manager, bool enabled)
	{
		manager.EnabledSound(enabled);
		manager.soundButtonOn.gameObject.SetActive(enabled);
		manager.soundButtonOff.gameObject.SetActive(!enabled);
	}

	/// <summary>An animator whose fade-in, fade-out and closing clips end with events for a FadeEventReceiver.</summary>
	static FadeEventReceiver Fade(Transform parent, string name = "Fade")
	{
		var animator = Make(name, parent).AddComponent<Animator>();
		animator.AddEvent("FadeIn", 0.5f, "OnFadeInEnd");
		animator.AddEvent("FadeOut", 0.5f, "OnFadeOutEnd");
		// End reuses OnFadeOutEnd, so a dialog's closing clip reaches the same FadeOutCallback as
		// a fade-out.
		animator.AddEvent("End", 0.3f, "OnFadeOutEnd");
		animator.Play("FadeIn");
		// Added after the Animator, which FadeEventReceiver requires on its object.
		return animator.gameObject.AddComponent<FadeEventReceiver>();
	}

	/// <summary>
	/// Listeners are added in order and may be none, as for Language and the stage node's Button.
	/// </summary>
	static Button Button(string name, Transform parent, params Action[] onClick)
	{
		var button = Make(name, parent).AddComponent<Button>();
		foreach (var action in onClick)
		{
			button.onClick.AddListener(action);
		}
		return button;
	}

	static GameObject Make(string name, Transform parent = null, float width = 100f, float height = 100f)
	{
		var go = new GameObject(name, typeof(RectTransform));
		// A null parent leaves the object at the root; false keeps its local position, rotation
		// and scale as given.
		go.transform.SetParent(parent, false);
		((RectTransform) go.transform).sizeDelta = new Vector2(width, height);
		return go;
	}
}
