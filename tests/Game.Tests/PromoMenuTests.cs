// Job I.36 (helper MENUSADS): the promo dialog that comes in game in place of every so many ads.
namespace Game.Tests
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	using System.Threading.Tasks;
	using CraftingDead;
	using SolvoTix;
	using Xunit;

	public class PromoMenuTests : CInGameTest, IDisposable
	{
		/// <summary>Frames of one interval between ads (5 s) and a little more.</summary>
		private const int C_INTERVAL = 160;

		private readonly HttpListener server = new HttpListener();
		private readonly string root;
		private readonly StringWriter log = new StringWriter();
		private readonly TextWriter stdout = Console.Out;

		/// <summary>
		/// Serves on this machine a promo document of one app, with settings that show the promo in
		/// place of every second ad, 5 s apart.
		/// </summary>
		public PromoMenuTests()
		{
			TcpListener lFree = new TcpListener(IPAddress.Loopback, 0);
			lFree.Start();
			root = "http://127.0.0.1:" + ((IPEndPoint)lFree.LocalEndpoint).Port + "/";
			lFree.Stop();
			server.Prefixes.Add(root);
			server.Start();
			string lDocument = "<xml><list><app><name>Other</name><bundleid>com.example.other</bundleid><urlMoreGames>" + root
				+ "more</urlMoreGames><image>icon.png</image></app></list><settings>{\"minimalSecondsBetweenAds\":5,\"promoShowAfterAdd\":1}</settings></xml>";
			Task.Run(() => MainMenuServicesTests.Serve(server, lDocument));
			Environment.SetEnvironmentVariable(CPromoManager.C_URL_VARIABLE, root + "promo.xml");
			Console.SetOut(log);
		}

		[Fact]
		public void AfterAnAdThePromoPausesTheGameAndItsInstallButtonOpensTheAppsPage()
		{
			NewWorld("Promo");
			Assert.True(FramesUntil(() => game.commercialBreakScreen.gameObject.activeSelf, C_INTERVAL));
			Assert.True(FramesUntil(() => game.inGameManager.GetActualMenu() == "PromoMenu", 2 * C_INTERVAL));
			Assert.True(game.paused);
			Assert.Contains("Banner YOUR_ADMOB_BANNER_UNIT_ID hidden", log.ToString());
			Assert.Contains("Install Other", Run("screen"));

			Run("click ButtonInstall");
			Assert.Contains("Application.OpenURL: " + root + "more", log.ToString());
			Run("click ButtonBack");
			Assert.False(game.paused);
			Assert.Equal(2, log.ToString().Split("Banner YOUR_ADMOB_BANNER_UNIT_ID shown").Length - 1);
			// The count starts again: an ad comes next.
			Assert.True(FramesUntil(() => game.commercialBreakScreen.gameObject.activeSelf, C_INTERVAL));
		}

		[Fact]
		public void TheDebugSwitchOfThePromoLeavesOnlyAds()
		{
			CConfigDebug.Instance.noShowPromo = true;
			try
			{
				NewWorld("NoPromo");
				for (int i = 0; i < 2; i++)
				{
					Assert.True(FramesUntil(() => game.commercialBreakScreen.gameObject.activeSelf, C_INTERVAL));
					Assert.True(FramesUntil(() => !game.commercialBreakScreen.gameObject.activeSelf, 80));
				}
				Assert.NotNull(CPromoManager.Instance.PromoAppInfo);
				Assert.DoesNotContain("PromoMenu", log.ToString());
			}
			finally
			{
				CConfigDebug.Instance.noShowPromo = false;
			}
		}

		/// <summary>Runs frames until pCondition holds, at most pFrames; the promo's fetches get the time they take.</summary>
		private bool FramesUntil(Func<bool> pCondition, int pFrames)
		{
			for (int i = 0; i < pFrames; i++)
			{
				if (pCondition())
				{
					return true;
				}
				if (CPromoManager.Instance.PromoAppInfo == null)
				{
					Thread.Sleep(10);
				}
				host.Frames(1);
			}
			return pCondition();
		}

		public new void Dispose()
		{
			Console.SetOut(stdout);
			Environment.SetEnvironmentVariable(CPromoManager.C_URL_VARIABLE, null);
			server.Close();
			base.Dispose();
		}
	}
}
