// Stand-in for UnityEngine.Animator (Unity engine API), written from the project's call sites.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Holds the parameters set on it (by name hash) and its speed. Nothing moves; but a trigger
	/// that the host gave a clip (SetStateClip) plays that clip in a loop until the next trigger,
	/// and its events call the scripts on the object, each frame after the coroutines.
	/// </summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		private readonly Dictionary<int, int> integers = new Dictionary<int, int>();
		private readonly HashSet<int> triggers = new HashSet<int>();
		private readonly Dictionary<int, AnimationClip> stateClips = new Dictionary<int, AnimationClip>();
		private AnimationClip playing;
		private float playTime;
		private int plays;

		/// <summary>The animators that have played a clip.</summary>
		private static readonly List<Animator> animators = new List<Animator>();

		static Animator()
		{
			Engine.Tick += StepAll;
		}

		public float speed { get; set; } = 1f;

		/// <summary>
		/// Stand-in extra for the host (the animator controller asset's part): the state that the
		/// trigger leads to plays pClip.
		/// </summary>
		public void SetStateClip(string pTrigger, AnimationClip pClip)
		{
			stateClips[StringToHash(pTrigger)] = pClip;
		}

		/// <summary>A stable id for a parameter name (32-bit FNV-1a of its UTF-8 bytes).</summary>
		public static int StringToHash(string name)
		{
			uint lHash = 2166136261;
			foreach (byte lByte in Encoding.UTF8.GetBytes(name ?? string.Empty))
			{
				lHash ^= lByte;
				lHash *= 16777619;
			}

			return unchecked((int)lHash);
		}

		public void SetBool(int id, bool value)
		{
			bools[id] = value;
		}

		public void SetBool(string name, bool value)
		{
			SetBool(StringToHash(name), value);
		}

		public void SetInteger(string name, int value)
		{
			integers[StringToHash(name)] = value;
		}

		/// <summary>With clips given, the trigger's state starts its clip (none if it has none).</summary>
		public void SetTrigger(int id)
		{
			triggers.Add(id);
			if (stateClips.Count == 0)
				return;

			stateClips.TryGetValue(id, out playing);
			playTime = 0f;
			plays++;
			if (playing != null && !animators.Contains(this))
				animators.Add(this);
		}

		public void ResetTrigger(int id)
		{
			triggers.Remove(id);
		}

		private static void StepAll()
		{
			animators.RemoveAll(a => a == null);
			foreach (Animator lAnimator in animators.ToArray())
				lAnimator.Step(Time.deltaTime * lAnimator.speed);
		}

		/// <summary>Advances the clip; the events passed call their method. An event may start another state.</summary>
		private void Step(float pTime)
		{
			AnimationClip lClip = playing;
			if (lClip == null || lClip.length <= 0f || !gameObject.inScene || !isActiveAndEnabled)
				return;

			float lFrom = playTime, lTo = playTime + pTime;
			int lPlays = plays;
			playTime = lTo % lClip.length;
			for (int lCycle = 0; lCycle * lClip.length < lTo; lCycle++)
			{
				foreach (AnimationEvent lEvent in lClip.eventList.ToArray())
				{
					float lAt = lCycle * lClip.length + lEvent.time;
					if (lAt < lFrom || lAt >= lTo)
						continue;

					PhysicsStep.Send(gameObject, lEvent.functionName);
					if (plays != lPlays || !isActiveAndEnabled)
						return;
				}
			}
		}
	}
}
