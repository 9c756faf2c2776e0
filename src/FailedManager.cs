/*
 * Runs the game-over screen: a gauge shrinks over continueTime seconds, and when it runs out the
 * continue panel hides and, unless a continue video was started, the girl is marked really dead.
 * Rewarded movie ads serve two purposes, continuing and skipping the stage, and the playContinue
 * flag tells MovieRewardCallback which one is in progress. That callback acts on AdClose only if
 * FinishedPlaying was reported first. Awake also subscribes to static MintegralManager
 * interactive-ad events and OnDestroy removes them; a dismissed interactive ad skips the stage
 * once.
 */
using System.Collections; 
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// ゲームオーバー画面のマネージャー
/// </summary>
public class FailedManager : MonoBehaviour
{
	/// <summary>シーン遷移管理</summary>
	public SceneChanger	sceneChanger;
	/// <summary>フェードイベント</summary>
	public FadeEventReceiver fadeEventReceiver;
	/// <summary>カメラ</summary>
	public Camera	canvasCamera;
	/// <summary>画像かけっこ</summary>
	public RectTransform rectangleTransform;
	/// <summary>スキップボタン</summary>
	public Button	skipButton;
	
	public Button zalraraButton;
	/// <summary>終了フラグ</summary>
	bool finishedPlayingFlag;

	/// <summary>時間ゲージ</summary>
	public RectTransform	gauge;
	/// <summary>コンティニュー表示時間</summary>
	public float	continueTime = 3.0f;
	/// <summary>コンティニュータイマー</summary>
	float	continueTimer;
	/// <summary>ゲージ横サイズ</summary>
	float	gaugeSize;
	/// <summary>コンティニュー画面</summary>
	public RectTransform	continueObj;
	/// <summary>コンティニューフラグ</summary>
	bool	isContinuePlayFinished;
	/// <summary>広告用コンティニューフラグ</summary>
	bool	playContinue;
	/// <summary>更新停止フラグ</summary>
	bool alreadyShowInUpdate;

	private bool isSkiped;

	public GameObject SkipSprite;
	public Animator skiWin;

	private void onInterActiveLoadedEvent(string adUnitId)
	{
		Debug.Log("garvotro onInterActiveLoadedEvent");
	}

	/// <summary>
	/// interActiveShow limits the analytics event to the first show reported while this screen
	/// exists.
	/// </summary>
	private void onInterActiveShownEvent(string errorMsg)
	{
		if(!interActiveShow)
		{
			interActiveShow = true;
			Umeng.Analytics.Event(Const.UM_GA_playable_show);
			Debug.Log("garvotro onInterActiveShownEvent");
		}
	}

	private void onInterActiveDismissedEvent(string errorMsg)
	{
		Debug.Log("garvotro onInterActiveDismissedEvent");
		// isSkiped makes repeated dismiss events skip the stage only once; after that, sound is
		// re-enabled and another interactive ad is requested.
		if(!isSkiped)
		{
			isSkiped = true;
			Debug.Log("garvotro onInterActiveDismissedEvent skip");
			SingletonMonoBehaviour<GameManager>.Instance.StageSkip();
			SingletonMonoBehaviour<AdManager>.Instance.enableSound();
			SingletonMonoBehaviour<AdManager>.Instance.requestMTGInteractiveAds();
		}
	}

	private void onInterActiveFailedEvent(string errorMsg)
	{
		Debug.Log("onInterActiveFailedEvent: " + errorMsg);
	}
	
	/// <summary>
	/// Raises the mouse down event.
	/// </summary>
	private void OnMouseDown()
	{
		// Unity sends OnMouseDown only to an object with a collider. The tap hides the skip sprite
		// and opens the skip window animation.
		Debug.Log("garvotro openSkip");
		OpenSkip();
		SkipSprite.gameObject.SetActive(false);
		skiWin.Play("FailAnim_skipWindowStart");
		skipClicked = true;
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// The skip sprite appears only if a movie ad is ready and the stage is skippable, and this
		// is checked just once, at Awake.
		SkipSprite.gameObject.SetActive(SingletonMonoBehaviour<AdManager>.Instance.isReadyMovieAd()
		      && SingletonMonoBehaviour<GameManager>.Instance.StageData.IsSkippable);
		skipButton.gameObject.SetActive(false);
		zalraraButton.gameObject.SetActive(false);
		// Full gauge width is read before any offset change and is used as the length the
		// countdown removes.
		gaugeSize	= gauge.rect.width;
		// When continuing is not possible, the panel is hidden but the countdown in Update still
		// runs to its end.
		if (!SingletonMonoBehaviour<GameManager>.Instance.IsContinuePossible())
		{
			Debug.Log("garvotro failedmanager IsContinuePossible");
			continueObj.gameObject.SetActive(false);
		}
		// These events are static, so the OnDestroy removals are needed to stop them calling
		// handlers on a destroyed screen.
		MintegralManager.onInterActiveLoadedEvent += onInterActiveLoadedEvent;
		MintegralManager.onInterActiveShownEvent += onInterActiveShownEvent;
		MintegralManager.onInterActiveDismissedEvent += onInterActiveDismissedEvent;
		MintegralManager.onInterActiveFailedEvent += onInterActiveFailedEvent;
	}
	
	private bool interActiveShow;

	private bool showRec;
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// Once the timer has reached continueTime, every later frame returns here and does
		// nothing.
		if(continueTimer >= continueTime)
		{
			return;
		}

