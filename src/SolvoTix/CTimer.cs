using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Frame time that keeps running while Time.timeScale is 0, for menus and fades during pause.
	/// </summary>
	public class CTimer
	{
		public static readonly CTimer Instance = new CTimer();

		public float deltaTime
		{
			get { return Time.unscaledDeltaTime; }
		}
	}
}
