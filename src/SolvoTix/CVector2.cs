using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Cached Vector2 constants.
	/// </summary>
	public static class CVector2
	{
		public static readonly Vector2 zero = new Vector2(0f, 0f);
		public static readonly Vector2 half = new Vector2(0.5f, 0.5f);
	}
}
