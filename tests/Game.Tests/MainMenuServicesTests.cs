/*
 * Boots the main menu and checks three services: the rate prompt due from a stored deadline, the
 * More games button following a promo document served from a local HttpListener, and analytics
 * hits the game prints. Output swaps Console.Out for a StringWriter while an action runs and
 * restores it in a finally block, so the printed lines can be searched. Serve answers requests on
 * a background task until the listener is closed. The finally block of the promo test also clears
 * the environment variable that points the promo manager at the local server.
 */
namespace Game.Tests
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	using System.Threading.Tasks;
	using SolvoTix;
	using UnityEngine;
	using Xunit;

	public class MainMenuServicesTests : CEngineTest
	{
		[Fact]
		public void TheRatePromptComesUpOverTheHomeMenuOnceItsHoursHavePassed()
		{
			// A deadline stored by an earlier run that has passed.
			PlayerPrefs.SetString("rateMenu.deadline", "1");
			host.Boot();
			Assert.Contains("[ButtonLater]", Run("screen"));
			Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=", Output(() => Run("click ButtonRate")));
			string lScreen = Run("click ButtonLater", "screen");
			Assert.Contains("[ButtonOptions]", lScreen);
			Assert.DoesNotContain("[ButtonLater]", lScreen);

			// After Later, a restart must not bring the prompt back.
			Restart();
			Assert.DoesNotContain("[ButtonLater]", Run("screen"));
		}

		[Fact]
		public void MoreGamesOpensThePageOfTheAppThePromoDocumentNames()
		{
			int lPort;
			// Port 0 lets the system pick a free loopback port, which is released so HttpListener
			// can take it.
			TcpListener lFree = new TcpListener(IPAddress.Loopback, 0);
			lFree.Start();
			lPort = ((IPEndPoint)lFree.LocalEndpoint).Port;
			lFree.Stop();
			string lRoot = "http://127.0.0.1:" + lPort + "/";
			HttpListener lServer = new HttpListener();
			lServer.Prefixes.Add(lRoot);
			lServer.Start();
			Task.Run(() => Serve(lServer, "<xml><list><app><name>Other</name><bundleid>com.example.other</bundleid><urlMoreGames>" + lRoot
				+ "more</urlMoreGames><image>icon.png</image></app></list></xml>"));
			try
			{
				Environment.SetEnvironmentVariable(CPromoManager.C_URL_VARIABLE, lRoot + "promo.xml");
				host.Boot();
				// Polls up to 500 times, 10 ms and one frame each, about five seconds, until the
				// promo document is read.
				for (int i = 0; i < 500 && CPromoManager.Instance.PromoAppInfo == null; i++)
				{
					Thread.Sleep(10);
					host.Frames(1);
				}
				Assert.Contains("Application.OpenURL: " + lRoot + "more", Output(() => Run("click ButtonMoreGames")));
			}
			finally
			{
				Environment.SetEnvironmentVariable(CPromoManager.C_URL_VARIABLE, null);
				lServer.Close();
			}
		}

		[Fact]
		public void TheFirstStartAndEachMenuShownReachTheAnalytics()
		{
			string lHits = Output(() =>
			{
				host.Boot();
				Run("click ButtonOptions");
			});
			Assert.Contains("[GoogleAnalytics] Event: category=TechnicalFlow, action=The first hit", lHits);
			Assert.Contains("[GoogleAnalytics] Screen: MainMenu", lHits);
			Assert.Contains("[GoogleAnalytics] Screen: OptionsMenu", lHits);
		}

		/// <summary>Answers with a 1x1 PNG for the image and the document for anything else, until closed.</summary>
		internal static void Serve(HttpListener pServer, string pDocument)
		{
			// The loop ends only when GetContext or the write throws after Close; the filtered
			// catch swallows those exceptions so the task finishes quietly.
			try
			{
				while (true)
				{
					HttpListenerContext lContext = pServer.GetContext();
					// Requests for a .png path get the image; any other path gets the promo
					// document.
					byte[] lBody = lContext.Request.Url.AbsolutePath.EndsWith(".png")
						? Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==")
						: Encoding.UTF8.GetBytes(pDocument);
					lContext.Response.OutputStream.Write(lBody, 0, lBody.Length);
					lContext.Response.Close();
				}
			}
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
			{
			}
		}

		/// <summary>What the game printed while pAction ran.</summary>
		private static string Output(Action pAction)
		{
			TextWriter lStdout = Console.Out;
			StringWriter lOut = new StringWriter();
			Console.SetOut(lOut);
			try
			{
				pAction();
			}
			finally
			{
				// Restored in finally so a failing action does not leave later output captured.
				Console.SetOut(lStdout);
			}
			return lOut.ToString();
		}
	}
}
