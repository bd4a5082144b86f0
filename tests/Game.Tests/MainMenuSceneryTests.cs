// Job J.44 (helper EDITOR): the main menu's scenery: the camera's flight and the first-run arrow hint.
namespace Game.Tests
{
	using System.Reflection;
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;
	using Xunit;

	public class MainMenuSceneryTests : CEngineTest
	{
		[Fact]
		public void TheCameraFliesOneOfItsFlightsAndNewGamePulsesOnceTheArrowHintIsDone()
		{
			host.Boot();
			Assert.InRange(Field<int>(Object.FindObjectOfType<CCameraMovement>(), "currentAnimation"), 1, 2);
			Assert.False(NewGamePulses());

			// The pack picker's right arrow ends the arrow hint (PlayerPrefs key "1"); from the next start on, New game pulses.
			Run("click ButtonNewGame", "click ArrowRight");
			Restart();
			Assert.True(NewGamePulses());
		}

		private static bool NewGamePulses()
		{
			return Field<CScaleAnimationComponent>(Object.FindObjectOfType<CHelperMenuController>(), "buttonNewGameAnim").enabled;
		}

		private static T Field<T>(object pObject, string pName)
		{
			return (T)pObject.GetType().GetField(pName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pObject);
		}
	}
}