		continueTimer	+= Time.deltaTime;
		// InverseLerp clamps the elapsed fraction to 0..1. For example, with continueTime 3 and
		// timer 1.5 the fraction is 0.5, so offsetMax.x becomes -0.5 * gaugeSize and half the bar
		// is gone.
		gauge.offsetMax = Vector2Extensions.SetX(gauge.offsetMax, - gaugeSize * Mathf.InverseLerp(0, continueTime, continueTimer));
		if(continueTimer < continueTime)
		{
			return;
		}

		if(!alreadyShowInUpdate)
		{
			continueObj.gameObject.SetActive(false);

			// A continue video in progress keeps the girl alive so ExecutionContinueFromFailed can
			// resume play after the ad closes.
			if(!playContinue)
			{
				GameManager.Instance.girl.GirlReallyDead();
			}

			alreadyShowInUpdate	= true;
		}
	}
	
	/// <summary>
	/// Delayshows the rectangle.
	/// </summary>
	/// <returns>The rectangle.</returns>
	private IEnumerator DelayshowRectangle()
	{
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Opens the developerstore.
	/// </summary>
	public void OpenDeveloperStore()
	{
		AnalyticsManager.DeveloperStore(SingletonMonoBehaviour<GameManager>.Instance.StageData);
		Application.OpenURL(Const.DeveloperURL);
	}
	
	/// <summary>
	/// Ons the stage select.
	/// </summary>
	public void OnStageSelect()
	{
		// No change happens here; the scene switches only when the fade receiver invokes this
		// callback after its fade-out.
		fadeEventReceiver.FadeOutCallback	= ()=>
		{
			sceneChanger.ImmidiateChangeScene("StageSelect");
		};
	}

	/// <summary>
	/// Ons the video continue click.
	/// </summary>
	public void OnVideoContinueClick()
	{
		Debug.Log("garvotro OnVideoContinueClick");
		// With no ad ready the click does nothing and playContinue keeps its value.
		if(SingletonMonoBehaviour<AdManager>.Instance.isReadyMovieAd())
		{
			playContinue	= true;
			// Registering this gameObject routes ad state changes to MovieRewardCallback.
			SingletonMonoBehaviour<AdManager>.Instance.setMovieRewardCallback(gameObject);
			SingletonMonoBehaviour<AdManager>.Instance.playMovieAd();
		}
	}

	/// <summary>
	/// Ons the retry.
	/// </summary>
	public void OnRetry()
	{
		SingletonMonoBehaviour<AdManager>.Instance.setMovieInterstitialCallback(gameObject);
		SingletonMonoBehaviour<AdManager>.Instance.showInterstitial();
		fadeEventReceiver.FadeOutCallback	= ()=>
		{
			sceneChanger.ImmidiateChangeScene("Stage");
		};
	}

	/// <summary>
	/// Opens the skip.
	/// </summary>
	public void OpenSkip()
	{
	}

	private bool skipClicked;

	/// <summary>
	/// Closes the skip.
	/// </summary>
	public void CloseSkip()
	{
		skipClicked = false;
		// Invoke finds the method by its string name, so renaming showSkipSprite would silently
		// stop the sprite returning after the 0.3 s delay.
		Invoke("showSkipSprite", 0.3f);
	}

	private void showSkipSprite()
	{
		SkipSprite.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Ons the skip.
	/// </summary>
	public void OnSkip()
	{
		if(!SingletonMonoBehaviour<AdManager>.Instance.isReadyMovieAd())
		{
			return;
		}
		
		// playContinue false marks this video as a skip, and clearing finishedPlayingFlag stops an
		// earlier finished video from counting toward this one.
		playContinue	= false;
		finishedPlayingFlag = false;
		SingletonMonoBehaviour<AdManager>.Instance.setMovieRewardCallback(gameObject);
		SingletonMonoBehaviour<AdManager>.Instance.playMovieAd();
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		MintegralManager.onInterActiveLoadedEvent -= onInterActiveLoadedEvent;
		MintegralManager.onInterActiveShownEvent -= onInterActiveShownEvent;
		MintegralManager.onInterActiveDismissedEvent -= onInterActiveDismissedEvent;
		MintegralManager.onInterActiveFailedEvent -= onInterActiveFailedEvent;
	}
	
	private bool destroyed;

	/// <summary>
	/// Intersitials the ad callback.
	/// </summary>
	/// <param name="state">State.</param>
	private void IntersitialAdCallback(AdManager.RAD_MovieStatus state)
	{
		Debug.Log("garvotro IntersitialAdCallback failedmanager");
	}
	
	/// <summary>
	/// Move the reward callback.
	/// </summary>
	/// <param name="state">State.</param>
	private void MovieRewardCallback(AdManager.RAD_MovieStatus state)
	{
		Debug.Log($"move_state_name = {state}\n");
		// Closing a video before FinishedPlaying arrives leaves both flags false, so AdClose does
		// nothing. With playContinue true, FinishedPlaying then AdClose continues the failed
		// stage; with it false, the same sequence skips the stage.
		switch(state)
		{
			case AdManager.RAD_MovieStatus.FinishedPlaying:
			if(!playContinue)
				{
					finishedPlayingFlag	= true;
				}
				else
				{
					isContinuePlayFinished	= true;
				}
			break;

			case AdManager.RAD_MovieStatus.AdClose:
				if(!playContinue)
				{
					if(finishedPlayingFlag)
					{
						SingletonMonoBehaviour<GameManager>.Instance.StageSkip();
					}
				}
				else if(isContinuePlayFinished)
				{
					SingletonMonoBehaviour<GameManager>.Instance.ExecutionContinueFromFailed();
				}
			break;

			case AdManager.RAD_MovieStatus.FailedPlaying:
			break;
		}
	}
}
