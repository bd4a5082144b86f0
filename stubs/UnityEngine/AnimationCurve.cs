// Stand-in for UnityEngine.AnimationCurve (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>A curve asset set in the inspector; only held (no keys are evaluated).</summary>
	[Serializable]
	public class AnimationCurve
	{
	}
}
