using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// レビューダイアログ
/// </summary>
public class ReviewDialogManager : MonoBehaviour
{
	/// <summary>キャンバスアニメーター</summary>
	public Animator canvasAnimator;

	/// <summary>フェードイベント</summary>
	public FadeEventReceiver fadeEventReceiver;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		fadeEventReceiver.FadeOutCallback	= ()=>
		{
			// The dialog is unloaded first, then the stage select transition is handed to
			// SuccessManager.
			SceneManager.UnloadScene("ReviewDialog");
			SingletonMonoBehaviour<SuccessManager>.Instance.ChangeSceneStageSelect();
		};
	}

	/// <summary>
	/// Review the specified enabled.
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> enabled.</param>
	public void Review(bool enabled)
	{
		AnalyticsManager.Review(SingletonMonoBehaviour<GameManager>.Instance.StageData, enabled);
		// The app version is stored under the review tag for either answer.
		DataManager.Save(Const.ReviewDisableTag, Application.version);
		if(enabled)
		{
			Application.OpenURL(Const.ReviewURL);
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// Escape counts as declining: the answer is recorded without opening the review page.
		if( Input.GetKeyDown(KeyCode.Escape) == true )
		{
			Review(false);
			canvasAnimator.SetTrigger("End");
		}
	}
}
