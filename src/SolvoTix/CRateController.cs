using System;
using System.Globalization;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Timer of the "rate this app" menu. The deadline and the number of showings are kept in
	/// prefs, so the countdown goes on across pauses and restarts.
	/// </summary>
	public class CRateController : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Povinne. Menu manager, ktery rate menu zobrazi")]
		private CMenuManager menuManager;

		[SerializeField]
		[Tooltip("Jmeno rate menu v menu manageru")]
		private string rateMenuName = "RateMenu";

		[SerializeField]
		[Tooltip("Menu, nad kterym se rate menu smi zobrazit (prazdne = zadne otevrene menu)")]
		private string homeMenuName = string.Empty;

		[SerializeField]
		[Tooltip("Klic v player prefs")]
		private string key = "rateMenu";

		private bool running;
		private Action timerAction;
		// UTC ticks of the next showing; 0 when none is stored.
		private long deadline;
		private int shownCount;

		/// <summary>
		/// While true the menu never comes up.
		/// </summary>
		public bool IsPaused { get; set; }

		public int MaxMenuShow { get; set; }

		/// <summary>
		/// Seconds between showings.
		/// </summary>
		public long RateMenuTime { get; set; }

		/// <summary>
		/// With pPaused (the app went to the background) the countdown stops; otherwise it runs,
		/// starting a first deadline when none is stored. pOnTimer runs once when the deadline
		/// passes, before the menu is shown.
		/// </summary>
		public void StartTimer(bool pPaused, Action pOnTimer = null)
		{
			timerAction = pOnTimer;
			running = !pPaused;
			LoadState();
			if (running && deadline == 0)
			{
				SetDeadline();
			}
		}

		/// <summary>
		/// With pPostpone ("Later"), a full interval starts from now; the countdown runs either way.
		/// </summary>
		public void StartTimer2(bool pPostpone)
		{
			LoadState();
			if (pPostpone || deadline == 0)
			{
				SetDeadline();
			}
			running = true;
		}

		/// <summary>
		/// The menu is shown only over the home menu; when another menu is open the timer stops
		/// until the next StartTimer.
		/// </summary>
		private void Update()
		{
			if (!running || IsPaused || shownCount >= MaxMenuShow || DateTime.UtcNow.Ticks < deadline)
			{
				return;
			}

			running = false;
			Action action = timerAction;
			timerAction = null;
			if (action != null)
			{
				action();
			}

			if (menuManager != null && menuManager.GetActualMenu() == homeMenuName)
			{
				shownCount++;
				PlayerPrefs.SetInt(key + ".shown", shownCount);
				SetDeadline();
				menuManager.ShowMenu(rateMenuName);
			}
		}

		private void LoadState()
		{
			shownCount = PlayerPrefs.GetInt(key + ".shown", 0);
			if (!long.TryParse(CPlayerPrefsX.GetString(key + ".deadline", "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out deadline))
			{
				deadline = 0;
			}
		}

		private void SetDeadline()
		{
			deadline = DateTime.UtcNow.AddSeconds(RateMenuTime).Ticks;
			CPlayerPrefsX.SetString(key + ".deadline", deadline.ToString(CultureInfo.InvariantCulture));
		}
	}
}
