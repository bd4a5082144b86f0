// Stand-in for UnityEngine.AnimationEvent (Unity engine API), written from the host's prefabs.
namespace UnityEngine
{
	/// <summary>A call of a method by name on the animated object's scripts, at a time of its clip.</summary>
	public sealed class AnimationEvent
	{
		public string functionName { get; set; }

		/// <summary>Seconds from the start of the clip.</summary>
		public float time { get; set; }
	}
}
