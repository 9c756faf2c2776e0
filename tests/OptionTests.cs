/*
 * Checks the Option scene, purchases and the ReviewDialog scene through host clicks and keys.
 * Results are read back from PlayerPrefs, the printed log and the loaded scenes. Restart keeps
 * saved data, so a setting saved before it shows whether the next start reads it back.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OptionTests : GameTest
{
	[Fact]
	public void SoundOffIsSavedOnCloseAndReadBackAtTheNextStart()
	{
		Run("click Settings", "show Version");
		Assert.Equal(Application.version, Find<Text>("Version").text);
		Run("click SoundOn");
		Assert.True(SoundManager.Instance.bgmSource.mute);
		Run("click Close", "wait 0.5");
		Assert.Null(SceneManager.GetSceneByName("Option").name);
		// The next start reads the saved sound setting: EnabledSound is false and sound effects
		// start muted.
		Restart();
		Assert.False(SoundManager.Instance.EnabledSound);
		Assert.True(SoundManager.Instance.seSource.mute);
	}

	[Fact]
	public void LanguageCyclesAndANewOneIsSavedAndReloadsTheStageSelect()
	{
		Run("click Settings");
		var text = Find<Text>("LanguageText");
		Assert.Equal("English", text.text);
		// Each click steps to the next language and wraps from English back to Simplified Chinese.
		foreach (var name in new[] { "简体中文", "繁體中文", "日本語", "English", "简体中文" })
		{
			Run("click Language");
			Assert.Equal(name, text.text);
		}
		var mark = Mark;
		// Closing saves the last choice, ChineseSimplified, and reloads the stage select. The
		// share text is then in that language.
		Run("click Close", "wait 1.5");
		Assert.Equal((int) LanguageDataType.ChineseSimplified, PlayerPrefs.GetInt(Const.LanguageDataTypeTag));
		Assert.Contains("[Scene] StageSelect loaded", Since(mark));
		Assert.StartsWith("我通关了萝卜第12关", Const.ShareText(12));
	}

	[Fact]
	public void UnchangedLanguageOnlyClosesAndPrivacyOpensItsPage()
	{
		Run("click Settings", "click Privacy", "key Escape", "wait 0.5");
		Assert.Contains("[Application] OpenURL " + Const.ZalraraPrivacyPolicy, Output);
		Assert.Null(SceneManager.GetSceneByName("Option").name);
		Assert.DoesNotContain("StageSelect loaded", Output.Substring(Output.IndexOf("Option loaded")));
		// GetInt with -1 as the default stays negative, so no language was saved when it did not
		// change.
		Assert.False(PlayerPrefs.GetInt(Const.LanguageDataTypeTag, -1) >= 0);
	}

	[Fact]
	public void PurchasesChangeNothingUnpaidAndTurnAdsOffWhenPaid()
	{
		Run("click Settings");
		var option = Object.FindObjectOfType<OptionManager>();
		// While unpaid, the purchase calls from both screens fail and print the decline, and NoAds
		// stays 0.
		option.OnPurchaseClicked("no_ad01");
		StageSelectManager.Instance.OnPurchaseClicked("no_ad01");
		Assert.Contains("OnPurchaseFailed  item = no_ad01reason =PaymentDeclined", Output);
		Assert.Equal(0, PlayerPrefs.GetInt(Const.NoAds));
		Assert.False(Ads.NoAds);

		UnityPurchasing.paid = true;
		var mark = Mark;
		// Once paid, the same call saves NoAds as 1 and hides the banner at once.
		option.OnPurchaseClicked("no_ad01");
		Assert.Equal(1, PlayerPrefs.GetInt(Const.NoAds));
		Assert.True(Ads.NoAds);
		Assert.Contains("[GarvoTro] banner hidden", Since(mark));
	}

	[Fact]
	public void StageSelectPurchaseWhenPaidSavesNoAds()
	{
		UnityPurchasing.paid = true;
		StageSelectManager.Instance.OnPurchaseClicked("no_ad01");
		Assert.Equal(1, PlayerPrefs.GetInt(Const.NoAds));
		Assert.True(Ads.NoAds);
		Assert.False(StageSelectManager.Instance.noAdsBtn.activeSelf);
	}

	[Fact]
	public void PurchaseManagerStartsTheStoreAndItsPurchaseFailsUnpaid()
	{
		Assert.Contains("garvotro : purch PASS", Output);
		Run("click Purchase");
		Assert.Contains("[Store] purchase of no_ad01 declined", Output);
		Assert.Equal(0, PlayerPrefs.GetInt(Const.NoAds));
	}

	[Theory]
	[InlineData("click Yes", true)]
	[InlineData("click No", false)]
	[InlineData("key Escape", false)]
	public void ReviewAnswerIsRecordedAndClosingGoesToTheStageSelect(string answer, bool opensStore)
	{
		// Escape counts as a no answer: only Yes opens the store link. Every answer stores the app
		// version under ReviewDisableTag and logs an event for stage 1.
		Run("click Stage1", "wait 1", "add Success", "add ReviewDialog", answer);
		Assert.Contains("[Umeng] review_" + (opensStore ? "yes" : "no") + "_stage1", Output);
		Assert.Equal(Application.version, PlayerPrefs.GetString(Const.ReviewDisableTag));
		Assert.Equal(opensStore, Output.Contains("OpenURL " + Const.ReviewURL));
		var mark = Mark;
		Run("wait 0.5");
		Assert.Contains("[Scene] ReviewDialog unloaded", Since(mark));
		Assert.Contains("[Scene] StageSelect loaded", Since(mark));
	}
}
