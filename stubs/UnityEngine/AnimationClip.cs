// Stand-in for UnityEngine.AnimationClip (Unity engine API), written from the project's call sites.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An animation asset: only its length and its events (Animator plays it).</summary>
	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		/// <summary>Seconds; settable here, as the clip has no curves to take it from.</summary>
		public float length { get; set; } = 1f;

		public void AddEvent(AnimationEvent evt)
		{
			eventList.Add(evt);
		}
	}
}
