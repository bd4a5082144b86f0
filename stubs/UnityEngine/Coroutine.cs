// Stand-in for UnityEngine.Coroutine (Unity engine API), written from the project's call sites.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		#region Fields
		internal readonly MonoBehaviour owner;
		/// <summary>The enumerator given to StartCoroutine (StopCoroutine(IEnumerator) matches it).</summary>
		internal readonly IEnumerator routine;
		readonly List<IEnumerator> stack = new List<IEnumerator>();
		internal bool done;
		internal int lastStepFrame;
		internal bool waitTime;
		internal float waitUntil;
		internal bool waitEndOfFrame;
		internal Coroutine waitFor;
		#endregion

		internal Coroutine(MonoBehaviour pOwner, IEnumerator pRoutine)
		{
			owner = pOwner;
			routine = pRoutine;
			stack.Add(pRoutine);
		}

		internal void Stop()
		{
			done = true;
			stack.Clear();
		}

		/// <summary>Advances until the next yield that waits; a yielded IEnumerator runs nested at once.</summary>
		internal void Step()
		{
			lastStepFrame = Time.frameCount;
			waitTime = false;
			waitEndOfFrame = false;
			waitFor = null;
			while (!done)
			{
				IEnumerator top = stack[stack.Count - 1];
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (done) return;
				if (!moved)
				{
					stack.RemoveAt(stack.Count - 1);
					if (stack.Count == 0) done = true;
					continue;
				}
				object current = top.Current;
				WaitForSeconds seconds = current as WaitForSeconds;
				Coroutine other = current as Coroutine;
				IEnumerator nested = current as IEnumerator;
				if (seconds != null)
				{
					waitTime = true;
					waitUntil = Time.time + seconds.seconds;
					return;
				}
				if (current is WaitForEndOfFrame)
				{
					waitEndOfFrame = true;
					return;
				}
				if (other != null)
				{
					if (other.done) continue;
					waitFor = other;
					return;
				}
				if (nested != null)
				{
					stack.Add(nested);
					continue;
				}
				return;
			}
		}

		/// <summary>Whether the scheduler should step it now (pEndOfFrame: the WaitForEndOfFrame pass).</summary>
		internal bool IsDue(bool pEndOfFrame)
		{
			if (pEndOfFrame) return waitEndOfFrame;
			if (waitEndOfFrame || lastStepFrame == Time.frameCount) return false;
			if (waitFor != null) return waitFor.done;
			if (waitTime) return Time.time >= waitUntil;
			return true;
		}
	}
}
