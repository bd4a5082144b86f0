/*
 * Routes work between Unity's main thread and one CAsyncThread worker. Awake records the current
 * thread id, so inMainThread compares against the thread that created the component. Work for the
 * main thread waits in a locked queue that Update drains each frame, and async work goes to the
 * worker. StartAsyncThread must run before queued async work executes.
 */
using System;
using System.Threading;
using System.Collections.Generic;

using UnityEngine;

namespace SolvoTix
{
	public class CThreadController : MonoBehaviour
	{
		public bool inMainThread { get { return Thread.CurrentThread.ManagedThreadId == mainThreadId; } }

		private CAsyncThread asyncThread;
		private int mainThreadId;

		private readonly Queue<Action> mainThreadQueue = new Queue<Action>();

		private void Awake()
		{
			mainThreadId = Thread.CurrentThread.ManagedThreadId;
			asyncThread = new CAsyncThread();
		}

		public CThreadController StartAsyncThread()
		{
			asyncThread.StartAsyncThread();
			return this;
		}

		public CThreadController StopAsyncThread()
		{
			asyncThread.StopAsyncThread();
			return this;
		}

		private void Update()
		{
			// Dequeues under the lock but runs each action outside it, so an action can queue more
			// main-thread work without deadlock, and that work runs in this same Update.
			while(true)
			{
				Action mainThreadAction;
				lock (mainThreadQueue)
				{
					if(mainThreadQueue.Count == 0)
					{
						break;
					}
					mainThreadAction = mainThreadQueue.Dequeue();
				}

				mainThreadAction();
			}
		}

		/// <summary>
		/// On the main thread the action runs at once; from any other thread it waits for a later
		/// Update.
		/// </summary>
		public void InvokeMain(Action pAction)
		{
			if(inMainThread)
			{
				pAction();
			}
			else
			{
				AddToMainThread(pAction);
			}
		}

		/// <summary>
		/// When called off the main thread, including from the worker itself, the action runs
		/// immediately on the calling thread instead of being queued.
		/// </summary>
		public void InvokeAsync(Action pAction)
		{
			if(inMainThread)
			{
				asyncThread.Enqueue(pAction);
			}
			else
			{
				pAction();
			}
		}

		public void InvokeAsync(WaitCallback pTask, object pArgs = null)
		{
			if(inMainThread)
			{
				asyncThread.Enqueue(pTask, pArgs);
			}
			else
			{
				pTask(pArgs);
			}
		}

		#region Main public

		public void AddToMainThread(Action pAction)
		{
			lock (mainThreadQueue)
			{
				mainThreadQueue.Enqueue(pAction);
			}
		}
		#endregion

		#region Asynct public
		public void AddToAsyncThread(Action pAction)
		{
			asyncThread.Enqueue(pAction);
		}

		public void AddToAsyncThread(WaitCallback pTask, object pArgs = null)
		{
			asyncThread.Enqueue(pTask, pArgs);
		}
		#endregion
	}
}
