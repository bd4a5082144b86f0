/*
 * Runs queued callbacks one at a time on a single background worker thread. Enqueue adds work
 * under a lock on the queue and pulses the monitor. The worker waits on that same monitor,
 * dequeues inside the lock and invokes the task outside it, so enqueuing never waits for a running
 * task. StopAsyncThread clears the running flag and wakes the worker, which returns only once the
 * queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace SolvoTix
{
	public class CAsyncThread
	{
		private readonly Queue<TaskInfo> asyncThreadQueue = new Queue<TaskInfo>();
		private bool asyncThreadRunning;

		/// <summary>
		/// Adapts a plain Action to a WaitCallback so both Enqueue overloads share one queue; the
		/// callback argument is the Action itself.
		/// </summary>
		private readonly WaitCallback actionInvoker = (action) => 
		{
			var method = action as Action;
			method();
		};

		public Thread StartAsyncThread()
		{
			var thread = new Thread(ThreadUpdate)
			{
				Name = "AsyncWorker"
			};
			asyncThreadRunning = true;
			thread.Start();
			return thread;
		}

		public void StopAsyncThread()
		{
			asyncThreadRunning = false;
			lock (asyncThreadQueue) {
				Monitor.PulseAll(asyncThreadQueue);
			}
		}

		public void Enqueue(Action pAction)
		{
			Enqueue(actionInvoker, pAction);
		}

		public void Enqueue(WaitCallback pTask, object pArgs = null)
		{
			lock (asyncThreadQueue) {
				asyncThreadQueue.Enqueue(new TaskInfo(pTask, pArgs));
				Monitor.PulseAll(asyncThreadQueue);
			}
		}

		private void ThreadUpdate()
		{
			while(true)
			{
				TaskInfo taskInfo;
				lock (asyncThreadQueue)
				{
					while (asyncThreadQueue.Count == 0)
					{
						if (!asyncThreadRunning)
							return;
						Monitor.Wait(asyncThreadQueue);
						// Rechecked after waking, so a stop pulse ends the thread even when no
						// work arrived.
						if (!asyncThreadRunning)
							return;
					}

					taskInfo = asyncThreadQueue.Dequeue();
				}

				// A throwing task only has its message logged, and the worker goes on with the
				// next one.
				try
				{
					taskInfo.Invoke();
				}
				catch(Exception ex) 
				{
					CDebug.LogError(ex.Message);
				}
			}
		}

		private struct TaskInfo
		{
			private readonly WaitCallback callback;
			private readonly object args;

			public TaskInfo(WaitCallback pTask, object pArgs = null)
			{
				callback = pTask;
				args = pArgs;
			}

			public void Invoke()
			{
				callback(args);
			}
		}
	}
}
