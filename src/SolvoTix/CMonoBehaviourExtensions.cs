using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Timers run as coroutines on their owner, and a reference check, for any MonoBehaviour.
	/// </summary>
	public static class CMonoBehaviourExtensions
	{
		/// <summary>
		/// Restartable timers by owner and action; only touched on the main thread.
		/// </summary>
		private static readonly Dictionary<(MonoBehaviour, Action), IEnumerator> restartableTimers = new Dictionary<(MonoBehaviour, Action), IEnumerator>();

		/// <summary>
		/// Runs pAction once after pDelay seconds. With pRestart, a pending timer of the same owner
		/// and action is stopped first, so the delay counts again from now. Returns the started
		/// enumerator, which StopCoroutine accepts.
		/// </summary>
		public static IEnumerator Timer(this MonoBehaviour pOwner, Action pAction, float pDelay, bool pRestart = false)
		{
			return Start(pOwner, pAction, pRestart, OneShot(pOwner, pAction, pDelay, pRestart));
		}

		/// <summary>
		/// Runs pAction after pDelay seconds and then every pRepeatInterval seconds, as long as the
		/// owner's coroutines run.
		/// </summary>
		public static IEnumerator Timer(this MonoBehaviour pOwner, Action pAction, float pDelay, float pRepeatInterval, bool pRestart)
		{
			return Start(pOwner, pAction, pRestart, Repeating(pAction, pDelay, pRepeatInterval));
		}

		/// <summary>
		/// Logs an error, with the owner as context, when pObject is not assigned.
		/// </summary>
		public static void IsAssigned(this MonoBehaviour pOwner, UnityEngine.Object pObject)
		{
			CAssert.IsAssigned(pObject, pOwner);
		}

		private static IEnumerator Start(MonoBehaviour pOwner, Action pAction, bool pRestart, IEnumerator pRoutine)
		{
			if (pRestart)
			{
				(MonoBehaviour, Action) key = (pOwner, pAction);
				IEnumerator pending;
				if (restartableTimers.TryGetValue(key, out pending))
				{
					pOwner.StopCoroutine(pending);
				}
				restartableTimers[key] = pRoutine;
			}
			pOwner.StartCoroutine(pRoutine);
			return pRoutine;
		}

		private static IEnumerator OneShot(MonoBehaviour pOwner, Action pAction, float pDelay, bool pRestart)
		{
			yield return new WaitForSeconds(pDelay);
			if (pRestart)
			{
				restartableTimers.Remove((pOwner, pAction));
			}
			pAction();
		}

		private static IEnumerator Repeating(Action pAction, float pDelay, float pRepeatInterval)
		{
			yield return new WaitForSeconds(pDelay);
			while (true)
			{
				pAction();
				yield return new WaitForSeconds(pRepeatInterval);
			}
		}
	}
}
