using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Fetches the promo document (promoted apps and online settings) over HTTP, at most once per
	/// hit period; in between, the last document kept in prefs is used. The address comes from the
	/// PROMO_URL environment variable.
	/// </summary>
	[CSingleton(true)]
	public class CPromoManager : CSingleton<CPromoManager>
	{
		/// <summary>
		/// The promoted app, with its image loaded.
		/// </summary>
		public class AppInfo
		{
			public string Name { get; private set; }

			public Texture2D Image { get; private set; }

			public string MoreGamesUrl { get; private set; }

			public AppInfo(string pName, Texture2D pImage, string pMoreGamesUrl)
			{
				Name = pName;
				Image = pImage;
				MoreGamesUrl = pMoreGamesUrl;
			}
		}

		/// <summary>
		/// The parsed promo document.
		/// </summary>
		public class Response
		{
			public interface Parser
			{
				/// <summary>
				/// Null when the document cannot be used.
				/// </summary>
				Response ParseResponse(string pResponse);
			}

			/// <summary>
			/// One app entry as the document gives it; imageName is relative to the document's
			/// address, or absolute.
			/// </summary>
			public class AppInfo
			{
				public readonly string name;
				public readonly string bundleName;
				public readonly string url;
				public readonly string urlMoreGames;
				public readonly string imageName;

				public AppInfo(string pName, string pBundleName, string pUrl, string pUrlMoreGames, string pImageName)
				{
					name = pName;
					bundleName = pBundleName;
					url = pUrl;
					urlMoreGames = pUrlMoreGames;
					imageName = pImageName;
				}
			}

			public readonly List<AppInfo> appInfos = new List<AppInfo>();

			public string settingsJson;
		}

		public const string C_URL_VARIABLE = "PROMO_URL";
		public const string C_DEFAULT_URL = "http://localhost:8765/promo.xml";

		private const string C_RESPONSE_KEY = "CPromoManager.response";
		private const string C_HIT_TIME_KEY = "CPromoManager.hitTime";
		private const string C_INSTALLING_KEY = "CPromoManager.installing.";

		private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private Response.Parser parser;
		private int hitPeriodHours;
		private bool refreshing;
		private readonly List<Action> finishedActions = new List<Action>();
		private string promoBundleName;

		/// <summary>
		/// Null while there is no app to promote.
		/// </summary>
		public AppInfo PromoAppInfo { get; private set; }

		private static string promoUrl
		{
			get
			{
				string url = Environment.GetEnvironmentVariable(C_URL_VARIABLE);
				return string.IsNullOrEmpty(url) ? C_DEFAULT_URL : url;
			}
		}

		public void SetResponseParser(Response.Parser pParser)
		{
			parser = pParser;
		}

		public void SetHitPeriodHours(int pHours)
		{
			hitPeriodHours = pHours;
		}

		/// <summary>
		/// pOnFinished runs on the main thread when the refresh ends, whether it succeeded or not.
		/// </summary>
		public void RefreshInfo(Action pOnFinished)
		{
			if (pOnFinished != null)
			{
				finishedActions.Add(pOnFinished);
			}
			if (!refreshing)
			{
				refreshing = true;
				StartCoroutine(Refresh());
			}
		}

		/// <summary>
		/// The user went to install the promoted app, so later refreshes promote another one.
		/// </summary>
		public void SetAppInstalling()
		{
			if (promoBundleName != null)
			{
				CPlayerPrefsX.SetBool(C_INSTALLING_KEY + promoBundleName, true);
			}
		}

		private IEnumerator Refresh()
		{
			string document = null;
			bool fetched = false;
			if (WithinHitPeriod())
			{
				document = CPlayerPrefsX.GetString(C_RESPONSE_KEY, string.Empty);
			}
			if (string.IsNullOrEmpty(document))
			{
				Task<string> request = Fetch(() => httpClient.GetStringAsync(promoUrl));
				while (!request.IsCompleted)
				{
					yield return null;
				}
				if (request.Status == TaskStatus.RanToCompletion)
				{
					document = request.Result;
					fetched = true;
				}
				else
				{
					CDebug.LogWarning("Promo info not loaded from " + promoUrl + ": " + FailureText(request));
				}
			}

			Response response = document != null && parser != null ? parser.ParseResponse(document) : null;
			if (response != null)
			{
				if (fetched)
				{
					CPlayerPrefsX.SetString(C_RESPONSE_KEY, document);
					CPlayerPrefsX.SetString(C_HIT_TIME_KEY, DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture));
				}
				CSingleton<COnlineSettings>.Instance.SetSettingsJson(response.settingsJson);
				IEnumerator loading = LoadPromoApp(response);
				while (loading.MoveNext())
				{
					yield return loading.Current;
				}
			}

			refreshing = false;
			Action[] actions = finishedActions.ToArray();
			finishedActions.Clear();
			foreach (Action action in actions)
			{
				action();
			}
		}

		/// <summary>
		/// A request that cannot even start (for example a malformed address) becomes a failed task.
		/// </summary>
		private static Task<T> Fetch<T>(Func<Task<T>> pRequest)
		{
			try
			{
				return pRequest();
			}
			catch (Exception ex)
			{
				return Task.FromException<T>(ex);
			}
		}

		private static string FailureText(Task pRequest)
		{
			return pRequest.Exception != null ? pRequest.Exception.GetBaseException().Message : "timed out";
		}

		private bool WithinHitPeriod()
		{
			long ticks;
			if (!long.TryParse(CPlayerPrefsX.GetString(C_HIT_TIME_KEY, "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks) || ticks <= 0)
			{
				return false;
			}
			TimeSpan sinceHit = DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc);
			return sinceHit >= TimeSpan.Zero && sinceHit.TotalHours < hitPeriodHours;
		}

		/// <summary>
		/// Promotes the first app that is neither this app nor one the user went to install. Its
		/// image is downloaded unless the same app is already promoted.
		/// </summary>
		private IEnumerator LoadPromoApp(Response pResponse)
		{
			Response.AppInfo app = pResponse.appInfos.Find(a => a.bundleName != Application.identifier && !CPlayerPrefsX.GetBool(C_INSTALLING_KEY + a.bundleName, false));
			if (app == null)
			{
				PromoAppInfo = null;
				promoBundleName = null;
				yield break;
			}
			if (PromoAppInfo != null && promoBundleName == app.bundleName)
			{
				yield break;
			}

			Task<byte[]> request = Fetch(() => httpClient.GetByteArrayAsync(new Uri(new Uri(promoUrl), app.imageName)));
			while (!request.IsCompleted)
			{
				yield return null;
			}
			Texture2D image = new Texture2D(2, 2);
			if (request.Status != TaskStatus.RanToCompletion || !image.LoadImage(request.Result))
			{
				CDebug.LogWarning("Promo image " + app.imageName + " not loaded");
				PromoAppInfo = null;
				promoBundleName = null;
				yield break;
			}
			PromoAppInfo = new AppInfo(app.name, image, app.urlMoreGames);
			promoBundleName = app.bundleName;
		}
	}
}
