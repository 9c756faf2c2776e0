/*
 * Checks how blocks in a Stage scene change the girl's values. Slip swaps in its own values and
 * restores hers on exit, and a block fires once until the girl leaves. Colliders other than the
 * girl are ignored, and Roughness varies the power of each climb.
 */
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	static Girl Girl => GameManager.Instance.girl;

	[Fact]
	public void SlipSwapsTheGirlsValuesInAndRestoresThemOnExit()
	{
		Run("load Stage", "enter Slip");
		// -9.81f * 0.5f is the halved gravity, -4.905.
		Assert.Equal((-9.81f * 0.5f, 5f, 0f, 5f, 0f), (Girl.gravity, Girl.power, Girl.withstandTime, Girl.fatiguePower, Girl.fatigueWithstandTime));
		Run("exit Slip");
		Assert.Equal((-9.81f, 10f, 1f, 3f, 0.5f), (Girl.gravity, Girl.power, Girl.withstandTime, Girl.fatiguePower, Girl.fatigueWithstandTime));
	}

	[Fact]
	public void ABlockFiresOnceUntilTheGirlLeaves()
	{
		// The second enter while inside does nothing, so the single exit brings power back to 10.
		Run("load Stage", "enter Slip", "enter Slip", "exit Slip");
		Assert.Equal(10f, Girl.power);
		Run("enter Item", "key Space");
		Assert.Equal(10f, Girl.Climb());
	}

	[Fact]
	public void OnlyTheGirlStartsAndEndsABlock()
	{
		Run("load Stage", "exit Slip");
		Assert.Equal((-9.81f, 10f, 1f), (Girl.gravity, Girl.power, Girl.withstandTime));
		var slip = GameObject.Find("Slip");
		var other = new GameObject("Other").AddComponent<Collider>();
		// An enter and exit from a collider that is not the girl leave the block untouched. Her
		// later enter still takes effect, and her exit restores the defaults.
		slip.SendMessage("OnTriggerEnter", other);
		Run("enter Slip");
		Assert.Equal(5f, Girl.power);
		slip.SendMessage("OnTriggerExit", other);
		Run("enter Slip", "exit Slip");
		Assert.Equal((-9.81f, 10f, 1f), (Girl.gravity, Girl.power, Girl.withstandTime));
	}

	[Fact]
	public void RoughnessChangesThePowerOfEachClimbAndResetsIt()
	{
		Run("load Stage", "enter Roughness", "key Space");
		Assert.Contains("Girl climbs with power 5", Output);
		// After the key's climb at power 5, direct climbs give about 11 and then 5 again until
		// exit resets power to 10.
		Assert.Equal(11f, Girl.Climb(), 3);
		Assert.Equal(5f, Girl.Climb());
		Run("exit Roughness");
		Assert.Equal(10f, Girl.Climb());
	}

	[Fact]
	public void ShareTextIsInTheCurrentLanguageWithBothLinks()
	{
		Assert.Equal("I cleared radish stage 12! iOS: " + Const.ShareURLiOS + " Android: " + Const.ShareURLAndroid, Const.ShareText(12));
		Application.systemLanguage = SystemLanguage.Japanese;
		LanguageManager.Instance.UpdateLang();
		Assert.StartsWith("ダイコンステージ12をクリア！", Const.ShareText(12));
		// A saved language takes precedence over the system language.
		DataManager.Save(Const.LanguageDataTypeTag, (int) LanguageDataType.ChineseTraditional);
		LanguageManager.Instance.UpdateLang();
		Assert.StartsWith("我通關了蘿蔔第12關", Const.ShareText(12));
	}
}
