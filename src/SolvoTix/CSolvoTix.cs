using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// General framework helpers.
	/// </summary>
	public static class CSolvoTix
	{
		/// <summary>
		/// The vector projected onto the XZ plane (y set to 0).
		/// </summary>
		public static Vector3 HorizontalVector(Vector3 pVector)
		{
			return new Vector3(pVector.x, 0f, pVector.z);
		}

		/// <summary>
		/// Store page of this app, from its bundle identifier.
		/// </summary>
		public static string GetGooglePlayURL()
		{
			return "https://play.google.com/store/apps/details?id=" + Application.identifier;
		}
	}
}
