// Job I.35 (helper MENUSADS): the banner above the HUD and the interstitial after a 3-2-1 commercial break.
namespace Game.Tests
{
	using System;
	using System.IO;
	using CraftingDead;
	using UnityEngine;
	using UnityEngine.UI;
	using Xunit;

	/// <summary>
	/// These tests read the console output, where the ad calls print their lines, and step one
	/// frame at a time to catch the countdown and the break screen.
	/// </summary>
	public class BannerAndInterstitialAdTests : CInGameTest, IDisposable
	{
		/// <summary>Frames of one interval between ads (5 s) and a little more.</summary>
		private const int C_INTERVAL = 160;

		private readonly StringWriter log = new StringWriter();
		private readonly TextWriter stdout = Console.Out;

		/// <summary>
		/// The stored settings ask for 5 s between ads and a start after 1 s. Output is redirected
		/// before any boot, so the first banner line is captured.
		/// </summary>
		public BannerAndInterstitialAdTests()
		{
			// The promo document of an earlier fetch, kept in the prefs: its settings set the ad timings.
			PlayerPrefs.SetString("CPromoManager.response", "<xml><list/><settings>{\"minimalSecondsBetweenAds\":5,\"startAfterTime\":1}</settings></xml>");
			PlayerPrefs.SetString("CPromoManager.hitTime", DateTime.UtcNow.Ticks.ToString());
			Console.SetOut(log);
		}

		private GameObject commercialBreak
		{
			get { return game.commercialBreakScreen.gameObject; }
		}

		private GameObject bannerBackground
		{
			get { return game.hudMenu.transform.Find("BannerBackground").gameObject; }
		}

		[Fact]
		public void TheBannerMovesTheHudDownAndEachInterstitialComesAfterACountdownThatPausesTheGame()
		{
			NewWorld("Ads");
			Assert.Contains("[GoogleMobileAds] Banner YOUR_ADMOB_BANNER_UNIT_ID shown at Top", log.ToString());
			// 50 dp at 96 dpi is 30 px of the 720 px screen; the HUD's reference height is 768.
			Assert.Equal(-32f, ((RectTransform)game.hudMenu.transform).offsetMax.y, 3);
			Assert.True(bannerBackground.activeSelf);

			Assert.True(FramesUntil(() => commercialBreak.activeSelf, C_INTERVAL));
			Assert.True(game.paused);
			// On the first frame the break screen is active, its number already reads 2.
			Assert.Equal("2", commercialBreak.transform.Find("Number").GetComponent<Text>().text);
			Assert.DoesNotContain("[ButtonPause]", Run("screen"));
			Assert.True(FramesUntil(() => commercialBreak.transform.Find("Number").GetComponent<Text>().text == "1", 40));
			Assert.DoesNotContain("Interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown", log.ToString());

			// The interstitial line appears only once the break closes, and then the game is
			// unpaused and the pause button is back.
			Assert.True(FramesUntil(() => !commercialBreak.activeSelf, 40));
			Assert.Contains("Interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown", log.ToString());
			Assert.False(game.paused);
			Assert.Contains("[ButtonPause]", Run("screen"));
			// And again after the next interval.
			Assert.True(FramesUntil(() => commercialBreak.activeSelf, C_INTERVAL));

			// The main menu stops the ads.
			Assert.True(FramesUntil(() => !commercialBreak.activeSelf, 80));
			Run("click ButtonPause", "click ButtonMainMenu");
			Assert.Contains("Banner YOUR_ADMOB_BANNER_UNIT_ID hidden", log.ToString());
			// Counting the interstitial lines before and after two more intervals shows that none
			// follows once the main menu is open.
			int lShown = Count(log.ToString(), "Interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown");
			Run("frames " + 2 * C_INTERVAL);
			Assert.Equal(lShown, Count(log.ToString(), "Interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown"));
		}

		[Fact]
		public void NoBreakInterruptsAPausedGameOrTheInventory()
		{
			NewWorld("Menus");
			Run("click ButtonPause");
			Assert.False(FramesUntil(() => commercialBreak.activeSelf, 2 * C_INTERVAL));
			Run("click ButtonBackToGame", "click ButtonInventory");
			// The open inventory counts as the CrossMenu. While it or the pause screen is open,
			// two full intervals pass without a break.
			Assert.Equal("CrossMenu", game.inGameManager.GetActualMenu());
			Assert.False(FramesUntil(() => commercialBreak.activeSelf, 2 * C_INTERVAL));
			Assert.DoesNotContain("Interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown", log.ToString());

			Run("click ButtonBack");
			Assert.True(FramesUntil(() => commercialBreak.activeSelf, C_INTERVAL));
		}

		[Fact]
		public void AdsTurnedOffOnlineShowNeitherBannerNorBreak()
		{
			// This settings document replaces the one the constructor stored: it turns ads off and
			// gives no start time.
			PlayerPrefs.SetString("CPromoManager.response", "<xml><list/><settings>{\"minimalSecondsBetweenAds\":5,\"adsEnabled\":false}</settings></xml>");
			NewWorld("NoAds");
			Assert.False(FramesUntil(() => commercialBreak.activeSelf, 2 * C_INTERVAL));
			Assert.DoesNotContain("Banner", log.ToString());
			Assert.False(bannerBackground.activeSelf);
		}

		[Fact]
		public void TheDebugSwitchOfTheBannerLeavesTheInterstitials()
		{
			// The flag is on the shared debug instance, so the finally block restores it even when
			// an assertion fails.
			CConfigDebug.Instance.noShowBanner = true;
			try
			{
				NewWorld("NoBanner");
				Assert.True(FramesUntil(() => commercialBreak.activeSelf, 2 * C_INTERVAL));
				Assert.DoesNotContain("Banner", log.ToString());
				Assert.False(bannerBackground.activeSelf);
			}
			finally
			{
				CConfigDebug.Instance.noShowBanner = false;
			}
		}

		[Fact]
		public void TheDebugSwitchOfTheInterstitialsKeepsTheBannerAwayToo()
		{
			CConfigDebug.Instance.noShowInterstitialAds = true;
			try
			{
				NewWorld("NoInterstitials");
				Assert.False(FramesUntil(() => commercialBreak.activeSelf, 2 * C_INTERVAL));
				Assert.DoesNotContain("Banner", log.ToString());
				Assert.False(bannerBackground.activeSelf);
			}
			finally
			{
				CConfigDebug.Instance.noShowInterstitialAds = false;
			}
		}

		/// <summary>Runs frames until pCondition holds, at most pFrames; whether it came to hold.</summary>
		private bool FramesUntil(Func<bool> pCondition, int pFrames)
		{
			// The condition is checked before each frame, so one that already holds costs no
			// frame. With pFrames 40, up to 40 frames run and the condition is checked 41 times.
			for (int i = 0; i < pFrames; i++)
			{
				if (pCondition())
				{
					return true;
				}
				host.Frames(1);
			}
			return pCondition();
		}

		private static int Count(string pText, string pPart)
		{
			// Splitting on the part gives one piece more than it has occurrences: a text holding
			// it twice splits into 3 pieces, giving 2, and an empty text gives 0.
			return pText.Split(pPart).Length - 1;
		}

		/// <summary>
		/// Hides the base Dispose. Console output is restored first, then the base shuts the host
		/// down and checks the logged errors.
		/// </summary>
		public new void Dispose()
		{
			Console.SetOut(stdout);
			base.Dispose();
		}
	}
}
