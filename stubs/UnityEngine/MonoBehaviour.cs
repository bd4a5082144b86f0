// Stand-in for UnityEngine.MonoBehaviour (Unity engine API), written from the project's call sites.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of the scripts: receives the engine messages by name and runs coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		#region State
		internal bool awoken;
		internal bool started;
		internal bool startQueued;
		/// <summary>OnEnable was called and OnDisable not yet.</summary>
		internal bool enabledState;
		/// <summary>In Engine.behaviours (part of the scene).</summary>
		internal bool registered;
		#endregion

		#region Coroutines
		/// <summary>Runs the routine up to its first yield now, then once a frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (gameObjectRef == null || !gameObjectRef.activeInHierarchy || destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if (!coroutine.done) Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		/// <summary>Stops the coroutine started with this same enumerator.</summary>
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine coroutine in Engine.coroutines)
			{
				if (coroutine.owner == this && coroutine.routine == routine) coroutine.Stop();
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this) routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in Engine.coroutines)
			{
				if (coroutine.owner == this) coroutine.Stop();
			}
		}
		#endregion

		#region Lifecycle (engine internals)
		/// <summary>Brings the messages in line with the active/enabled state: Awake once, then OnEnable/OnDisable.</summary>
		internal void UpdateState()
		{
			if (destroyed || gameObjectRef == null || !gameObjectRef.inScene) return;
			bool active = gameObjectRef.activeInHierarchy;
			if (active && !awoken)
			{
				awoken = true;
				Send("Awake");
				if (destroyed) return;
				active = gameObjectRef.activeInHierarchy;
			}
			bool wanted = active && enabledFlag && awoken;
			if (wanted && !enabledState)
			{
				enabledState = true;
				Send("OnEnable");
				if (!started && !startQueued)
				{
					startQueued = true;
					Engine.pendingStart.Add(this);
				}
			}
			else if (!wanted && enabledState)
			{
				enabledState = false;
				Send("OnDisable");
			}
			if (!gameObjectRef.activeInHierarchy) StopAllCoroutines();
		}

		internal override void DestroyComponent()
		{
			if (destroyed) return;
			if (enabledState)
			{
				enabledState = false;
				Send("OnDisable");
			}
			StopAllCoroutines();
			if (awoken && registered) Send("OnDestroy");
			destroyed = true;
			registered = false;
		}
		#endregion

		#region Messages
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>Calls the message declared on the most-derived class that has it (any accessibility); exceptions are logged.</summary>
		internal void Send(string pMessage, params object[] pArgs)
		{
			MethodInfo method = FindMessage(GetType(), pMessage, pArgs.Length);
			if (method == null) return;
			try
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, pArgs.Length == 0 ? null : pArgs, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		internal static MethodInfo FindMessage(Type pType, string pMessage, int pArgCount)
		{
			Dictionary<string, MethodInfo> byName;
			if (!messageCache.TryGetValue(pType, out byName))
			{
				byName = new Dictionary<string, MethodInfo>();
				messageCache[pType] = byName;
			}
			string key = pArgCount == 0 ? pMessage : pMessage + "/" + pArgCount;
			MethodInfo found;
			if (byName.TryGetValue(key, out found)) return found;
			for (Type type = pType; found == null && type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == pMessage && method.GetParameters().Length == pArgCount && !method.IsAbstract)
					{
						found = method;
						break;
					}
				}
			}
			byName[key] = found;
			return found;
		}
		#endregion
	}
}
