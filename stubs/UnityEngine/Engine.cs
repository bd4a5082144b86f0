// Stand-in extra (not Unity API): the frame loop and object bookkeeping the host drives in place of the engine.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>Runs frames (messages, coroutines, deferred destruction, scene loads) and resets everything between tests.</summary>
	public static class Engine
	{
		#region Bookkeeping
		/// <summary>Scene GameObjects in creation order (dead ones are dropped lazily).</summary>
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		/// <summary>Scene MonoBehaviours in creation order (unregistered ones are dropped lazily).</summary>
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool inFrame;

		/// <summary>Engine classes whose own fields Instantiate does not copy as serialized data.</summary>
		static readonly HashSet<Type> coreTypes = new HashSet<Type>
		{
			typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject),
		};
		#endregion

		#region Contract
		/// <summary>Raised once a frame after the coroutines, before LateUpdate.</summary>
		public static event Action Tick;

		/// <summary>Raised at the end of every frame (after destruction, before a pending scene load).</summary>
		public static event Action EndOfFrame;

		/// <summary>One frame: Time, Start, FixedUpdate and the physics step, Update, coroutines, Tick, LateUpdate, end-of-frame coroutines, destruction, EndOfFrame, scene load.</summary>
		public static void Frame(float pDeltaTime)
		{
			inFrame = true;
			try
			{
				Compact();
				Time.Advance(pDeltaTime);
				RunStarts();
				while (Time.BeginFixedStep())
				{
					try
					{
						Broadcast("FixedUpdate");
						PhysicsStep.Simulate(Time.fixedDeltaTime);
					}
					finally
					{
						Time.EndFixedStep();
					}
				}
				Broadcast("Update");
				RunCoroutines(false);
				if (Tick != null) Tick();
				Broadcast("LateUpdate");
				RunCoroutines(true);
				RunDestroy();
				if (EndOfFrame != null) EndOfFrame();
			}
			finally
			{
				inFrame = false;
			}
			SceneManager.RunPending();
		}

		/// <summary>Destroys every scene object (also DontDestroyOnLoad ones) and resets Time, scenes, resources (registered assets are forgotten, not destroyed) and PlayerPrefs.</summary>
		public static void Reset()
		{
			inFrame = false;
			for (int round = 0; round < 10; round++)
			{
				bool any = false;
				foreach (GameObject go in sceneObjects.ToArray())
				{
					if (go.destroyed || !go.inScene || go.transform.parent != null) continue;
					any = true;
					Object.DestroyNow(go);
				}
				foreach (Object pending in pendingDestroy.ToArray()) Object.DestroyNow(pending);
				pendingDestroy.Clear();
				if (!any) break;
			}
			sceneObjects.Clear();
			behaviours.Clear();
			pendingStart.Clear();
			coroutines.Clear();
			Resources.Clear();
			SceneManager.Clear();
			Time.Reset();
			PlayerPrefs.Reload();
			Application.quitRequested = false;
		}
		#endregion

		#region Application messages (stand-in extra for the host)
		/// <summary>Sends OnApplicationPause(pPaused) to the scene.</summary>
		public static void ApplicationPause(bool pPaused)
		{
			SendToAll("OnApplicationPause", pPaused);
		}

		/// <summary>Sends OnApplicationFocus(pFocused) to the scene.</summary>
		public static void ApplicationFocus(bool pFocused)
		{
			SendToAll("OnApplicationFocus", pFocused);
		}
		#endregion

		#region Internals
		internal static bool IsCoreType(Type pType)
		{
			return coreTypes.Contains(pType);
		}

		/// <summary>Sends a message to every awake behaviour on an active object.</summary>
		internal static void SendToAll(string pMessage, params object[] pArgs)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.registered && !behaviour.destroyed && behaviour.awoken && behaviour.gameObject.activeInHierarchy) behaviour.Send(pMessage, pArgs);
			}
		}

		/// <summary>Updates the message state of every behaviour in the hierarchy (parents first).</summary>
		internal static void Refresh(GameObject pRoot)
		{
			foreach (Component component in pRoot.components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null) behaviour.UpdateState();
			}
			foreach (Transform child in pRoot.transform.children.ToArray()) Refresh(child.gameObject);
		}

		/// <summary>Destroys the scene's root objects except DontDestroyOnLoad ones (SceneManager.LoadScene).</summary>
		internal static void UnloadScene()
		{
			Compact();
			foreach (GameObject go in sceneObjects.ToArray())
			{
				if (go.destroyed || !go.inScene || go.transform.parent != null || go.dontDestroyOnLoad) continue;
				Object.DestroyNow(go);
			}
			Compact();
		}

		static void Compact()
		{
			sceneObjects.RemoveAll(go => go.destroyed || !go.inScene);
			behaviours.RemoveAll(behaviour => !behaviour.registered);
			coroutines.RemoveAll(coroutine => coroutine.done);
		}

		static void RunStarts()
		{
			for (int round = 0; round < 100 && pendingStart.Count > 0; round++)
			{
				MonoBehaviour[] due = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour behaviour in due)
				{
					behaviour.startQueued = false;
					if (behaviour.started || behaviour.destroyed || !behaviour.enabledState) continue;
					behaviour.started = true;
					// As the engine does, each script hears OnApplicationPause(false) as it starts.
					behaviour.Send("OnApplicationPause", false);
					behaviour.Send("Start");
				}
			}
		}

		static void Broadcast(string pMessage)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.registered && behaviour.started && behaviour.enabledState && !behaviour.destroyed) behaviour.Send(pMessage);
			}
		}

		static void RunCoroutines(bool pEndOfFrame)
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.done) continue;
				MonoBehaviour owner = coroutine.owner;
				if (owner.destroyed || !owner.registered || !owner.gameObject.activeInHierarchy)
				{
					coroutine.Stop();
					continue;
				}
				if (coroutine.IsDue(pEndOfFrame)) Step(coroutine);
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
		}

		/// <summary>Steps a coroutine; when it ends, those waiting on it resume at once.</summary>
		static void Step(Coroutine pCoroutine)
		{
			pCoroutine.Step();
			if (!pCoroutine.done) return;
			foreach (Coroutine waiting in coroutines.ToArray())
			{
				if (waiting.waitFor == pCoroutine && !waiting.done) Step(waiting);
			}
		}

		static void RunDestroy()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] due = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object target in due) Object.DestroyNow(target);
			}
		}
		#endregion
	}
}
