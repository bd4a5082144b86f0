/*
 * Switches the screen from English to the "test" language: its text replaces "New game", while
 * labels that are not translated keep their English.
 */
namespace Game.Tests
{
	using SolvoTix;
	using Xunit;

	public class TranslationTests : CEngineTest
	{
		[Fact]
		public void ScreenTextsFollowTheLanguageAndFallBackToEnglish()
		{
			host.Boot();
			Assert.Contains("New game", Run("screen"));

			CTranslation.Instance.ChangeLanguage("test");
			string lScreen = Run("screen");
			Assert.Contains("NEW GAME", lScreen);
			Assert.DoesNotContain("New game", lScreen);
			Assert.Contains("Load game", lScreen);
			Assert.Contains("More games", lScreen);
		}
	}
}
